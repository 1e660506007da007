/*
 * Contract for running and building database queries, with one implementation per DataSourceEnum
 * obtained through IQueryRunnerStrategy. Queries run either for a component or for a data source,
 * with filter values bound as parameters. Raw queries can return typed lists, string-keyed
 * dictionaries or a DataTable, and column metadata can be read without returning rows. The builder
 * members produce dialect-specific SQL fragments in pairs: each Generate method returns a
 * fragment, and its matching Add method writes into the caller's query string.
 */
using Dashboard.Domain.Models;
using Dashboard.Domain.Models.Enums;
using Dashboard.Dto.Database;
using Dashboard.Dto.Filters;
using System.Data;

namespace Dashboard.Domain.Interfaces.Resolvers
{
    public interface IQueryRunner
    {
        /// <summary>
        /// This overload takes a component and the one below a DataSource; both default timeOut to
        /// 0, and bind parameters (the filter values) in each statement of finalQuery.
        /// </summary>
        public Task<QueryRunnerDto> Run(IDataComponent item, List<FilterValueDto> filters, string finalQuery, string unitValue, int timeOut = 0, List<KeyValuePair<string, object>> parameters = null);
        /// <summary>
        /// The new() constraint lets an implementation create T instances for the result list.
        /// </summary>
        public Task<List<T>> ExcuteQueryTemp<T>(string query, string connectionString, List<KeyValuePair<string, object>> parameters) where T : new();
        /// <summary>
        /// Needs no result type, unlike ExcuteQueryTemp; results come back as a list of
        /// string-keyed dictionaries.
        /// </summary>
        public Task<List<Dictionary<string, object>>> ExcuteQuery(string query, string connectionString, List<KeyValuePair<string, object>> parameters);
        /// <summary>
        /// Takes the same inputs as the component overload of Run, without time-out or parameters,
        /// and returns only a yes/no answer.
        /// </summary>
        public Task<bool> Validate(IDataComponent item, List<FilterValueDto> filters, string finalQuery, string unitValue);
        /// <summary>
        /// Returns the name and CLR Type of each column that finalQuery would produce.
        /// </summary>
        public Task<List<(string ColumnName, Type Type)>> GetColumns(string finalQuery, string connectionString);
        #region Run Query After Introduce the Data source
        public Task<QueryRunnerDto> Run(DataSource dataSource, List<FilterValueDto> filters, string finalQuery, string unitValue, int timeOut = 0, List<KeyValuePair<string, object>> parameters = null);
        public Task<DataTable> ExcuteQueryDataTable(string finalQuery, string connectionString, List<KeyValuePair<string, object>> parameters);
        #endregion

        #region Sql Server Builder
        /// <summary>
        /// Returns a fragment limiting the result to NumberOfRows rows.
        /// </summary>
        public string GenerateTopStatement(int NumberOfRows);
        /// <summary>
        /// Query is passed by ref, so the caller's own string is changed rather than a new one
        /// returned.
        /// </summary>
        public void AddTopStatement(ref string Query, int NumberOfRows);

        public string GenerateDateGroupingFormatStatement(string ColumnName, DateGroupingEnum DateGrouping);
        public void AddDateGroupingFormatStatement(ref string Query, string ColumnName, DateGroupingEnum DateGrouping);

        public string GenerateAggregateFunctionStatement(string ColumnName, MeasureCalculationEnum AggregateFunction);
        public void AddAggregateFunctionStatement(ref string Query, string ColumnName, MeasureCalculationEnum AggregateFunction);
        public string GenerateRoundFunction(string ColumnName, int Precision);
        /// <summary>
        /// Shares its name with the fragment-returning overload above, but like the Add methods it
        /// edits Query in place through ref.
        /// </summary>
        public void GenerateRoundFunction(ref string Query, string ColumnName, int Precision);

        public string GenerateColumnName(string ColumnName);
        public string GetColumnDateComponent(string ColumnName);
        /// <summary>
        /// This overload uses the given DateGrouping rather than the default choice of the
        /// single-argument overload.
        /// </summary>
        public string GetColumnDateComponent(string ColumnName, DateGroupingEnum DateGrouping);
        public string GenerateDateComponentFromStringValue(string Value);

        /// <summary>
        /// The second parameter carries the column's FilterColumnTypeEnum, and the list holds the
        /// values for the IN list on identifierName.
        /// </summary>
        public string GenerateInCondition(string identifierName, FilterColumnTypeEnum number, List<string> streamTransactions);
        public string StringEmptyValue(bool IsEmpty);

        /// <summary>
        /// Offset comes before PageSize, in both this method and GeneratePaginationStatement.
        /// </summary>
        public void AddPagination(ref string Query, int Offset, int PageSize);
        public string GeneratePaginationStatement(int Offset, int PageSize);
        #endregion
    }
}
