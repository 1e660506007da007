/*
 * Maps how a filter relates to its dynamic stream and to the component join rows that use it.
 */
using Dashboard.Domain.Models;
using Dashboard.Domain.Models.Components;
using Dashboard.Domain.Models.Filters;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Dashboard.Infrastructure.Configurations
{
    public class FilterConfiguration : IEntityTypeConfiguration<Filter>
    {
        public void Configure(EntityTypeBuilder<Filter> builder)
        {
            // A stream lists its filters in Filters, and deleting a stream does not cascade to
            // them.
            builder.HasOne(x => x.DynamicStream)
                 .WithMany(x => x.Filters)
                 .HasForeignKey(x => x.DynamicStreamId)
                 .OnDelete(DeleteBehavior.NoAction);

            // Cascade means deleting a filter also deletes the ComponentFilter rows that link it
            // to components.
            builder.HasMany(x => x.ComponentFilters)
                .WithOne(x => x.Filter)
                .OnDelete(DeleteBehavior.Cascade);
        }
    }
}
