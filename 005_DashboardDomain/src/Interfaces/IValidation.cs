/*
 * Contract for objects that validate themselves using a data resolver strategy and yield
 * DataAnnotations ValidationResult entries.
 */
using Dashboard.Domain.Interfaces.Repositeries;
using Dashboard.Domain.Interfaces.Strategies;
using System.ComponentModel.DataAnnotations;

namespace Dashboard.Domain.Interfaces;

public interface IValidation
{
    IEnumerable<ValidationResult> Validate(IDataResolverStrategy dataResolverStrategy);
}
