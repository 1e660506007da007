/*
 * Pairs two integer role values, BusinessUser and Supervidsor.
 */
namespace Dashboard.Domain
{
    public class RoleObj
    {
        public int BusinessUser { get; set; }
        public int Supervidsor { get; set; }
    }
}
