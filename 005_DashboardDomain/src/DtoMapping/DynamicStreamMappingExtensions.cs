/*
 * Converts dynamic streams between domain entities and DTOs in both directions. ToDto copies only
 * the header fields. ToDetailsDto adds the measures, date dimensions and dimensions as column
 * DTOs, and nests each dimension's drill-down children. ToEntity reverses this: it maps each
 * column through the column-level ToEntity, then calls LinkDrilldowns to rebuild the parent-child
 * links. That call has to come after the dimension list exists, because children are looked up in
 * it. Enum values pass between the domain and DTO enum types by their integer value.
 */
using Dashboard.Domain.Models;
using Dashboard.Domain.Models.Enums;
using Dashboard.Dto.DynamicStream;
using Dashboard.Dto.Enums;

namespace Dashboard.Domain.DtoMapping;

public static class DynamicStreamMappingExtensions
{
    /// <summary>
    /// Produces no column lists; callers that need the columns use ToDetailsDto.
    /// </summary>
    public static DynamicStreamDto ToDto(this DynamicStream stream)
    {
        return new DynamicStreamDto
        {
            Id = stream.Id,
            TableName = stream.TableName,
            StreamNameAr = stream.StreamNameAr,
            StreamNameEn = stream.StreamNameEn,
            DataSourceId = stream.DataSourceId,
            TableShortName = stream.TableShortName
        };
    }

    public static DynamicStreamDetailsDto ToDetailsDto(this DynamicStream stream)
    {
        // A null column collection on the entity becomes an empty list, so Measures,
        // DateDimensions and Dimensions are never null in the result. Measures and date dimensions
        // do not carry DescriptionColumnType; dimensions do.
        return new DynamicStreamDetailsDto
        {
            Id = stream.Id,
            TableName = stream.TableName,
            StreamNameAr = stream.StreamNameAr,
            StreamNameEn = stream.StreamNameEn,
            DataSourceId = stream.DataSourceId,
            TableShortName = stream.TableShortName,
            Measures = stream.Measures?.Select(x => new ColumnFieldDto
            {
                Id = x.Id,
                DisplayNameAr = x.DisplayNameAr,
                DisplayNameEn = x.DisplayNameEn,
                ColumnName = x.ColumnName,
                ColumnType = (ColumnTypeEnumDto)x.ColumnType,
                DescriptionColumnName = x.DescriptionColumnName,
            }).ToList() ?? new(),
            DateDimensions = stream.DateDimensions?.Select(x => new ColumnFieldDto
            {
                Id = x.Id,
                DisplayNameAr = x.DisplayNameAr,
                DisplayNameEn = x.DisplayNameEn,
                ColumnName = x.ColumnName,
                ColumnType = (ColumnTypeEnumDto)x.ColumnType,
                DescriptionColumnName = x.DescriptionColumnName,
            }).ToList() ?? new(),
            Dimensions = stream.Dimensions?.Select(x =>
            {

                // Drill-down children are mapped one level deep, and their own DrilldownColumns
                // stay unset. A dimension whose ChildDrilldownColumns is null gets null
                // DrilldownColumns, not an empty list. Each link's Child is read directly, so a
                // link without its Child loaded throws a NullReferenceException.
                var columnFieldDto = new ColumnFieldDto
                {
                    Id = x.Id,
                    DisplayNameAr = x.DisplayNameAr,
                    DisplayNameEn = x.DisplayNameEn,
                    ColumnName = x.ColumnName,
                    DescriptionColumnName = x.DescriptionColumnName,
                    ColumnType = (ColumnTypeEnumDto)x.ColumnType,
                    DescriptionColumnType = x.DescriptionColumnType.HasValue ?
                        (ColumnTypeEnumDto?)(int)x.DescriptionColumnType :
                        null,
                    DrilldownColumns = x.ChildDrilldownColumns?.Select(y => new ColumnFieldDto
                    {
                        Id = y.Child.Id,
                        DisplayNameAr = y.Child.DisplayNameAr,
                        DisplayNameEn = y.Child.DisplayNameEn,
                        ColumnName = y.Child.ColumnName,
                        ColumnType = (ColumnTypeEnumDto)y.Child.ColumnType,
                        DescriptionColumnName = y.Child.DescriptionColumnName,
                        DescriptionColumnType = y.Child.DescriptionColumnType.HasValue ?
                        (ColumnTypeEnumDto?)(int)y.Child.DescriptionColumnType :
                        null,
                    }).ToList()
                };

                return columnFieldDto;
            }
            ).ToList() ?? new(),
        };
    }

