/*
 * Lists the string comparisons an advanced filter can apply, numbered 0 to 10; Equal is 0 and
 * therefore the default.
 */
namespace Dashboard.UiComponents.Dtos.Filters.AdvancedFilters
{
    public enum StringOperationEnumDto
    {
        Equal = 0,
        NotEqual = 1,
        StartWith = 2,
        EndWith = 3,
        Contains = 4,
        In = 5,
        NotIn = 6,
        Empty = 7,
        NotEmpty = 8,
        IsNull = 9,
        IsNotNull = 10
    }
}
