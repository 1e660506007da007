/*
 * Input for duplicating an analysis component under new English and Arabic names. Both names
 * reject null, empty or whitespace text. ComponentId is checked by the RequiredGuid attribute
 * nested in DynamicStreamDetailsViewModel, which reports DashboardResource.AnalysisRequired.
 */
using Dashboard.Dto.DynamicStream;
using Dashboard.Dto.Localization;
using System.ComponentModel.DataAnnotations;

namespace Dashboard.Dto.AnalysisComponent
{
    public class DuplicateAnalysisComponentDto
    {
        [Required(AllowEmptyStrings = false, ErrorMessageResourceName = nameof(DashboardResource.DisplayNameEnRequired), ErrorMessageResourceType = typeof(DashboardResource))] 
        public string NameEn { get; set; }

        [Required(AllowEmptyStrings = false, ErrorMessageResourceName = nameof(DashboardResource.DisplayNameArRequired), ErrorMessageResourceType = typeof(DashboardResource))]
        public string NameAr { get; set; }

        [DynamicStreamDetailsViewModel.RequiredGuid(ErrorMessageResourceName = nameof(DashboardResource.AnalysisRequired), ErrorMessageResourceType = typeof(DashboardResource))]
        public Guid ComponentId { get; set; }
    }
}
