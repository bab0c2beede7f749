/*
 * Static get and set pair over an item's AclResource value.
 */
using UIT.Controls;

namespace nAcl.UIT {
    public class Acls {
        public static string GetResource(IAclDependent item) { return item.AclResource; }
        public static void SetResource(IAclDependent item, string resource) { item.AclResource = resource; }
    }
}
