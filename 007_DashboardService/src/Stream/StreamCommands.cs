/*
 * Changes dynamic streams. Each creation and the update first reject a table name already used by
 * another stream. Update reconciles the saved columns with the DTO, and delete defers to the
 * repository. An upload stores a sheet and returns its preview. Creation from a file builds and
 * fills a table in the chosen data source before storing the stream. Upload and from-file creation
 * both use the UploadFolder setting, and the stored file is opened again by its FileId.
 */
using System.Globalization;
using ClosedXML.Excel;
using Dashboard.Domain.DtoMapping;
using Dashboard.Domain.Interfaces.Repositeries;
using Dashboard.Domain.Interfaces.Strategies;
using Dashboard.Domain.Models;
using Dashboard.Domain.Models.Enums;
using Dashboard.Dto.ApiResponse;
using Dashboard.Dto.DynamicStream;
using Dashboard.Dto.Enums;
using Dashboard.Dto.Localization;
using Dashboard.Service.Stream.Commands.CreateStream;
using Dashboard.Shared;
using FluentValidation;
using MediatR;
using Microsoft.Extensions.Configuration;

namespace Dashboard.Service.Stream.Commands.CreateStream
{
    public record CreateStreamCommand(DynamicStreamDetailsDto Model) : IRequest<DynamicStreamDto>;

    public class CreateStreamCommandHandler(IDynamicStreamRepository streams) : IRequestHandler<CreateStreamCommand, DynamicStreamDto>
    {
        public async Task<DynamicStreamDto> Handle(CreateStreamCommand request, CancellationToken cancellationToken)
        {
            // Runs before the insert, so a duplicate table name leaves nothing stored.
            await TableName.Check(streams, request.Model.TableName, Guid.Empty);
            var stream = request.Model.ToEntity();
            await streams.Insert(stream);
            return stream.ToDto();
        }
    }

    public static class TableName
    {
        /// <summary>
        /// Refuses a table name another stream uses; the error handler answers it with a 400.
        /// </summary>
        public static async Task Check(IDynamicStreamRepository streams, string tableName, Guid streamId)
        {
            // Creation passes Guid.Empty as the second argument, and update passes the stream's
            // own id.
            if (await streams.CheckTableNameExistInOtherStreams(tableName, streamId))
                throw new ValidationException(nameof(DashboardResource.TableFound));
        }
    }
}

namespace Dashboard.Service.Stream.Commands.UpdateStream
{
    public record UpdateStreamCommand(DynamicStreamDetailsDto Model) : IRequest<DynamicStreamDto>;

    /// <summary>
    /// Columns are matched by Id: kept ones take the DTO's values, missing ones are deleted, new
    /// ones added. Drill-down links are deleted first (Restrict) and rebuilt from the DTO.
    /// </summary>
    public class UpdateStreamCommandHandler(IDynamicStreamRepository streams, IRepository<ColumnField> fields, IRepository<DrilldownColumnField> links)
        : IRequestHandler<UpdateStreamCommand, DynamicStreamDto>
    {
        public async Task<DynamicStreamDto> Handle(UpdateStreamCommand request, CancellationToken cancellationToken)
        {
            var dto = request.Model;
            await TableName.Check(streams, dto.TableName, dto.Id);
            var stream = await streams.GetDynamicStreamMeasuresAndDimensionsById(dto.Id);
            var columns = stream.Measures.Concat(stream.DateDimensions).Concat(stream.Dimensions).ToList();
            // Collects the ids of every column the DTO still lists, whatever list it is in; a null
            // DTO list adds none.
            var kept = new[] { dto.Measures, dto.DateDimensions, dto.Dimensions }.Where(x => x != null).SelectMany(x => x).Select(x => x.Id).ToHashSet();
            // Links of every existing dimension go, including links between kept columns;
            // LinkDrilldowns recreates the ones the DTO still holds.
            await links.DeleteAll(stream.Dimensions.SelectMany(x => x.ChildDrilldownColumns ?? new()).ToList());
            // A column missing from all three DTO lists is deleted; a column moved to another list
            // keeps its Id and survives.
            await fields.DeleteAll(columns.Where(x => !kept.Contains(x.Id)).ToList());

            stream.StreamNameEn = dto.StreamNameEn;
            stream.StreamNameAr = dto.StreamNameAr;
            stream.TableName = dto.TableName;
            stream.TableShortName = dto.TableShortName;
            stream.DataSourceId = dto.DataSourceId;
            // Each list is rebuilt from the DTO in its order, so a moved column leaves its old
            // list.
            stream.Measures = Reconcile(stream.Measures, dto.Measures);
            stream.DateDimensions = Reconcile(stream.DateDimensions, dto.DateDimensions);
            stream.Dimensions = Reconcile(stream.Dimensions, dto.Dimensions);
            // Called only after Dimensions holds the reconciled entities.
            stream.LinkDrilldowns(dto.Dimensions);
            await streams.Update(stream);
            return stream.ToDto();
        }

        /// <summary>
        /// Each DTO is mapped onto the existing entity with its Id, or onto null when it is new; a
        /// null DTO list empties the list.
        /// </summary>
        static List<ColumnField> Reconcile(List<ColumnField> existing, List<ColumnFieldDto> dtos)
            => dtos?.Select(x => x.ToEntity(existing.FirstOrDefault(y => y.Id == x.Id))).ToList() ?? new();
    }
}

