using System;
using System.Reflection;
using System.Diagnostics;

namespace AlmeZo.GardeVan
{
    /// <summary>
    /// Summary description for AssemblyMoniker.
    /// </summary>
    internal class AssemblyMoniker
    {
        private static bool m_isStarted = false;

        /// <summary>
        /// Handlers are attached before existing assemblies are listed, so an assembly loaded
        /// during the loop is still logged through the load event.
        /// </summary>
        public static void Start ()
        {
            AppDomain.CurrentDomain.AssemblyLoad += new AssemblyLoadEventHandler(_AssemblyLoadEventHandler);
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(_AssemblyResolveEventHandler);

            Assembly[] assemblies = System.AppDomain.CurrentDomain.GetAssemblies();
            for (int i = 0; i < assemblies.Length; i++)
            {
                Assembly assembly = assemblies[i];
                // Assemblies without a file location, such as dynamic ones, have an empty Location
                // and are skipped because FileVersionInfo needs a path.
                if (assembly.Location.Trim() != String.Empty)
                {
                    string ver = FileVersionInfo.GetVersionInfo(assembly.Location).FileVersion;
						  FormosaDebug.Instance.DbgImp("Loaded Assembly=" + assembly.FullName + ", Path=" + assembly.Location + ", FileVer=" + ver);
						  EnvironmentCheck.CheckAssemblyVersion(assembly.FullName, ver);
                }
            }

            // Start does not guard against a second call; repeated calls attach the handlers again
            // and log every assembly twice.
            m_isStarted = true;
        }

        public static void Stop ()
        {
            AppDomain.CurrentDomain.AssemblyLoad -= new AssemblyLoadEventHandler(_AssemblyLoadEventHandler);
            AppDomain.CurrentDomain.AssemblyResolve -= new ResolveEventHandler(_AssemblyResolveEventHandler);
            m_isStarted = false;
        }

        public static bool IsStarted
        {
            get
            { return m_isStarted; }
        }

        /// <summary>
        /// Reads the file version from Location; as in Start, an assembly without a file location,
        /// such as one loaded from bytes, is skipped.
        /// </summary>
        private static void _AssemblyLoadEventHandler(object sender, AssemblyLoadEventArgs args)
        {
            if (args.LoadedAssembly.Location.Trim() == String.Empty)
                return;
            string ver = FileVersionInfo.GetVersionInfo(args.LoadedAssembly.Location).FileVersion;
				FormosaDebug.Instance.DbgImp("Loaded Assembly=" + args.LoadedAssembly.FullName + ", Path=" + args.LoadedAssembly.Location + ", FileVer=" + ver);
				EnvironmentCheck.CheckAssemblyVersion(args.LoadedAssembly.FullName, ver);
        }

        /// <summary>
        /// A failed request for this assembly's name, of any version, is answered with this
        /// assembly; any other name stays not found.
        /// </summary>
        private static Assembly _AssemblyResolveEventHandler(object sender, ResolveEventArgs args)
        {
            FormosaDebug.Instance.DbgImp("Resolving Assembly=" + args.Name);
            Assembly self = typeof(AssemblyMoniker).Assembly;
            return new AssemblyName(args.Name).Name == self.GetName().Name ? self : null;
        }
    }
}
