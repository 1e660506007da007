/*
 * Contract for entities that record a creator Guid and an optional creation time.
 */
namespace Dashboard.Domain.Interfaces;

public interface IHasCreationMetaData
{
    public Guid CreatedBy { get; set; }
    public DateTime? CreateDate { get; set; }
}
