/*
 * Holds the full editable settings of an analysis component, adding axis, measure, grouping,
 * filter, styling and result-limit fields to the base name and chart type. DataAnnotations
 * validation checks it with plain Required on the nullable axis ids, RequiredEnum on the measure,
 * and two nested attributes. The nested attributes read other properties through
 * ValidationContext.ObjectInstance, so they only work when the whole object is validated.
 * Shallowcopy gives a memberwise copy in which Colors and StreamFilters are the same list
 * instances as the original's.
 */
using Dashboard.UiComponents.Dtos.Controls;
using Dashboard.UiComponents.Dtos.CustomValidation;
using Dashboard.UiComponents.Dtos.DatabaseViews;
using Dashboard.UiComponents.Dtos.Enums;
using Dashboard.UiComponents.Dtos.Filters;
using Dashboard.UiComponents.Localization;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Dashboard.UiComponents.Dtos.AnalysisComponent;

public class AnalysisComponentDetailsDto : AnalysisComponentDto
{
    /// <summary>
    /// Null fails, but a non-null Guid.Empty passes this check.
    /// </summary>
    [Required(ErrorMessage = "Please Choose Y-Axis")]
    public Guid? YAxisId { get; set; }
    /// <summary>
    /// SecondXAxisId is a non-nullable Guid, so Required could never fail here; the nested
    /// attribute rejects Guid.Empty only for Sankey diagrams.
    /// </summary>
    [RequiredSecondXAxisId(ErrorMessage = "Please Choose Second X-Axis")]
    public Guid SecondXAxisId { get; set; }

    [Required(ErrorMessage = "Please Choose First X-Axis")]
    public Guid? FirstXAxisId { get; set; }
    public Guid DynamicStreamId { get; set; }

    /// <summary>
    /// Passes only when the integer value is a declared member of MeasureCalculationEnumDto.
    /// </summary>
    [RequiredEnum<MeasureCalculationEnumDto>(ErrorMessage = "Please Choose a measure calculation")]
    public MeasureCalculationEnumDto MeasureCalculation { get; set; }
    public DateGroupingEnumDto DateGrouping { get; set; }
    public string Where { get; set; }
    public string DrillDownField { get; set; }
    public string FilterCondition { get; set; }
    public string FilterConditionJson { get; set; }
    public string Title { get; set; }
    public string Subtitle { get; set; }
    /// <summary>
    /// Starts as an empty list, so callers can add colors without a null check.
    /// </summary>
    public List<string> Colors { get; set; } = new List<string>();
    public List<FilterValueDto> StreamFilters { get; set; }
    public LimitResultModeEnumDto LimitResultOperation { get; set; }
    public TopOptionModeEnumDto LimitResultMode { get; set; }

    /// <summary>
    /// Checked only when LimitResultOperation is something other than none.
    /// </summary>
    [RequiredLimitCount(ErrorMessage = "Limit result count can't be equal Zero")]
    public int LimitRowCount { get; set; }

    /// <summary>
    /// Adding to Colors on the copy also changes the original, while assigning a new list to the
    /// copy does not.
    /// </summary>
    public AnalysisComponentDetailsDto Shallowcopy()
    {
        return (AnalysisComponentDetailsDto)this.MemberwiseClone();
    }

    private class RequiredSecondXAxisId : ValidationAttribute
    {
        protected override ValidationResult IsValid(
        object value, ValidationContext validationContext)
        {
            var analysisComponent = validationContext.ObjectInstance as AnalysisComponentDetailsDto;
            // With ChartType SankeyDiagram and SecondXAxisId Guid.Empty the error is tied to this
            // member; any other chart type passes with an empty id.
            if (analysisComponent.ChartType is ChartTypeEnumDto.SankeyDiagram && analysisComponent.SecondXAxisId == Guid.Empty)
                return new ValidationResult(ErrorMessage, new[] { validationContext.MemberName });


            return ValidationResult.Success;
        }
    }
    private class RequiredLimitCount : ValidationAttribute
    {
        protected override ValidationResult IsValid(
            object value, ValidationContext validationContext)
        {
            var analysisComponent = validationContext.ObjectInstance as AnalysisComponentDetailsDto;

            if (analysisComponent.LimitResultOperation == LimitResultModeEnumDto.none)
                return ValidationResult.Success;

            // With a limit operation set, a value of 5 passes and a value of 0 or -3 fails; the
            // cast assumes the attribute sits on an int property.
            if ((int)value > 0)
                return ValidationResult.Success;


            return new ValidationResult(ErrorMessage, new[] { validationContext.MemberName });
        }
    }
}
