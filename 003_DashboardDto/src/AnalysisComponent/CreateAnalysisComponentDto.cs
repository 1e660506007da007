/*
 * Input for creating an analysis component: two names, a stream id and a chart type, with every
 * message taken from DashboardResource. The names reject null, empty and whitespace text, and
 * ChartType must match a defined member. DynamicStreamId has no attribute, so Guid.Empty passes.
 */
using Dashboard.Dto.CustomValidation;
using Dashboard.Dto.Enums;
using Dashboard.Dto.Localization;
using System.ComponentModel.DataAnnotations;

namespace Dashboard.Dto.AnalysisComponent
{
    public class CreateAnalysisComponentDto
    {

        [Required(AllowEmptyStrings = false, ErrorMessageResourceName = nameof(DashboardResource.DisplayNameArRequired), ErrorMessageResourceType = typeof(DashboardResource))]
        public string NameAr { get; set; }

        [Required(AllowEmptyStrings = false, ErrorMessageResourceName = nameof(DashboardResource.DisplayNameEnRequired), ErrorMessageResourceType = typeof(DashboardResource))]
        public string NameEn { get; set; }
        public Guid DynamicStreamId { get; set; }

        [RequiredEnum<ChartTypeEnumDto>(ErrorMessageResourceName = nameof(DashboardResource.ChartTypeRequired), ErrorMessageResourceType = typeof(DashboardResource))]
        public ChartTypeEnumDto ChartType { get; set; }
    }
}
