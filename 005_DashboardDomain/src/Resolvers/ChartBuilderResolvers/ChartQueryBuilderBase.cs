/*
 * Turns a chart request into one SQL text string. GenerateQuery stores the request and builds a
 * query runner for the request's data source, and every other builder method reads those two
 * fields, so GenerateQuery must run before any of them. The select list keeps a fixed order: the
 * subclass's static leading columns, the X-axis columns, one rounded aggregate per Y axis, then
 * optional trailing columns. Several ORDER BY clauses address those columns by ordinal. A request
 * with no limit wraps a grouped base query in an ordered outer SELECT, and a top-N request ranks
 * groups either through a runner-added row limit or through a RANK() common table expression.
 */
using Dashboard.Domain.Interfaces.Resolvers;
using Dashboard.Domain.Interfaces.Strategies;
using Dashboard.Domain.Models;
using Dashboard.Domain.Models.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;


namespace Dashboard.Domain.Resolvers.ChartBuilderResolvers
{
    /// <summary>
    /// Subclasses must supply the leading static columns and the ordinal used for ranking in the
    /// old top mode; they may also override any virtual step of the assembly.
    /// </summary>
    public abstract class ChartQueryBuilderBase : IChartQueryBuilder
    {
        /// <summary>
        /// Builds a runner for a given data source; GenerateQuery asks it for one on every call.
        /// </summary>
        protected readonly IQueryRunnerStrategy _queryResolverStrategy;

        /// <summary>
        /// Assigned by GenerateQuery and used for every dialect-specific fragment: aggregates,
        /// rounding, date grouping, empty-string tests and the old-mode row limit.
        /// </summary>
        protected IQueryRunner _queryRunner;

        /// <summary>
        /// Holds the request of the latest GenerateQuery call; each call overwrites it together
        /// with _queryRunner, so an instance carries the state of one request at a time.
        /// </summary>
        protected QueryBuilderDto QueryBuilderModel;

        public ChartQueryBuilderBase(IQueryRunnerStrategy queryResolverStrategy)
        {
            _queryResolverStrategy = queryResolverStrategy;
        }

        #region Methods

