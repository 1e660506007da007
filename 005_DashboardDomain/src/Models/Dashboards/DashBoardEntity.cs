/*
 * Describes a persisted dashboard with bilingual names, an active flag, creation and update
 * metadata, and its list of dashboard components. It shares the switch configuration type and the
 * TempConfiguration string with Control.
 */
using Dashboard.Domain.Interfaces;
using Dashboard.Domain.Models.Controls;
using Dashboard.Domain.Models.Enums;
using System;
using System.Collections.Generic;

namespace Dashboard.Domain.Models.Dashboards
{
    public  class DashBoardEntity : Entity, IActive, IHasCreationMetaData
    {
        public string? Name { get; set; }
        public string? NameAr { get; set; }
        public string? Code { get; set; }
        public bool IsActive { get; set; }
        /// <summary>
        /// Starts as a new object with an empty Options list, so it is not null unless null is
        /// explicitly assigned.
        /// </summary>
        public  ControlSwitchConfigurationData? Configuration { get; set; } = new();
        public ControlTypeEnum ControlType { get; set; }
        public string? TempConfiguration { get; set; }
        public Guid CreatedBy { get; set; }
        public DateTime? CreateDate { get; set; }
        public Guid? UpdatedBy { get; set; }
        public DateTime? UpdatedAt { get; set; }
        public List<DashboardComponent>? DashboardComponents { get; set; }
    }
}
