/*
 * Holds one component's grid placement on a dashboard: a width that validation keeps between 2 and
 * 12, margins kept between 0 and 12, an order, and a copy method.
 */
using System.ComponentModel.DataAnnotations;

using System;

namespace Dashboard.Dto.Dashboard
{
    public class DashboardComponentConfigurationDto
    {
        public Guid Id { get; set; }

        [Range(2, 12)]
        public int Width { get; set; }

        public int Order { get; set; }
        [Range(0, 12)]
        public int MarginBefore { get; set; }

        [Range(0, 12)]
        public int MarginAfter { get; set; }

        /// <summary>
        /// MemberwiseClone makes a shallow copy, and since every field is a Guid or an int, the
        /// copy shares nothing with the original.
        /// </summary>
        public DashboardComponentConfigurationDto Clone()
        {
            return MemberwiseClone() as DashboardComponentConfigurationDto;
        }
    }
}