namespace Dashboard.Service.Stream.Commands.DeleteStream
{
    public record DeleteStreamCommand(Guid StreamId) : IRequest<BooleanDto>;

    public class DeleteStreamCommandHandler(IDynamicStreamRepository streams) : IRequestHandler<DeleteStreamCommand, BooleanDto>
    {
        /// <summary>
        /// IsSuccess mirrors the repository's boolean result.
        /// </summary>
        public async Task<BooleanDto> Handle(DeleteStreamCommand request, CancellationToken cancellationToken)
            => new BooleanDto { IsSuccess = await streams.DeleteById(request.StreamId) };
    }
}

namespace Dashboard.Service.Stream.Commands.UplaodStreamFile
{
    public record UploadStreamFileCommand(string FileName, System.IO.Stream File) : IRequest<StreamFilePreviewDto>;

    public class UploadStreamFileCommandHandler(IConfiguration configuration) : IRequestHandler<UploadStreamFileCommand, StreamFilePreviewDto>
    {
        /// <summary>
        /// The work is synchronous: the file is written under UploadFolder and the preview is read
        /// back from the saved path, then wrapped in a completed Task.
        /// </summary>
        public Task<StreamFilePreviewDto> Handle(UploadStreamFileCommand request, CancellationToken cancellationToken)
            => Task.FromResult(ExcelHelper.GetExcelPreviewFromPath(ExcelHelper.CreateExcelFromStream(request.FileName, configuration["UploadFolder"], request.File)));
    }
}

namespace Dashboard.Service.Stream.Commands.CreateStreamFromFile
{
    public record CreateStreamFromFileCommand(CreateStreamFromFileUploadDto Model) : IRequest<DynamicStreamDto>;

