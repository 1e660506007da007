/*
 * Input for adding a component filter. All four members are [Required], so a null or empty title,
 * a null FilterTypeId or an empty QueryCondition fails. GeneralComponentDto holds a list of these.
 */
using System.ComponentModel.DataAnnotations;

namespace Dashboard.Dto.Charts
{
    public class AddComponentFilterDto
    {

        [Required]
        [Display(Name = "Name")]
        public string Title { get; set; }
        [Required]
        [Display(Name = "NameAr")]
        public string TitleAr { get; set; }

        [Required]
        [Display(Name = "Filter Type")]
        public int? FilterTypeId { get; set; }

        [Required]
        [Display(Name = "Query Condition")]
        public string QueryCondition { get; set; }
    }
}
