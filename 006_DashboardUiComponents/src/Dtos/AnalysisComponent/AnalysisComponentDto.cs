/*
 * Base shape of an analysis component, with its id, English and Arabic names and chart type.
 */
using Dashboard.UiComponents.Dtos.CustomValidation;
using Dashboard.UiComponents.Dtos.Enums;
using Dashboard.UiComponents.Localization;
using System;
using System.ComponentModel.DataAnnotations;

namespace Dashboard.UiComponents.Dtos.AnalysisComponent;

public class AnalysisComponentDto
{
    public Guid Id { get; set; }
    /// <summary>
    /// Computed on each read: CultureHelper picks NameAr or NameEn for the current language, so it
    /// follows any change to either name.
    /// </summary>
    public string Name => CultureHelper.GetCurrentLanguageString(NameAr,NameEn);

    /// <summary>
    /// With AllowEmptyStrings false, null, empty and whitespace-only names all fail; the message
    /// comes from the DashboardResource key.
    /// </summary>
    [Required(ErrorMessageResourceName = "DisplayNameEnRequired", ErrorMessageResourceType = typeof(DashboardResource), AllowEmptyStrings = false)]
    public string NameEn { get; set; }

    [Required(ErrorMessageResourceName = "DisplayNameArRequired", ErrorMessageResourceType = typeof(DashboardResource), AllowEmptyStrings = false)]
    public string NameAr { get; set; }

    [RequiredEnum<ChartTypeEnumDto>(ErrorMessage = "Please Choose a chart type")]
    public ChartTypeEnumDto ChartType { get; set; }
}