        /// <summary>
        /// With no limit, the base query's placeholders are blanked and the query is wrapped so the
        /// outer list holds only aliases. Otherwise LimitResultMode picks one of the two top-N
        /// builders, and an unrecognised mode throws NotSupportedException.
        /// </summary>
        public virtual string GenerateQuery(QueryBuilderDto QueryBuilderDto)
        {
            QueryBuilderModel = QueryBuilderDto;

            // This has to come before any builder call, because they all go through the runner.
            _queryRunner = _queryResolverStrategy.Create(QueryBuilderModel.DataSource);


            switch (QueryBuilderDto.LimitResultOperation)
            {
                case LimitResultModeEnum.None:
                    // Every bracketed placeholder must be replaced, or it stays in the SQL as
                    // literal text.
                    var baseQuery = GenerateBaseQuery(AliasModeEnum.WithAlias)
                    .Replace("[SelectOptional]", "")
                    .Replace("[TableNameOptional]", "")
                    .Replace("[GroupByOptional]", "")
                    .Replace("[WHERE]", WhereStatement());

                    // The wrapper lets the outer ORDER BY work on aliases. With no date axis it
                    // falls back to ordinal 2, which for every subclass shown here is the first
                    // X-axis column.
                    return ($"SELECT {GenerateSelectColumns(AliasModeEnum.OnlyAlias)} FROM(\r\n{baseQuery}\r\n) BaseQueryReadyForOrder\r\nORDER BY\r\n    {OrderByStatement("", "2")}");


                default:
                    switch (QueryBuilderDto.LimitResultMode)
                    {
                        case TopOptionModeEnum.Default:
                            return GenerateTopQueryDefaultMode();

                        case TopOptionModeEnum.OldMode:
                            return GenerateTopQueryOldMode();

                        default:
                            throw new NotSupportedException("Limit mode is not supported");
                    }
            }
        }
        /// <summary>
        /// Shared template for all modes. [SelectOptional] and [GroupByOptional] take extra
        /// columns, [TableNameOptional] takes an extra FROM source and [WHERE] takes the filter.
        /// The text ends on the GROUP BY list, so a caller can append HAVING directly after it.
        /// </summary>
        protected virtual string GenerateBaseQuery(AliasModeEnum AliasMode = AliasModeEnum.None)
        {
            return $"SELECT\r\n" +
                    $"    {GenerateSelectColumns(AliasMode)}\r\n" +
                    $"    [SelectOptional]\r\n" +
                    $"FROM \r\n" +
                    $"    {TableName()} [TableNameOptional]\r\n" +
                    $"WHERE\r\n" +
                    $"    [WHERE]\r\n" +
                    $"GROUP BY \r\n" +
                    $"    {GroupByStatement()}\r\n" +
                    $"    [GroupByOptional]";
        }
        protected virtual string GenerateTopQueryOldMode()
        {
            // Builds the ranking term from the subclass's ordinal: for example "4" becomes "4
            // DESC", or "4 ASC" when LimitResultOperation is Lowest.
            var rankingORDER = OrderByForTopOption() + " " + (QueryBuilderModel.LimitResultOperation == LimitResultModeEnum.Lowest ? "ASC" : "DESC");
            StringBuilder queryBuilder = new StringBuilder();
            // HAVING drops groups with a null aggregate. The ranking term leads the ORDER BY, and
            // any date-axis sort terms follow it.
            queryBuilder.Append($"SELECT * FROM(\r\n{GenerateBaseQuery(AliasModeEnum.WithAlias)}\r\nHAVING\r\n    {HavingStatement()}\r\n) TopRankingRecords\r\nORDER BY\r\n    {OrderByStatement(rankingORDER, "2")}");

            // StringBuilder.Replace runs over the whole text, so it also fills the placeholders
            // inside the embedded base query.
            string topQuery =
               queryBuilder
               .Replace("[SelectOptional]", "")
               .Replace("[WHERE]", WhereStatement())
               .Replace("[TableNameOptional]", "")
               .Replace("[GroupByOptional]", "")
               .ToString();

            // The runner receives the text by reference and rewrites it to apply the LimitRowCount
            // row limit.
            _queryRunner.AddTopStatement(ref topQuery, QueryBuilderModel.LimitRowCount);

            return topQuery;

        }
        /// <summary>
        /// Ranks first-X-axis groups by the rounded aggregate of the first Y axis only and keeps
        /// the first LimitRowCount ranks through an OFFSET/FETCH clause written directly into the
        /// text. It then reruns the full grouped query against that ranked list and keeps only rows
        /// whose first-axis value equals TopRankCompareColumn. At least one Y axis is required,
        /// because YAxises[0] is indexed.
        /// </summary>
        protected virtual string GenerateTopQueryDefaultMode()
        {
            // Adds rank to the select and group-by lists and adds TopRanked as a second FROM
            // source. The extra WHERE term limits rows to the ranked first-axis values.
            var baseQuery = GenerateBaseQuery(AliasModeEnum.WithAlias)
              .Replace("[SelectOptional]", ",rank")
              .Replace("[TableNameOptional]", ",TopRanked")
              .Replace("[GroupByOptional]", ",rank")
              .Replace("[WHERE]", WhereStatement() + " AND " + TryGetDateFormat(QueryBuilderModel.FirstXAxis, AliasModeEnum.None) + "= TopRankCompareColumn");

            // Ordering leads with rank, so the top-ranked groups (highest, or lowest for Lowest)
            // come first.
            var rankingOrderColumn = " TopRankingRecords\r\nORDER BY\r\n    " + OrderByStatement("rank", "2");

            // The IS NOT NULL filter on the first Y column keeps null values out of the ranking.
            // TopRankCompareColumn uses the OnlyAlias form of the first axis, which matches the
            // alias that AggregationRanked gave that axis.
            return $"WITH AggregationRanked AS (\r\n    SELECT\r\n        {TryGetDateFormat(QueryBuilderModel.FirstXAxis, AliasModeEnum.WithAlias)},\r\n        RANK() OVER (ORDER BY {_queryRunner.GenerateRoundFunction(_queryRunner.GenerateAggregateFunctionStatement(QueryBuilderModel.YAxises[0].ColumnName, QueryBuilderModel.AggregationFunction), 2)} {(QueryBuilderModel.LimitResultOperation == LimitResultModeEnum.Lowest ? "ASC" : "DESC")}) AS rank\r\n    FROM\r\n        {TableName()}\r\n    WHERE\r\n        {WhereStatement()} AND {QueryBuilderModel.YAxises[0].ColumnName} IS NOT NULL\r\n    GROUP BY\r\n        {TryGetDateFormat(QueryBuilderModel.FirstXAxis, AliasModeEnum.None)}\r\n),\r\nTopRanked AS (\r\n    SELECT\r\n        {TryGetDateFormat(QueryBuilderModel.FirstXAxis, AliasModeEnum.OnlyAlias)} AS TopRankCompareColumn,\r\n        rank\r\n    FROM\r\n        AggregationRanked\r\n    ORDER BY RANK \r\n    OFFSET 0 ROWS FETCH NEXT {QueryBuilderModel.LimitRowCount} ROWS ONLY\r\n)\r\nSELECT {GenerateSelectColumns(AliasModeEnum.OnlyAlias)} FROM ({baseQuery}\r\nHAVING \r\n    {HavingStatement()}\r\n){rankingOrderColumn}";
        }
        /// <summary>
        /// Builds the select list for one alias mode. Example: a heatmap with one non-date X axis
        /// Country and a Y axis Sales, in WithAlias mode, yields "0 AS Zero_Column", "Country AS
        /// Country", "'OneAxisMode' AS OneAxisMode", then the rounded aggregate "AS Sales".
        /// </summary>
        protected virtual string GenerateSelectColumns(AliasModeEnum AliasMode)
        {
            StringBuilder stringBuilder = new StringBuilder();

            //Always first columns retreived
            List<string>? columns = GenerateStaticSelectColumnsFirst();

            IEnumerable<string>? x;
            switch (AliasMode)
            {
                case AliasModeEnum.None:
                    // Splitting "0 AS Zero_Column" on "AS" gives "0 " and " Zero_Column"; None
                    // keeps the expression part.
                    columns = columns?.Select(x => x.Split("AS")[0]).ToList();
                    break;

                case AliasModeEnum.OnlyAlias:
                    // OnlyAlias takes the part after AS, so every static entry must contain AS or
                    // indexing [1] throws.
                    columns = columns?.Select(x => x.Split("AS")[1]).ToList();
                    break;

                case AliasModeEnum.WithAlias:
                    columns = columns?.Select(x => x).ToList();
                    break;

                default:
                    throw new NotSupportedException($"{AliasMode} is not applicable as an enum value");
            }

            // A null list from the subclass counts as empty, so no leading columns and no
            // separator are written.
            columns = columns ?? new List<string>();
            if (columns?.Count > 0)
            {
                // The trailing separator joins these entries to the X-axis columns that follow.
                stringBuilder.AppendFormat("{0},\n\t", string.Join(",\n\t", columns));
            }
            //add mid always default
            stringBuilder.AppendFormat(
                "{0},\n\t{1}",
                GetFirstColumnAndSecondColumn(true, AliasMode),
                GenerateDynamicSelectModeColumns(AliasMode));


            //and the last columns to retreived
            x = GenerateStaticSelectColumnsLast();
            // Trailing columns go through the same AS split as the leading ones; the base class
            // supplies none.
            switch (AliasMode)
            {
                case AliasModeEnum.None:
                    x = x?.Select(x => x.Split("AS")[0]).ToList();
                    break;

                case AliasModeEnum.OnlyAlias:
                    x = x?.Select(x => x.Split("AS")[1]).ToList();
                    break;

                case AliasModeEnum.WithAlias:
                    x = x?.Select(x => x).ToList();
                    break;

                default:
                    throw new NotSupportedException($"{AliasMode} is not applicable as an enum value");
            }

            x = x ?? new List<string>();
            if (x?.Count() > 0)
            {
                // The separator comes first here because these entries follow the last Y-axis
                // column.
                stringBuilder.AppendFormat("\n\t,{0}", string.Join(",\n\t", x));
            }


            return stringBuilder.ToString();

        }
        /// <summary>
        /// Each entry must have the form "expression AS alias" so that the AS split works in every
        /// mode.
        /// </summary>
        protected abstract List<string> GenerateStaticSelectColumnsFirst();
        /// <summary>
        /// Optional columns placed after the Y axes; returning null means there are none.
        /// </summary>
        protected virtual List<string> GenerateStaticSelectColumnsLast()
        {
            return null;
        }
        protected virtual string GenerateDynamicSelectModeColumns(AliasModeEnum AliasMode)
        {
            return GenerateModes(",\n\t", AliasMode, "");
        }
        protected virtual string TableName()
        {
            return QueryBuilderModel.TableName;
        }
        /// <summary>
        /// Combines WhereCondition with the source filter. TO_CHAR wrappers are reduced to their
        /// inner text up to the first closing parenthesis, so "TO_CHAR(Region) = 'North'" becomes
        /// "Region = 'North'". IS EMPTY and IS NOT EMPTY, matched case-insensitively, become the
        /// runner's empty-string tests. The result is appended as " AND (...)".
        /// </summary>
        protected virtual string WhereStatement()
        {
            var customFilter = QueryBuilderModel.WhereCondition;

            if (!string.IsNullOrWhiteSpace(QueryBuilderModel.SourceFilterCondition))
            {
                var renamedData = System.Text.RegularExpressions.Regex.Replace(
                 QueryBuilderModel.SourceFilterCondition!,
                 @"TO_CHAR\(([^)]+)\)",
                 match =>
                 {
                     return $"{match.Groups[1].Value}";
                 }).Replace("IS EMPTY", _queryRunner.StringEmptyValue(true), StringComparison.OrdinalIgnoreCase)
             .Replace("IS NOT EMPTY", _queryRunner.StringEmptyValue(false), StringComparison.OrdinalIgnoreCase);

                customFilter += ($" AND ({renamedData})");
            }

            return customFilter;
        }
        /// <summary>
        /// Returns the X-axis expressions without aliases; isSelect is false, so the 'OneAxisMode'
        /// constant is left out.
        /// </summary>
        protected virtual string GroupByStatement()
        {
            return GetFirstColumnAndSecondColumn(false, AliasModeEnum.None);
        }
        /// <summary>
        /// Joins the rounded aggregates with AND, so a group survives only when every Y-axis
        /// aggregate is non-null.
        /// </summary>
        protected virtual string HavingStatement()
        {
            return GenerateModes(" AND ", AliasModeEnum.None, "IS NOT NULL");
        }
        /// <summary>
        /// OnlyAlias returns bare column names. Otherwise each Y axis becomes its aggregate rounded
        /// to two places, followed by " AS name" in WithAlias or by a space in None, and then by
        /// Condition.
        /// </summary>
        protected virtual string GenerateModes(string JoinString, AliasModeEnum AliasMode, string Condition)
        {
            if (AliasMode == AliasModeEnum.OnlyAlias)
            {
                return string.Join(JoinString, QueryBuilderModel.YAxises.Select(m => m.ColumnName));

            }
            return string.Join(JoinString, QueryBuilderModel.YAxises.Select(m => $"{_queryRunner.GenerateRoundFunction(_queryRunner.GenerateAggregateFunctionStatement(m.ColumnName, QueryBuilderModel.AggregationFunction), 2)}" + (AliasMode == AliasModeEnum.WithAlias ? $" AS {m.ColumnName}" : " ") + Condition));

        }
        /// <summary>
        /// With no second X axis, the select list gets the constant OneAxisMode column in that
        /// slot. The column count and ordinals therefore stay the same either way, so ordinal 4
        /// still points at the first Y axis in the subclasses that return "4".
        /// </summary>
        protected virtual string GetFirstColumnAndSecondColumn(bool isSelect, AliasModeEnum AliasMode)
        {
            StringBuilder builderFirstAxis = new StringBuilder();
            builderFirstAxis.Append(TryGetDateFormat(QueryBuilderModel.FirstXAxis, AliasMode));

            if (QueryBuilderModel.SecondXAxis is not null)
            {
                builderFirstAxis.Append(",\n\t");
                builderFirstAxis.Append(TryGetDateFormat(QueryBuilderModel.SecondXAxis, AliasMode));

            }
            else if (isSelect == true)
            {
                var str = AliasMode
                    switch
                {
                    AliasModeEnum.None => "'OneAxisMode'",
                    AliasModeEnum.WithAlias => "'OneAxisMode' AS OneAxisMode",
                    AliasModeEnum.OnlyAlias => "OneAxisMode",
                    _ => throw new NotSupportedException()
                };
                //Only for select mode   , miss it for group by statement
                builderFirstAxis.Append($",\n\t{str}");
            }

            return builderFirstAxis.ToString();
        }
        /// <summary>
        /// OnlyAlias returns the name an outer query sees: the column name for dates, otherwise the
        /// description column when one is set. The other modes use the runner's date-grouping
        /// expression for date columns, aliased to the column name, and for other columns the
        /// description column (or the column itself), aliased to itself.
        /// </summary>
        protected string TryGetDateFormat(ColumnField columnField, AliasModeEnum AliasMode)
        {
            if (AliasMode == AliasModeEnum.OnlyAlias)
            {
                if (columnField.ColumnType == FilterColumnTypeEnum.Date)
                {
                    return columnField.ColumnName;
                }

                return columnField.DescriptionColumnName ?? columnField.ColumnName;
            }

            string FinalFormatDate = columnField.DescriptionColumnName ?? columnField.ColumnName;
            string AliasStatement = columnField.DescriptionColumnName ?? columnField.ColumnName;
            if (columnField.ColumnType == FilterColumnTypeEnum.Date)
            {
                FinalFormatDate = _queryRunner.GenerateDateGroupingFormatStatement(columnField.ColumnName, QueryBuilderModel.DateGrouping);
                AliasStatement = columnField.ColumnName;
            }

            return AliasMode switch
            {
                AliasModeEnum.None => FinalFormatDate,
                AliasModeEnum.WithAlias => FinalFormatDate + $" AS {AliasStatement}",
                _ => throw new NotSupportedException()
            };
        }
        /// <summary>
        /// Collects the optional ranking term, then a date component for each date-typed X axis.
        /// When none of these apply, it returns defaultOrder, which is an ordinal.
        /// </summary>
        private string OrderByStatement(string ranking = "", string defaultOrder = "2")
        {
            List<string> orderStatements = new List<string>();

            if (!string.IsNullOrWhiteSpace(ranking))
            {
                orderStatements.Add(ranking);
            }

            if (QueryBuilderModel.FirstXAxis.ColumnType == FilterColumnTypeEnum.Date)
            {
                var columnName = QueryBuilderModel.FirstXAxis.ColumnName;
                orderStatements.Add(_queryRunner.GetColumnDateComponent(columnName, QueryBuilderModel.DateGrouping));
            }

            // SecondXAxis can be null, and the null-conditional operator makes that case skip this
            // branch.
            if (QueryBuilderModel.SecondXAxis?.ColumnType == FilterColumnTypeEnum.Date)
            {
                var columnName = QueryBuilderModel.SecondXAxis.ColumnName;
                orderStatements.Add(_queryRunner.GetColumnDateComponent(columnName, QueryBuilderModel.DateGrouping));
            }

            if (orderStatements.Count > 0)
            {
                return string.Join(", ", orderStatements);
            }

            return defaultOrder;
        }
        /// <summary>
        /// Ordinal of the select column that ranks rows in the old top mode.
        /// </summary>
        protected abstract string OrderByForTopOption();



        #endregion




    }
}
