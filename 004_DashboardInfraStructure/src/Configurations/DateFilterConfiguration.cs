/*
 * Gives date filters their own table.
 */
using Dashboard.Domain.Models.Filters;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Dashboard.Infrastructure.Configurations
{
    public class DateFilterConfiguration : IEntityTypeConfiguration<DateFilter>
    {
        public void Configure(EntityTypeBuilder<DateFilter> builder)
        {
            // Naming a table for this derived filter type puts its own columns in DateFilter,
            // keyed to the base filter row.
            builder.ToTable("DateFilter");
        }
    }
}