    /// <summary>
    /// A new stream (its ids left for the store to make) with its columns and drill-down links.
    /// </summary>
    public static DynamicStream ToEntity(this DynamicStreamDetailsDto dto)
    {
        // Each DTO column goes through ColumnFieldDto.ToEntity with no existing field, so every
        // column is a new ColumnField. The three lists keep the DTO order, which LinkDrilldowns
        // relies on to pair dimensions.
        var stream = new DynamicStream
        {
            TableName = dto.TableName,
            StreamNameAr = dto.StreamNameAr,
            StreamNameEn = dto.StreamNameEn,
            DataSourceId = dto.DataSourceId,
            TableShortName = dto.TableShortName,
            Measures = dto.Measures?.Select(x => x.ToEntity()).ToList() ?? new(),
            DateDimensions = dto.DateDimensions?.Select(x => x.ToEntity()).ToList() ?? new(),
            Dimensions = dto.Dimensions?.Select(x => x.ToEntity()).ToList() ?? new(),
        };
        // Runs after Dimensions is filled, because it pairs stream.Dimensions with dto.Dimensions
        // by position and searches stream.Dimensions for each child.
        stream.LinkDrilldowns(dto.Dimensions);
        return stream;
    }

    /// <summary>
    /// Fills field (a new one when null) from the DTO; the id is kept.
    /// </summary>
    public static ColumnField ToEntity(this ColumnFieldDto dto, ColumnField field = null)
    {
        // Passing an existing field updates that instance in place, and the same instance is
        // returned.
        field ??= new ColumnField();
        field.DisplayNameAr = dto.DisplayNameAr;
        field.DisplayNameEn = dto.DisplayNameEn;
        field.ColumnName = dto.ColumnName;
        // Converts by integer value, so FilterColumnTypeEnum and ColumnTypeEnumDto must keep
        // matching numbers for each member.
        field.ColumnType = (FilterColumnTypeEnum)(int)dto.ColumnType;
        field.DescriptionColumnName = dto.DescriptionColumnName;
        // A null DescriptionColumnType stays null rather than becoming the enum's zero member.
        field.DescriptionColumnType = dto.DescriptionColumnType.HasValue ? (FilterColumnTypeEnum?)(int)dto.DescriptionColumnType : null;
        return field;
    }

    /// <summary>
    /// Adds a link for each drill-down the DTO dimensions name. stream.Dimensions must be in the
    /// DTO's order; a child is one of them, found by Id, else (a new column) by ColumnName.
    /// </summary>
    public static void LinkDrilldowns(this DynamicStream stream, List<ColumnFieldDto> dimensions)
    {
        // Zip stops at the shorter list, so unmatched dimensions on either side get no links, and
        // a null dimensions argument adds nothing. The Id lookup is tried only when the child Id
        // is not Guid.Empty. Otherwise, or when no Id matches, the first dimension with the same
        // ColumnName is used, and First throws InvalidOperationException if none has it. For
        // example, a child with an empty Id and ColumnName "Region" links to the dimension named
        // "Region". Links are appended, so running this twice duplicates them.
        foreach (var (parent, dto) in stream.Dimensions.Zip(dimensions ?? new()))
            foreach (var child in dto.DrilldownColumns ?? new())
                (parent.ChildDrilldownColumns ??= new()).Add(new DrilldownColumnField
                {
                    Parent = parent,
                    Child = stream.Dimensions.FirstOrDefault(x => child.Id != Guid.Empty && x.Id == child.Id)
                            ?? stream.Dimensions.First(x => x.ColumnName == child.ColumnName)
                });
    }
}
