/*
 * Tells Entity Framework Core how an analysis component links to its axes, its axis modes and its
 * dynamic stream, and how its stream filters are stored. Configure runs once while the model is
 * built, so each rule here shapes both the schema and how rows are loaded and saved.
 */
using Dashboard.Domain.Models.Components;
using Dashboard.Domain.Models.Controls;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Newtonsoft.Json;

namespace Dashboard.Infrastructure.Configurations
{
    public partial class AnalysisComponentTypeConfiguration : IEntityTypeConfiguration<AnalysisComponent>
    {
        public void Configure(EntityTypeBuilder<AnalysisComponent> builder)
        {
            // NoAction means the database does not cascade, so deleting an axis row that a
            // component still points to is refused. The other axis keys and the stream key below
            // work the same way.
            builder.HasOne(x => x.YAxis).WithMany().HasForeignKey(x => x.YAxisId).OnDelete(DeleteBehavior.NoAction);
            builder.HasOne(x => x.FirstXAxis).WithMany().HasForeignKey(x => x.FirstXAxisId).OnDelete(DeleteBehavior.NoAction);
            builder.HasOne(x => x.SecondXAxis).WithMany().HasForeignKey(x => x.SecondXAxisId).OnDelete(DeleteBehavior.NoAction);
            // WithMany() has no back-navigation, so EF creates an implicit join table that pairs
            // components with axis modes.
            builder.HasMany(x => x.YAxisModes).WithMany();
            builder.HasOne(x => x.DynamicStream).WithMany().HasForeignKey(x => x.DynamicStreamId).OnDelete(DeleteBehavior.NoAction);
            // The filter list is saved as one JSON string column and parsed back into a List of
            // StreamControlFilters on read. By default, EF does not pass null values to these
            // converters.
            builder.Property(x => x.StreamFilters).HasConversion(
                v => JsonConvert.SerializeObject(v),
                v => JsonConvert.DeserializeObject<List<StreamControlFilters>>(v));
        }
    }
}
