/*
 * Makes a filter query always bring its data source with it.
 */
using Dashboard.Domain.Models;
using Dashboard.Domain.Models.Filters;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.EntityFrameworkCore.SqlServer.Storage.Internal;

namespace Dashboard.Infrastructure.Configurations
{
    public class FilterQueryEntityTypeConfiguration : IEntityTypeConfiguration<FilterQuery>
    {
        public void Configure(EntityTypeBuilder<FilterQuery> builder)
        {
            // This chains with the FilterQuery auto-includes on the join entities, so loading a
            // ComponentFilter also loads its query's data source.
            builder.Navigation(fq => fq.DataSource).AutoInclude(true);
        }
    }
}
