/*
 * A named database connection whose DataSourceEnum chooses the query runner (MultiSelectFilter
 * passes it to queryRunnerStrategy.Create). It has active and soft-delete flags.
 */
using Dashboard.Domain.Interfaces;
using Dashboard.Domain.Models.Enums;

namespace Dashboard.Domain.Models;

public class DataSource : Entity, IActive, ISoftDelete
{
    public string Name { get; set; }

    public string ConnectionString { get; set; }

    public DataSourceEnum DataSourceEnum { get; set; }

    public bool IsActive { get; set; }
    public bool IsDeleted { get; set; }
    public DateTime? DeletedDate { get; set; }
}
