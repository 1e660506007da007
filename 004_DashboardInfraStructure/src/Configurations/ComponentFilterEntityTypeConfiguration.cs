/*
 * Configures the component-to-filter join entity so that its filter query loads with it.
 */
using Dashboard.Domain.Models.Components;
using Dashboard.Domain.Models.Filters;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Dashboard.Infrastructure.Configurations
{
    public class ComponentFilterEntityTypeConfiguration : IEntityTypeConfiguration<ComponentFilter>
    {
        public void Configure(EntityTypeBuilder<ComponentFilter> builder)
        {
            // Loaded on every query that returns ComponentFilter rows, unless IgnoreAutoIncludes
            // is called.
            builder.Navigation(x => x.FilterQuery).AutoInclude(true);
        }
    }
}
