/*
 * Gives multi-select filters their own table.
 */
using Dashboard.Domain.Models.Filters;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Dashboard.Infrastructure.Configurations
{
    public class MultiSelectFilterConfiguration : IEntityTypeConfiguration<MultiSelectFilter>
    {
        public void Configure(EntityTypeBuilder<MultiSelectFilter> builder)
        {
            // Columns specific to this derived filter type go in MultiSelectFilter rather than in
            // the shared filter table.
            builder.ToTable("MultiSelectFilter");
        }
    }
}
