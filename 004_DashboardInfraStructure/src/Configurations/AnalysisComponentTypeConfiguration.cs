using Dashboard.Domain.Models.Components;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Dashboard.Infrastructure.Configurations
{
    public partial class AnalysisComponentTypeConfiguration : IEntityTypeConfiguration<AnalysisComponent>
    {
        
    }
}
