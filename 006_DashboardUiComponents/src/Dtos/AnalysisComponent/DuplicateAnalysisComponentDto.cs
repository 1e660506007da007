/*
 * Input for duplicating an existing analysis component under new English and Arabic names.
 */
using Dashboard.UiComponents.Dtos.DynamicStream;
using Dashboard.UiComponents.Localization;
using System;
using System.ComponentModel.DataAnnotations;

namespace Dashboard.UiComponents.Dtos.AnalysisComponent;

public class DuplicateAnalysisComponentDto
{
    [Required(ErrorMessageResourceName = "DisplayNameEnRequired", ErrorMessageResourceType = typeof(DashboardResource), AllowEmptyStrings = false)]
    public string NameEn { set; get; }

    [Required(ErrorMessageResourceName = "DisplayNameArRequired", ErrorMessageResourceType = typeof(DashboardResource), AllowEmptyStrings = false)]
    public string NameAr { set; get; }

    /// <summary>
    /// Validated by the RequiredGuid attribute nested in DynamicStreamDetailsViewModel, and reports
    /// the AnalysisRequired resource message.
    /// </summary>
    [DynamicStreamDetailsViewModel.RequiredGuid(ErrorMessageResourceName = "AnalysisRequired", ErrorMessageResourceType = typeof(DashboardResource))]
    public Guid ComponentId { set; get; }
}
