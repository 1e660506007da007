/*
 * Origin of a filter; Other is 0, so it is the default.
 */
namespace Dashboard.Domain.Models.Enums
{
    public enum FilterReferenceTypeEnum
    {
        Other = 0,
        StreamConfigurationFilter = 1
    }
}
