/*
 * Holds the settings shared by every dashboard component: its owning control and data source,
 * layout width, names, order, colours and activity and soft-delete flags, plus optional direct
 * filters and drill-down links. Concrete components such as AnalysisComponent and GeneralComponent
 * add their own query and chart behaviour on top.
 */
using Dashboard.Domain.Interfaces;
using Dashboard.Domain.Models.Controls;
using Dashboard.Domain.Models.Enums;
using Dashboard.Domain.Models.Filters;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace Dashboard.Domain.Models.Components
{
    public abstract class Component : Entity, ISoftDelete, IActive
    {
        public Control Control { get; set; }
        public Guid ControlId { get; set; }
        public DataSource DataSource { get; set; }
        public Guid DataSourceId { get; set; }
        /// <summary>
        /// Defaults apply only when no value is assigned. A new component is half width on large
        /// screens and full width on medium ones, has an empty Code, and is named "Test" in both
        /// languages.
        /// </summary>
        public string Width { get; set; } = "col-lg-6 col-md-12";
        public string Code { get; set; } = "";
        public string Name { get; set; } = "Test";
        public string NameAr { get; set; } = "Test";
        public string? Title { get; set; }
        public string? SubTitle { get; set; }
        public int Order { get; set; }
        public ComponentTypeEnum ComponentType { get; set; }
        public bool IsActive { get; set; }
        public List<Filter>? DirectFilters { get; set; }
        public List<ComponentFilter>? DirectComponentFilters { get; set; }
        public List<string> Colors { get; set; }
        public bool IsDeleted { get; set; }
        public DateTime? DeletedDate { get; set; }
        /// <summary>
        /// NotMapped keeps SwitchComponents out of the Entity Framework mapping, so its values are
        /// not stored with the component.
        /// </summary>
        [NotMapped]
        public List<string>? SwitchComponents { get; set; } = new List<string>();
        /// <summary>
        /// Both lists start empty rather than null on a new instance, but they are nullable and can
        /// still be set to null.
        /// </summary>
        public List<DrillDownControlFilter>? DrillDownControlFilters { get; set; } = new List<DrillDownControlFilter>();
    }
}
