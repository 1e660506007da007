/*
 * Contract for entities that expose a settable active flag.
 */
namespace Dashboard.Domain.Interfaces;

public interface IActive
{
    public bool IsActive { get; set; }
}
