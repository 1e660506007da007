/*
 * Maps a dynamic stream's data source and its measure, date dimension and dimension collections,
 * none of which cascade on delete. The data source and the measures load with every stream.
 */
using Dashboard.Domain.Models;
using Dashboard.Domain.Models.Filters;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Dashboard.Infrastructure.Configurations
{
    public class DynamicStreamConfiguration : IEntityTypeConfiguration<DynamicStream>
    {
        public void Configure(EntityTypeBuilder<DynamicStream> builder)
        {
            // Both auto-includes run on every stream query. Date dimensions and dimensions are not
            // auto-included and need an explicit Include.
            builder.Navigation(dynamicStream => dynamicStream.DataSource).AutoInclude(true);
            builder.Navigation(dynamicStream => dynamicStream.Measures).AutoInclude(true);

            // The database refuses to delete a data source while a stream still references it.
            builder.HasOne(a => a.DataSource)
                 .WithMany()
                 .HasForeignKey(x => x.DataSourceId)
                 .OnDelete(DeleteBehavior.NoAction);

            // WithOne() has no back-navigation. The key column on each measure row is named
            // MeasureId and holds the owning stream's id, and the two collections below follow the
            // same pattern with their own key columns.
            builder.HasMany(a => a.Measures)
                   .WithOne()
                   .HasForeignKey(x => x.MeasureId)
                   .OnDelete(DeleteBehavior.NoAction);

            builder.HasMany(a => a.DateDimensions)
                    .WithOne()
                    .HasForeignKey(x => x.DateDimensionId)
                    .OnDelete(DeleteBehavior.NoAction);

            builder.HasMany(a => a.Dimensions)
                   .WithOne()
                   .HasForeignKey(x => x.DimensionId)
                   .OnDelete(DeleteBehavior.NoAction);
        }
    }
}
