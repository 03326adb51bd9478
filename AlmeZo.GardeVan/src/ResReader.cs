/*
 * Reads a named string from the executing assembly's "AlmeZo.GardeVan.Resource" resources,
 * creating a new ResourceManager on each call.
 */
using System.Resources;
using System.Reflection;
using System.Security.Principal;

namespace AlmeZo.GardeVan
{
    public class ResReader
    {
        public static string GetString(string name)
        {
            ResourceManager resource = new ResourceManager("AlmeZo.GardeVan.Resource", Assembly.GetExecutingAssembly());
            // Looks up the current UI culture; a name with no entry returns null.
            return resource.GetString(name);
        }
    }
}
