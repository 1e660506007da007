/*
 * Input for adding a component filter: English and Arabic titles, a filter type and a query
 * condition, all required.
 */
using System.ComponentModel.DataAnnotations;

namespace Dashboard.UiComponents.Dtos.Charts;

public class AddComponentFilterDto
{
    [Required]
    [Display(Name = "Name")]
    public string Title { get; set; }

    [Required]
    [Display(Name = "NameAr")]
    public string TitleAr { get; set; }

    /// <summary>
    /// Nullable, so Required fails when no type is chosen instead of accepting 0.
    /// </summary>
    [Required]
    [Display(Name = "Filter Type")]
    public int? FilterTypeId { get; set; }

    [Required]
    [Display(Name = "Query Condition")]
    public string QueryCondition { get; set; }
}