    /// <summary>
    /// Creates the table in the data source, inserts the sheet's rows (values as parameters, as
    /// many rows per statement as stay under SQL Server's 2100 parameters), then stores the
    /// stream: numbers as measures, dates as date dimensions, text as self-describing dimensions.
    /// </summary>
    public class CreateStreamFromFileCommandHandler(IDynamicStreamRepository streams, IRepository<DataSource> dataSources,
        IQueryRunnerStrategy strategy, IConfiguration configuration) : IRequestHandler<CreateStreamFromFileCommand, DynamicStreamDto>
    {
        public async Task<DynamicStreamDto> Handle(CreateStreamFromFileCommand request, CancellationToken cancellationToken)
        {
            var model = request.Model;
            await TableName.Check(streams, model.TableName, Guid.Empty);
            var dataSource = await dataSources.FindByKey(model.DataSourceId);
            // The runner matching the data source's kind runs both the CREATE and the INSERT
            // statements.
            var runner = strategy.Create(dataSource.DataSourceEnum);
            // Oracle changes the column types and the parameter prefix, :p instead of @p.
            var oracle = dataSource.DataSourceEnum == DataSourceEnum.Oracle;

            // FileId is a file name inside UploadFolder, the folder the upload command writes to.
            using var workbook = new XLWorkbook(Path.Combine(configuration["UploadFolder"], model.FileId));
            // Only the first worksheet is read, and its first row is the header.
            var sheet = workbook.Worksheets.First();
            ExcelHelper.CheckColumnConvertedFromStringToDate(sheet, model.Header);
            // Index is the 1-based position in the full header, counting excluded columns, so
            // cells are read from the right sheet column. For example, header A, B (excluded), C
            // gives indexes 1 and 3.
            var columns = model.Header.Select((Column, i) => (Column, Index: i + 1)).Where(x => x.Column.IncludeColumn).ToList();

            string SqlType(ColumnTypeEnumDto type) => type switch
            {
                ColumnTypeEnumDto.Number => oracle ? "NUMBER" : "FLOAT",
                ColumnTypeEnumDto.Date => oracle ? "DATE" : "DATETIME",
                _ => oracle ? "NVARCHAR2(2000)" : "NVARCHAR(MAX)"
            };
            // Column names pass through the runner's GenerateColumnName, and the same names head
            // the INSERT below, in the same order.
            await runner.ExcuteQueryDataTable($"CREATE TABLE {model.TableName} ({string.Join(", ", columns.Select(x => runner.GenerateColumnName(x.Column.ColumnName) + " " + SqlType(x.Column.ColumnType)))})",
                dataSource.ConnectionString, new());

            // Built once and shared by every chunk's INSERT statement.
            var names = string.Join(", ", columns.Select(x => runner.GenerateColumnName(x.Column.ColumnName)));
            // Rows run from 2 to the last used row, for example 2 to 10 when row 10 is last. Each
            // chunk holds 2000 divided by the column count rows, kept between 1 and 1000. So 3
            // columns give 666 rows and 1998 parameters, and 1 column gives 1000 rows.
            foreach (var rows in Enumerable.Range(2, sheet.LastRowUsed().RowNumber() - 1).Chunk(Math.Clamp(2000 / columns.Count, 1, 1000)))
            {
                // A fresh list per chunk restarts the names at p0 for each statement.
                var parameters = new List<KeyValuePair<string, object>>();
                // ToList runs the selectors before the INSERT is built, which fills parameters in
                // the same order as the placeholders.
                var values = rows.Select(row => "(" + string.Join(", ", columns.Select(x =>
                {
                    // Names follow the running count, row by row and then column by column; with 3
                    // columns the second row uses p3, p4 and p5.
                    parameters.Add(new((oracle ? ":p" : "@p") + parameters.Count, Value(sheet.Cell(row, x.Index), x.Column)));
                    return parameters[^1].Key;
                })) + ")").ToList();
                await runner.ExcuteQueryDataTable($"INSERT INTO {model.TableName} ({names}) VALUES {string.Join(", ", values)}", dataSource.ConnectionString, parameters);
            }

            // Each included column is stored under its sheet name in both languages, and a text
            // column names itself as its description column.
            var fields = columns.Select(x => new ColumnFieldDto
            {
                DisplayNameEn = x.Column.ColumnName, DisplayNameAr = x.Column.ColumnName, ColumnName = x.Column.ColumnName, ColumnType = x.Column.ColumnType,
                DescriptionColumnName = x.Column.ColumnType == ColumnTypeEnumDto.Text ? x.Column.ColumnName : null,
                DescriptionColumnType = x.Column.ColumnType == ColumnTypeEnumDto.Text ? ColumnTypeEnumDto.Text : null
            }).ToList();
            // Columns are split by type into measures, date dimensions and dimensions.
            var stream = new DynamicStreamDetailsDto
            {
                TableName = model.TableName, TableShortName = model.TableShortName, StreamNameEn = model.StreamNameEn, StreamNameAr = model.StreamNameAr,
                DataSourceId = model.DataSourceId, Measures = fields.Where(x => x.ColumnType == ColumnTypeEnumDto.Number).ToList(),
                DateDimensions = fields.Where(x => x.ColumnType == ColumnTypeEnumDto.Date).ToList(),
                Dimensions = fields.Where(x => x.ColumnType == ColumnTypeEnumDto.Text).ToList()
            }.ToEntity();
            // The stream is stored only after the table exists and every chunk of rows has been
            // inserted.
            await streams.Insert(stream);
            return stream.ToDto();
        }

        /// <summary>
        /// A blank cell is NULL; dates go through ExcelHelper's format (found by
        /// CheckColumnConvertedFromStringToDate for dates kept as text) back to a DateTime.
        /// </summary>
        static object Value(IXLCell cell, TableColumnsDto column) => cell.IsEmpty() ? DBNull.Value : column.ColumnType switch
        {
            ColumnTypeEnumDto.Number => cell.GetValue<double>(),
            ColumnTypeEnumDto.Date => DateTime.ParseExact(ExcelHelper.GetDateTimeUsingFormat(cell.Value, column), "MM/dd/yyyy HH:mm:ss", CultureInfo.CurrentCulture),
            _ => cell.GetString()
        };
    }
}
