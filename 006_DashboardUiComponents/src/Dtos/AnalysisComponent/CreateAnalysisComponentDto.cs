/*
 * Input for creating an analysis component: both names, a stream id and a chart type, with
 * messages taken from DashboardResource.
 */
using Dashboard.UiComponents.Dtos.CustomValidation;
using Dashboard.UiComponents.Dtos.Enums;
using Dashboard.UiComponents.Localization;
using System;
using System.ComponentModel.DataAnnotations;

namespace Dashboard.UiComponents.Dtos.AnalysisComponent
{
    public class CreateAnalysisComponentDto
    {
        [Required(ErrorMessageResourceName = "DisplayNameArRequired", ErrorMessageResourceType = typeof(DashboardResource), AllowEmptyStrings = false)]
        public string NameAr { get; set; }

        [Required(ErrorMessageResourceName = "DisplayNameEnRequired", ErrorMessageResourceType = typeof(DashboardResource), AllowEmptyStrings = false)]
        public string NameEn { get; set; }

        /// <summary>
        /// Carries no validation attribute, so Guid.Empty is accepted here.
        /// </summary>
        public Guid DynamicStreamId { get; set; }

        /// <summary>
        /// Rejects any integer value that is not a declared ChartTypeEnumDto member.
        /// </summary>
        [RequiredEnum<ChartTypeEnumDto>(ErrorMessageResourceName = "ChartTypeRequired", ErrorMessageResourceType = typeof(DashboardResource))]
        public ChartTypeEnumDto ChartType { get; set; }
    }
}
