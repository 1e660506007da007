/*
 * Holds the full editable settings of an analysis component, extending AnalysisComponentDto with
 * axes, measure, date grouping, filters, titles, limit options and colors. Validation runs through
 * DataAnnotations: [Required] on the nullable axis ids, RequiredEnum on MeasureCalculation, and
 * two private attributes that read sibling properties through ValidationContext.ObjectInstance.
 * Those two attributes therefore only work when the object being validated is an
 * AnalysisComponentDetailsDto. Shallowcopy produces a separate object whose list properties are
 * still shared with the source.
 */
using Dashboard.Dto.CustomValidation;
using Dashboard.Dto.Enums;
using Dashboard.Dto.Filters;
using System.ComponentModel.DataAnnotations;

namespace Dashboard.Dto.AnalysisComponent
{
    public class AnalysisComponentDetailsDto : AnalysisComponentDto
    {
        /// <summary>
        /// Because the property is nullable, [Required] fails only on null; Guid.Empty passes.
        /// </summary>
        [Required(ErrorMessage = "Please Choose Y-Axis")]
        public Guid? YAxisId { get; set; }

        [RequiredSecondXAxisId(ErrorMessage = "Please Choose Second X-Axis")]
        public Guid SecondXAxisId { get; set; }

        [Required(ErrorMessage = "Please Choose First X-Axis")]
        public Guid? FirstXAxisId { get; set; }
        public Guid DynamicStreamId { get; set; }

        [RequiredEnum<MeasureCalculationEnumDto>(ErrorMessage = "Please Choose a measure calculation")]
        public MeasureCalculationEnumDto MeasureCalculation { get; set; }
        public DateGroupingEnumDto DateGrouping { get; set; }
        public string Where { get; set; }
        public string DrillDownField { get; set; }
        public string FilterCondition { get; set; }
        public string FilterConditionJson { get; set; }

        public string Title { get; set; }
        public string Subtitle { get; set; }
        public List<FilterValueDto> StreamFilters { get; set; }

        public LimitResultModeEnumDto LimitResultOperation { get; set; }
        public TopOptionModeEnumDto LimitResultMode { get; set; }

        [RequiredLimitCount(ErrorMessage = "Limit result count can't be equal Zero")]
        public int LimitRowCount { get; set; }

        public List<string> Colors { get; set; } = new();


        /// <summary>
        /// MemberwiseClone copies each field, so Colors and StreamFilters are the same list
        /// instances in both objects; adding to copy.Colors also changes the source's list.
        /// </summary>
        public AnalysisComponentDetailsDto Shallowcopy()
        {
            return (AnalysisComponentDetailsDto)this.MemberwiseClone();
        }
        /// <summary>
        /// With LimitResultOperation None, any count passes. Otherwise the count must be above 0: 0
        /// or -3 fails, and the error is bound to the validated member's name.
        /// </summary>
        private class RequiredLimitCount : ValidationAttribute
        {
            protected override ValidationResult IsValid(object value, ValidationContext validationContext)
            {
                if ((validationContext.ObjectInstance as AnalysisComponentDetailsDto).LimitResultOperation == LimitResultModeEnumDto.None)
                {
                    return ValidationResult.Success;
                }

                if ((int)value > 0)
                {
                    return ValidationResult.Success;
                }
                else
                {
                    return new ValidationResult(ErrorMessage, new[] { validationContext.MemberName });
                }
            }
        }
        /// <summary>
        /// Applies only when ChartType is SankeyDiagram, where Guid.Empty (the default of this
        /// non-nullable Guid) fails. Every other chart type passes whatever the value.
        /// </summary>
        private class RequiredSecondXAxisId : ValidationAttribute
        {
            protected override ValidationResult IsValid(object value, ValidationContext validationContext)
            {
                var dto = validationContext.ObjectInstance as AnalysisComponentDetailsDto;
                if (dto.ChartType == ChartTypeEnumDto.SankeyDiagram && dto.SecondXAxisId == Guid.Empty)
                {
                    return new ValidationResult(ErrorMessage, new[] { validationContext.MemberName });
                }

                return ValidationResult.Success;
            }
        }





    }
}
