/*
 * Base shape of an analysis component: an id, English and Arabic names, and a chart type. Both
 * names must be non-empty, non-whitespace strings, with messages from DashboardResource, and
 * ChartType must be a defined ChartTypeEnumDto member. AnalysisComponentDetailsDto inherits these
 * rules.
 */
using Dashboard.Dto.CustomValidation;
using Dashboard.Dto.Enums;
using Dashboard.Dto.Localization;
using System.ComponentModel.DataAnnotations;

namespace Dashboard.Dto.AnalysisComponent
{
    public class AnalysisComponentDto
    {

        public Guid Id { get; set; }

        /// <summary>
        /// Read-only and recomputed on every access from NameAr and NameEn through CultureHelper;
        /// it carries no validation of its own.
        /// </summary>
        public string Name
        {
            get { return CultureHelper.GetCurrentLanguageString(NameAr, NameEn); }
        }

        [Required(AllowEmptyStrings = false, ErrorMessageResourceName = nameof(DashboardResource.DisplayNameEnRequired), ErrorMessageResourceType = typeof(DashboardResource))]
        public string NameEn { get; set; }

        [Required(AllowEmptyStrings = false, ErrorMessageResourceName = nameof(DashboardResource.DisplayNameArRequired), ErrorMessageResourceType = typeof(DashboardResource))]
        public string NameAr { get; set; }

        [RequiredEnum<ChartTypeEnumDto>(ErrorMessage = "Please Choose a chart type")]
        public ChartTypeEnumDto ChartType { get; set; }
    }
}
