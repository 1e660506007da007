/*
 * Carries a request to create a data stream from an uploaded file: stream names in both languages,
 * the target table name and short name, the data source, and the parsed file header. Every
 * validation message comes from DashboardResource by resource name. The header check is a nested
 * attribute that inspects the TableColumnsDto list, whose entries start with ColumnType None until
 * a type is chosen.
 */
using Dashboard.Dto.Enums;
using Dashboard.Dto.Localization;

using Microsoft.Extensions.Localization;

using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Dashboard.Dto.DynamicStream
{
    public class CreateStreamFromFileUploadDto
    {
        /// <summary>
        /// Starts Header as an empty list, so a new instance passes the header check until columns
        /// with no chosen type are added.
        /// </summary>
        public CreateStreamFromFileUploadDto()
        {
            Header = new List<TableColumnsDto>();
        }

        [Required(AllowEmptyStrings = false, ErrorMessageResourceName = nameof(DashboardResource.EnglishStreamRequired), ErrorMessageResourceType = typeof(DashboardResource))]
        public string StreamNameEn { get; set; }

        [Required(AllowEmptyStrings = false, ErrorMessageResourceName = nameof(DashboardResource.ArabicStreamNameRequired), ErrorMessageResourceType = typeof(DashboardResource))]
        public string StreamNameAr { get; set; }

        /// <summary>
        /// RegularExpressionAttribute needs the pattern to match the whole value, so a name must
        /// start with a letter or underscore and have at least one more letter, digit or
        /// underscore: "t1" passes, while "t" and "1t" fail. The name may also not exceed 128
        /// characters.
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessageResourceName = nameof(DashboardResource.TableNameRequired), ErrorMessageResourceType = typeof(DashboardResource))]
        [RegularExpression("^[a-zA-Z_][a-zA-Z0-9_]+", ErrorMessageResourceName = nameof(DashboardResource.ValidTableName), ErrorMessageResourceType = typeof(DashboardResource))]
        [MaxLength(128, ErrorMessageResourceName = nameof(DashboardResource.TableNameToLong), ErrorMessageResourceType = typeof(DashboardResource))]
        public string TableName { get; set; }

        /// <summary>
        /// Same character rule as TableName, with a limit of 40 characters.
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessageResourceName = nameof(DashboardResource.TableShortNameRequired), ErrorMessageResourceType = typeof(DashboardResource))]
        [RegularExpression("^[a-zA-Z_][a-zA-Z0-9_]+", ErrorMessageResourceName = nameof(DashboardResource.ValidTableShortName), ErrorMessageResourceType = typeof(DashboardResource))]
        [MaxLength(40, ErrorMessageResourceName = nameof(DashboardResource.TableShortNameToLong), ErrorMessageResourceType = typeof(DashboardResource))]
        public string TableShortName { get; set; }

        [Required(ErrorMessageResourceName = nameof(DashboardResource.DataSourceRequired), ErrorMessageResourceType = typeof(DashboardResource))]
        public Guid DataSourceId { get; set; }

        public string FileId { get; set; }

        /// <summary>
        /// Fails when the list is null or any header column still has ColumnType None, which is the
        /// default set in TableColumnsDto.
        /// </summary>
        [RequiredHeaderColumn(ErrorMessageResourceName = nameof(DashboardResource.AllColumnTypesRequired), ErrorMessageResourceType = typeof(DashboardResource))]
        public List<TableColumnsDto> Header { get; set; }

        private class RequiredHeaderColumnAttribute : ValidationAttribute
        {
            public override bool IsValid(object value)
            {
                // A null list fails; Exists stops at the first column whose type is None.
                return value is List<TableColumnsDto> header && !header.Exists(x => x.ColumnType == ColumnTypeEnumDto.None);
            }
        }
    }
}
