/*
 * Caches the program folder in a static field. On first read it is computed lazily from the
 * executing assembly's file; when assigned, the value is resolved to a full path.
 */
using System.IO;
using System.Reflection;

namespace AlmeZo.GardeVan
{
    public class EnvSetting
    {
        private static string m_exeFolder = string.Empty;
        public static string ExeFolder
        {
            get
            {
                if (m_exeFolder == string.Empty)
                {                   
                    m_exeFolder = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                }

                return m_exeFolder;
            }
            set
            {
                // GetFullPath throws on null or empty input, so an assignment cannot bring back
                // the lazy lookup.
                m_exeFolder = Path.GetFullPath(value);
            }
        }
    }
}
