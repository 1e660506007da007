/*
 * Answers the read-side requests about data sources, table columns and dynamic streams, each as a
 * MediatR request and handler pair. The column handlers read a data source, or a stream's data
 * source and table, and pass it to TableColumns.Read, which asks an engine-specific query runner
 * for the table's columns. TableColumns.TypeOf reduces each column's CLR type to number, date or
 * text. The suggestions handler turns those three kinds into measure, date dimension and
 * dimension. The stream handlers map repository entities to DTOs and give null when nothing is
 * found.
 */
using Dashboard.Domain.DtoMapping;
using Dashboard.Domain.Interfaces.Repositeries;
using Dashboard.Domain.Interfaces.Strategies;
using Dashboard.Domain.Models;
using Dashboard.Dto.DataRequest;
using Dashboard.Dto.DynamicStream;
using Dashboard.Dto.Enums;
using Dashboard.Service.Stream.Queries.GetColumns;
using MediatR;

namespace Dashboard.Service.Stream.Queries.GetDatasources
{
    public record GetDataSourcesQuery() : IRequest<List<DdlDto>>;

    public class GetDataSourcesQueryHandler(IRepository<DataSource> repository) : IRequestHandler<GetDataSourcesQuery, List<DdlDto>>
    {
        public async Task<List<DdlDto>> Handle(GetDataSourcesQuery request, CancellationToken cancellationToken)
        {
            // Only data sources that are active and not soft-deleted are listed, read untracked.
            var dataSources = await repository.FindByAsNoTracking(x => x.IsActive && !x.IsDeleted);
            // The single Name fills both the English and the Arabic label, so a dropdown shows the
            // same text in either language.
            return dataSources.Select(x => new DdlDto { Id = x.Id, NameEn = x.Name, NameAr = x.Name }).ToList();
        }
    }
}

namespace Dashboard.Service.Stream.Queries.GetColumns
{
    public record GetColumnsQuery(string TableName, Guid DataSourceId) : IRequest<List<TableColumnsDto>>;

    public class GetColumnsQueryHandler(IRepository<DataSource> repository, IQueryRunnerStrategy strategy) : IRequestHandler<GetColumnsQuery, List<TableColumnsDto>>
    {
        public async Task<List<TableColumnsDto>> Handle(GetColumnsQuery request, CancellationToken cancellationToken)
            => await TableColumns.Read(strategy, await repository.FindByKey(request.DataSourceId), request.TableName);
    }

    /// <summary>
    /// The table's columns as the data source's schema gives them: numbers, dates, and text for the rest.
    /// </summary>
    public static class TableColumns
    {
        /// <summary>
        /// strategy.Create picks the runner for the data source's engine from DataSourceEnum, and
        /// that runner reports the column names and types of a SELECT * over the table on the
        /// source's connection string. The name goes into the statement unchanged, so "Sales" gives
        /// "SELECT * FROM Sales". Every column comes back with IncludeColumn set.
        /// </summary>
        public static async Task<List<TableColumnsDto>> Read(IQueryRunnerStrategy strategy, DataSource dataSource, string tableName)
        {
            var columns = await strategy.Create(dataSource.DataSourceEnum).GetColumns("SELECT * FROM " + tableName, dataSource.ConnectionString);
            return columns.Select(x => new TableColumnsDto { ColumnName = x.ColumnName, ColumnType = TypeOf(x.Type), IncludeColumn = true }).ToList();
        }

        /// <summary>
        /// TypeCode values SByte through Decimal cover every integer type, Single, Double and
        /// Decimal, so int (Int32) gives Number. Boolean and Char sit below that range, so bool
        /// gives Text. DateTimeOffset has TypeCode.Object and needs the explicit check to count as
        /// Date. A null type gives TypeCode.Empty and ends as Text.
        /// </summary>
        public static ColumnTypeEnumDto TypeOf(Type type) => Type.GetTypeCode(type) switch
        {
            >= TypeCode.SByte and <= TypeCode.Decimal => ColumnTypeEnumDto.Number,
            TypeCode.DateTime => ColumnTypeEnumDto.Date,
            _ => type == typeof(DateTimeOffset) ? ColumnTypeEnumDto.Date : ColumnTypeEnumDto.Text
        };
    }
}

