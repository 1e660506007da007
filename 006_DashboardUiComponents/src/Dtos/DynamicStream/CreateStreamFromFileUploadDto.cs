/*
 * Validates a request to create a stream from an uploaded file: bilingual stream names, a table
 * name and short name that must look like identifiers, a data source and the file's header
 * columns. Every failure message is taken from DashboardResource by resource name. A nested
 * attribute checks the header columns.
 */
using Dashboard.UiComponents.Localization;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Dashboard.UiComponents.Dtos.DynamicStream;

public class CreateStreamFromFileUploadDto
{
    public CreateStreamFromFileUploadDto()
    {
        // Starts Header as an empty list so it is not null by default; an empty list passes the
        // header check.
        Header = [];
    }
    [Required(AllowEmptyStrings = false, ErrorMessageResourceName = nameof(DashboardResource.EnglishStreamRequired), ErrorMessageResourceType = typeof(DashboardResource))]
    public string StreamNameEn { get; set; }

    [Required(AllowEmptyStrings = false, ErrorMessageResourceName = nameof(DashboardResource.ArabicStreamNameRequired), ErrorMessageResourceType = typeof(DashboardResource))]
    public string StreamNameAr { get; set; }

    /// <summary>
    /// The whole value must match, so it needs at least two characters, a leading letter or
    /// underscore, then only letters, digits or underscores: "a1" passes, while "a", "1a" and "a-b"
    /// fail. MaxLength caps it at 128.
    /// </summary>
    [Required(AllowEmptyStrings = false, ErrorMessageResourceName = nameof(DashboardResource.TableNameRequired), ErrorMessageResourceType = typeof(DashboardResource))]
    [RegularExpression("^[a-zA-Z_][a-zA-Z0-9_]+", ErrorMessageResourceName = nameof(DashboardResource.ValidTableName), ErrorMessageResourceType = typeof(DashboardResource))]
    [MaxLength(128, ErrorMessageResourceName = nameof(DashboardResource.TableNameToLong), ErrorMessageResourceType = typeof(DashboardResource))]
    public string TableName { get; set; }

    /// <summary>
    /// Same identifier rule as TableName, but capped at 40 characters.
    /// </summary>
    [Required(AllowEmptyStrings = false, ErrorMessageResourceName = nameof(DashboardResource.TableShortNameRequired), ErrorMessageResourceType = typeof(DashboardResource))]
    [RegularExpression("^[a-zA-Z_][a-zA-Z0-9_]+", ErrorMessageResourceName = nameof(DashboardResource.ValidTableShortName), ErrorMessageResourceType = typeof(DashboardResource))]
    [MaxLength(40, ErrorMessageResourceName = nameof(DashboardResource.TableShortNameToLong), ErrorMessageResourceType = typeof(DashboardResource))]
    public string TableShortName { get; set; }

    [Required(ErrorMessageResourceName = nameof(DashboardResource.DataSourceRequired), ErrorMessageResourceType = typeof(DashboardResource))]
    public Guid DataSourceId { get; set; }

    public string FileId { get; set; }

    [RequiredHeaderColumn(ErrorMessageResourceName = nameof(DashboardResource.AllColumnTypesRequired), ErrorMessageResourceType = typeof(DashboardResource))]
    public List<TableColumnsDto> Header { get; set; }

    /// <summary>
    /// Fails when the list is null or any header column still has ColumnType at its default enum
    /// value.
    /// </summary>
    private class RequiredHeaderColumnAttribute : ValidationAttribute
    {
        public override bool IsValid(object value)
        {
            // Exists stops at the first untyped column; an empty list has none, so it passes.
            return value is List<TableColumnsDto> header && !header.Exists(x => x.ColumnType == default);
        }
    }
}
