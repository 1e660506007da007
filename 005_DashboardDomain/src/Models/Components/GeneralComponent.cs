/*
 * Describes a chart defined by a stored SQL query and configuration string. GetQuery and
 * GetChartConfiguration return these values unchanged, and GetData passes the component to the
 * data resolver chosen for its runtime type. Validate runs the resolver's ValidateQuery and turns
 * a false result into one error message.
 */
using Dashboard.Domain.Interfaces;
using Dashboard.Domain.Interfaces.Strategies;
using Dashboard.Domain.Models.Enums;
using Dashboard.Dto.DataRequest;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Threading.Tasks;

namespace Dashboard.Domain.Models.Components
{
    public class GeneralComponent : Component, IDataComponent, IChart, IChartConfiguration, IValidation
    {
        public string Query { get; set; }
        public DataSourceEnum DataSourceEnum { get; set; }
        public string GetQuery()
        {
            return Query;
        }
        public Task<object> GetData(DataComponentRequestDto dataComponentRequestDto, IDataResolverStrategy dataResolverStrategy)
        {
            return dataResolverStrategy.Create(GetType()).Resolve(new GetDataResolverDto(this, dataComponentRequestDto.FilterValues, dataComponentRequestDto.IsArchiving, dataComponentRequestDto.OracleControlId, dataComponentRequestDto.UnitValue, dataComponentRequestDto.AdvancedFilter));
        }
        public bool IsQueryDependent { get; set; }
        public string? Configuration { get; set; }
        public ChartTypeEnum ChartType { get; set; }
        public string GetChartConfiguration()
        {
            return Configuration;
        }
        public IEnumerable<ValidationResult> Validate(IDataResolverStrategy dataResolverStrategy)
        {
            // The call blocks on .Result. It passes a new empty object, false, 0 and nulls for the
            // remaining arguments. A false result yields a single error; anything else yields an
            // empty list.
            if (!dataResolverStrategy.Create(GetType()).ValidateQuery(this, new(), false, 0, null, null, null, null, null).Result)
                return new List<ValidationResult>
                {
                    new ValidationResult("The name of the source cannot be the same as the domain name")
                };
            return new List<ValidationResult>();
        }
    }
}
