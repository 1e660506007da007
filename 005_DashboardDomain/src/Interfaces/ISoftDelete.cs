/*
 * Contract for entities with a deleted flag and an optional deletion time.
 */
namespace Dashboard.Domain.Interfaces;

public interface ISoftDelete
{
    public bool IsDeleted { get; set; }
    public DateTime? DeletedDate { get; set; }
}
