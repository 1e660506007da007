/*
 * One selectable option with an id, a display value and a color string.
 */
namespace Dashboard.UiComponents.Dtos.Filters;

public class SelectListDto
{
    public string Id { get; set; }
    public string Value { get; set; }
    public string Color { get; set; }
}
