using Dashboard.Domain.Interfaces;
using Dashboard.Domain.Interfaces.Repositeries;
using Dashboard.Domain.Models.Components;
using Dashboard.Domain.Models.Enums;
using Dashboard.Domain.Models.Filters;
using Dashboard.Dto.Controls;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Threading.Tasks;

namespace Dashboard.Domain.Models.Controls
{
    /// <summary>
    /// A dashboard control that owns components and filters. Most lookups go through repositories
    /// and are scoped by this control's Id.
    /// </summary>
    public class Control : Entity, IActive, IHasCreationMetaData, IFilter
    {
        public List<Filter>? Filters { get; set; }

        public List<Filter> DrillDownFilters { get; set; }
        public List<ControlFilter> DirectControlFilters { get; set; }
        public List<Component> DirectComponents { get; set; }
        public ControlSwitchConfigurationData? Configuration { get; set; } = new();
        public List<StreamControlFilters> FilterValues { get; set; } = new();

        /// <summary>
        /// Returns the loaded DirectComponents list as it is, without a repository call. Overrides
        /// may load components another way.
        /// </summary>
        public virtual Task<List<Component>> GetComponents(IFilterRepository filterRepository)
        {
            return Task.FromResult(DirectComponents);
        }

        public async Task<List<ComponentFilter>> GetComponentFilters(Guid componentId, IFilterRepository filterRepository)
        {
            return await filterRepository.GetComponentFilters(componentId);
        }
        /// <summary>
        /// Filters are fetched by this control's Id, not taken from DirectControlFilters.
        /// </summary>
        public virtual async Task<List<ControlFilter>> GetControlFilters(IFilterRepository filterRepository)
        {
            return await filterRepository.GetControlFilters(Id);
        }
        public virtual async Task<Component?> GetComponentById(Guid componentId, IControlRepository controlRepository)
        {
            return await controlRepository.GetComponentById(componentId,Id);
        }
        public virtual async Task<ControlFilter> GetFilterById(Guid filterId, IFilterRepository filterRepository)
        {
            return await filterRepository.GetControlFilterByComponentAndControlId(filterId, Id);
        }
        public virtual async Task<List<ControlFilter>> GetFiltersById(List<Guid> filterIds, IFilterRepository filterRepository)
        {
            return await filterRepository.GetControlFiltersByControlId(filterIds, Id);
        }

        public string? Name { get; set; }

        /// <summary>
        /// The ORM does not persist this value.
        /// </summary>
        [NotMapped]
        public string? NameAr { get; set; }

        public string? Code { get; set; }
        public bool IsActive { get; set; }

        /// <summary>
        /// Switch modes come from Configuration when it has at least one option. Otherwise they
        /// come from the Switch section parsed from TempConfiguration, none when that is empty.
        /// </summary>
        public virtual Task<ControlConfigurationSwitchDto?> GetModes()
        {
            // A null Configuration or empty Options fails the count test and falls through to
            // TempConfiguration. The first branch round-trips through JSON to convert the stored
            // type into the DTO, enums by name (the two switch type enums number them differently).
            return Task.FromResult(Configuration?.Options?.Count > 0 ? JsonConvert.DeserializeObject<ControlConfigurationSwitchDto>(JsonConvert.SerializeObject(Configuration, new Newtonsoft.Json.Converters.StringEnumConverter()))
                                                                : JsonConvert.DeserializeObject<ControlConfigurationDto>(TempConfiguration ?? "")?.Switch);
        }

        public ControlTypeEnum ControlType { get; set; }

        public string? TempConfiguration { get; set; }
        public Guid CreatedBy { get; set; }
        public DateTime? CreateDate { get; set; }
        public Guid? UpdatedBy { get; set; }
        public DateTime? UpdatedAt { get; set; }
    }
}