namespace Dashboard.Service.Stream.Queries.GetTableSuggegtions
{
    public record GetTableSuggestionsQuery(string TableName, Guid DataSourceId) : IRequest<List<TableColumnSuggestionDto>>;

    public class GetTableSuggestionsQueryHandler(IRepository<DataSource> repository, IQueryRunnerStrategy strategy) : IRequestHandler<GetTableSuggestionsQuery, List<TableColumnSuggestionDto>>
    {
        public async Task<List<TableColumnSuggestionDto>> Handle(GetTableSuggestionsQuery request, CancellationToken cancellationToken)
        {
            var columns = await TableColumns.Read(strategy, await repository.FindByKey(request.DataSourceId), request.TableName);
            // The column's kind chooses its default role in a stream: a number column such as
            // Amount is suggested as a measure, a date as a date dimension, and anything else as a
            // plain dimension.
            return columns.Select(x => new TableColumnSuggestionDto
            {
                ColumnName = x.ColumnName,
                ColumnDataType = x.ColumnType,
                StreamColumnType = x.ColumnType switch
                {
                    ColumnTypeEnumDto.Number => DynamicStreamColumnTypeEnumDto.Measure,
                    ColumnTypeEnumDto.Date => DynamicStreamColumnTypeEnumDto.DateDimension,
                    _ => DynamicStreamColumnTypeEnumDto.Dimension
                }
            }).ToList();
        }
    }
}

namespace Dashboard.Service.Stream.Queries.GetColumnsByStreamId
{
    public record GetColumnsByStreamIdQuery(Guid StreamId) : IRequest<List<TableColumnsDto>>;

    public class GetColumnsByStreamIdQueryHandler(IDynamicStreamRepository streams, IQueryRunnerStrategy strategy) : IRequestHandler<GetColumnsByStreamIdQuery, List<TableColumnsDto>>
    {
        public async Task<List<TableColumnsDto>> Handle(GetColumnsByStreamIdQuery request, CancellationToken cancellationToken)
        {
            // The stream is read untracked, and its DataSource navigation must come with it for
            // Read to reach the engine and connection string. A stream id that is not found fails
            // when DataSource is read.
            var stream = await streams.GetByIdNoTracking(request.StreamId);
            return await TableColumns.Read(strategy, stream.DataSource, stream.TableName);
        }
    }
}

namespace Dashboard.Service.Stream.Queries.GetStreams
{
    public record GetStreamsQuery() : IRequest<List<DynamicStreamDto>>;

    public class GetStreamsQueryHandler(IDynamicStreamRepository streams) : IRequestHandler<GetStreamsQuery, List<DynamicStreamDto>>
    {
        public async Task<List<DynamicStreamDto>> Handle(GetStreamsQuery request, CancellationToken cancellationToken)
            => (await streams.AllStreamsOnlyMinimal()).Select(x => x.ToDto()).ToList();
    }
}

namespace Dashboard.Service.Stream.Queries.GetStreamMinimal
{
    public record GetStreamMinimalQuery(Guid StreamId) : IRequest<DynamicStreamDto>;

    public class GetStreamMinimalQueryHandler(IDynamicStreamRepository streams) : IRequestHandler<GetStreamMinimalQuery, DynamicStreamDto>
    {
        public async Task<DynamicStreamDto> Handle(GetStreamMinimalQuery request, CancellationToken cancellationToken)
            => (await streams.GetDynamicStreamsByIdsNoInclude([request.StreamId])).FirstOrDefault()?.ToDto();
    }
}

namespace Dashboard.Service.Stream.Queries.GetStreamDetails
{
    public record GetStreamsDetailsQuery(Guid StreamId) : IRequest<DynamicStreamDetailsDto>;

    /// <summary>
    /// GetById tracks what it loads, so each drill-down link's Child is the stream's own dimension.
    /// </summary>
    public class GetStreamsDetailsQueryHandler(IDynamicStreamRepository streams) : IRequestHandler<GetStreamsDetailsQuery, DynamicStreamDetailsDto>
    {
        public async Task<DynamicStreamDetailsDto> Handle(GetStreamsDetailsQuery request, CancellationToken cancellationToken)
            => (await streams.GetById(request.StreamId))?.ToDetailsDto();
    }
}
