/*
 * Contract for entities identified by a settable Guid Id.
 */
namespace Dashboard.Domain.Interfaces;

public interface IEntityIdentifier
{
    public Guid Id { get; set; }
}
