/*
 * Contract for objects that produce their chart configuration as a string.
 */
namespace Dashboard.Domain.Interfaces;

public interface IChartConfiguration 
{
    string GetChartConfiguration();
}
