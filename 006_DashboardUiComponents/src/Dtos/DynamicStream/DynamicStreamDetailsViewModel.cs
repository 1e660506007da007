/*
 * Edit model for a stream and its column lists, checked by data-annotation validation. One nested
 * attribute rejects a null or empty data source id. The other gathers every measure,
 * date-dimension or dimension column that lacks an English or Arabic display name into one message
 * for that property.
 */
using Dashboard.UiComponents.Localization;
using Microsoft.Extensions.Localization;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Threading;

namespace Dashboard.UiComponents.Dtos.DynamicStream
{
    public class DynamicStreamDetailsViewModel
    {
        public Guid Id { get; set; }

        [Required(AllowEmptyStrings = false, ErrorMessageResourceName = nameof(DashboardResource.Table_Name), ErrorMessageResourceType = typeof(DashboardResource))]
        public string TableName { get; set; }

        public string TableShortName { get; set; }

        public string StreamName => Thread.CurrentThread.CurrentCulture.TwoLetterISOLanguageName == "ar" ? StreamNameAr : StreamNameEn;

        [Required(AllowEmptyStrings = false, ErrorMessageResourceName = nameof(DashboardResource.Stream_Name_En), ErrorMessageResourceType = typeof(DashboardResource))]
        public string StreamNameEn { get; set; }

        [Required(AllowEmptyStrings = false, ErrorMessageResourceName = nameof(DashboardResource.Stream_Name_Ar), ErrorMessageResourceType = typeof(DashboardResource))]
        public string StreamNameAr { get; set; }

        [RequiredGuid(ErrorMessageResourceName = nameof(DashboardResource.Table_datasource), ErrorMessageResourceType = typeof(DashboardResource))]
        public Guid DataSourceId { get; set; }

        /// <summary>
        /// ErrorMessage is used as a localizer key here, not shown as it is; its localized text
        /// prefixes each failing column name.
        /// </summary>
        [RequiredDisplayNames(ErrorMessage = "Measures")]
        public List<ColumnFieldDto> Measures { get; set; }

        [RequiredDisplayNames(ErrorMessage = "DateDimensions")]
        public List<ColumnFieldDto> DateDimensions { get; set; }

        [RequiredDisplayNames(ErrorMessage = "Dimensions")]
        public List<ColumnFieldDto> Dimensions { get; set; }

        public override int GetHashCode()
        {
            // Hashes StreamName, so the value depends on the current thread culture as well as on
            // the names.
            return StreamName.GetHashCode();
        }

        private class RequiredDisplayNames : ValidationAttribute
        {
            protected override ValidationResult IsValid(object value, ValidationContext validationContext)
            {
                // A null value, a value that is not such a list, or an empty list counts as valid;
                // presence is not enforced here.
                if (value is not List<ColumnFieldDto> columns || columns.Count == 0)
                {
                    return ValidationResult.Success;
                }

                List<string> fields = [];
                // The localizer comes from the validation context's service provider; it is only
                // read when some column fails.
                IStringLocalizer<DashboardResource> localizer = validationContext.GetService(typeof(IStringLocalizer<DashboardResource>)) as IStringLocalizer<DashboardResource>;
                foreach (ColumnFieldDto column in columns)
                {
                    if (string.IsNullOrEmpty(column.DisplayNameEn) || string.IsNullOrEmpty(column.DisplayNameAr))
                    {
                        // A failing column named Amount under the Measures key adds a line of the
                        // form "<localized Measures>(Amount)".
                        fields.Add($"{localizer[ErrorMessage]}({column.ColumnName})");
                    }
                }
                if (fields.Count == 0)
                {
                    return ValidationResult.Success;
                }

                // Lines are joined with newlines, and the error is tied to the validated member's
                // name.
                return new ValidationResult(string.Join("\n", fields), [validationContext.MemberName]);
            }
        }
        public class RequiredGuid : ValidationAttribute
        {
            public override bool IsValid(object value)
            {
                // Casting to Guid? accepts a boxed Guid or null; null and Guid.Empty both fail.
                Guid? guid = (Guid?)value;
                return guid.HasValue && guid != Guid.Empty;
            }
        }
    }
}
