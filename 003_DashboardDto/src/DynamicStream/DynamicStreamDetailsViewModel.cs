/*
 * Holds a stream's details for editing: its table, names in two languages, data source and three
 * column lists, each guarded by validation attributes. StreamName picks StreamNameAr when the
 * current thread's culture has the two-letter code "ar", for example "ar-SA", and StreamNameEn for
 * any other culture, reading the culture on each access. Two nested attributes do the custom
 * checks: one rejects an empty data source Guid, and the other lists every column that lacks a
 * display name in either language.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.Extensions.Localization;
using System.Collections.Generic;
using System;
using Dashboard.Dto.Localization;
using System.Threading;
using System.Linq;

namespace Dashboard.Dto.DynamicStream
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
        /// ErrorMessage here works as a resource key: RequiredDisplayNames looks it up through the
        /// localizer instead of showing it as written.
        /// </summary>
        [RequiredDisplayNames(ErrorMessage = "Measures")]
        public List<ColumnFieldDto> Measures { get; set; }

        [RequiredDisplayNames(ErrorMessage = "DateDimensions")]
        public List<ColumnFieldDto> DateDimensions { get; set; }

        [RequiredDisplayNames(ErrorMessage = "Dimensions")]
        public List<ColumnFieldDto> Dimensions { get; set; }

        private class RequiredDisplayNames : ValidationAttribute
        {
            /// <summary>
            /// A null or empty list passes. Otherwise each column missing DisplayNameEn or
            /// DisplayNameAr adds a line made of the localized ErrorMessage followed by the column
            /// name in parentheses, for example "&lt;Measures text&gt;(amount)". The lines are
            /// joined with newlines into one result tied to the validated member.
            /// </summary>
            protected override ValidationResult IsValid(object value, ValidationContext validationContext)
            {
                List<ColumnFieldDto> source = value as List<ColumnFieldDto>;
                if (source == null || source.Count == 0) return ValidationResult.Success;

                var wrongColumns = new List<string>();
                var localizer = validationContext.GetService(typeof(IStringLocalizer<DashboardResource>)) as IStringLocalizer<DashboardResource>;
                foreach (var column in source)
                {
                    if (string.IsNullOrEmpty(column.DisplayNameEn) || string.IsNullOrEmpty(column.DisplayNameAr))
                    {
                        wrongColumns.Add($"{localizer[ErrorMessage]}({column.ColumnName})");
                    }

                }
                if (wrongColumns.Count == 0)
                {
                    return ValidationResult.Success;
                }

                return new ValidationResult(string.Join("\n", wrongColumns), new[] { validationContext.MemberName });
            }
        }
        public class RequiredGuid : ValidationAttribute
        {
            public override bool IsValid(object value)
            {
                // A boxed Guid unboxes into Guid?, so a null value fails and Guid.Empty also
                // fails, which means only a set Guid passes.
                var guid = (Guid?)value;
                if (guid != null)
                {
                    return guid != Guid.Empty;
                }
                else
                {
                    return false;
                }
            }
        }


        /// <summary>
        /// Hashes the name for the current culture, so the result depends on the language at call
        /// time, and a null name throws.
        /// </summary>
        public override int GetHashCode()
        {
            return StreamName.GetHashCode();
        }
    }
}
