/*
 * Checks the file version of each loaded assembly against a fixed minimum for four report-engine
 * assemblies, and writes failure messages when a version falls short. CheckAssemblyVersion takes
 * the simple name from the full name and looks up the required version. Any name other than the
 * four gets an empty required version, which StringUtils.IsOutDated never reports as out of date.
 * For the engine assembly with major version 9 or 10, it also checks that two native files exist
 * in a fixed folder. All messages go through the static dbg instance, or through Trace where the
 * dump methods find it null.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;

namespace AlmeZo.GardeVan
{
    /// <summary>
    /// Summary description for EnvironmentCheck.
    /// </summary>
    public class EnvironmentCheck
    {
        /// <summary>
        /// Exact, case-sensitive simple names matched by the switch statements below.
        /// </summary>
        const string CrystalDecisions_CrystalReports_Engine = "CrystalDecisions.CrystalReports.Engine";
        const string CrystalDecisions_Shared                = "CrystalDecisions.Shared";
        const string CrystalKeyCodeLib                      = "CrystalKeyCodeLib";
        const string Crdb_adoplus                           = "crdb_adoplus";
        /// <summary>
        /// Minimum file versions, paired by name with the constants above and compared part by part
        /// as integers.
        /// </summary>
        const string CrystalDecisions_CrystalReports_Engine_FileVersion = "9.3.9500.10";
        const string CrystalDecisions_Shared_FileVersion                = "9.3.9500.10";
        const string CrystalKeyCodeLib_FileVersion                      = "9.2.3300.0";
        const string Crdb_adoplus_FileVersion                           = "9.2.0.29";
        /// <summary>
        /// Engine major versions for which CheckPrivateDll checks the native files.
        /// </summary>
        const int    CR9 = 9;
        const int    CR10 = 10;

        /// <summary>
        /// To confrim if the version of assembly is out of dated or not
        /// </summary>
        /// <returns>True if not out of dated, otherwise return false.</returns>
        public static bool CheckAssemblyVersion(string fullName, string fileVersion)
        {
            // A full name such as "CrystalDecisions.Shared, Version=9.2.3300.0, Culture=neutral"
            // splits on commas, so the first token is "CrystalDecisions.Shared".
            string strDelimiter = ",";
            char[] delimiter = strDelimiter.ToCharArray();

            // AssemblyName
            string assemblyName = StringUtils.GetFirstToken(fullName, delimiter);
				bool isOutDated = false;

            // Required file version
            string requiredVersion = GetRequiredVersion(assemblyName);

            // compare fileVersion with assemblyName
            isOutDated = StringUtils.IsOutDated(fileVersion, requiredVersion);
				// For example, an engine at "9.2.3300.0" against "9.3.9500.10" is out of date: 9
				// equals 9, then 2 is below 3.
				if (isOutDated)
					DumpOutDatedMsg(assemblyName, fileVersion, requiredVersion);

            // Check some particular assembly. 
            CheckPrivateDll(assemblyName, fileVersion);

            // True when the version meets the minimum or when no minimum is set for the name.
            return !isOutDated;
        }

        /// <summary>
        /// Returns true for exactly the four names that have a minimum in GetRequiredVersion.
        /// </summary>
        private static bool IsRequiredAssembly(string assemblyName)
        {
            bool rtn = false;

            switch(assemblyName)
            {
                case CrystalDecisions_CrystalReports_Engine:
                    rtn = true;
                    break;
                case CrystalDecisions_Shared:
                    rtn = true;
                    break;
                case CrystalKeyCodeLib:
                    rtn = true;
                    break;
                case Crdb_adoplus:
                    rtn = true;
                    break;
            }

            return rtn;
        }

        /// <summary>
        /// Returns an empty string for any other name, so the comparison treats that assembly as up
        /// to date.
        /// </summary>
        private static string GetRequiredVersion(string assemblyName)
        {
            string rtn = string.Empty;

            switch(assemblyName)
            {
                case CrystalDecisions_CrystalReports_Engine:
                    rtn = CrystalDecisions_CrystalReports_Engine_FileVersion;
                    break;
                case CrystalDecisions_Shared:
                    rtn = CrystalDecisions_Shared_FileVersion;
                    break;
                case CrystalKeyCodeLib:
                    rtn = CrystalKeyCodeLib_FileVersion;
                    break;
                case Crdb_adoplus:
                    rtn = Crdb_adoplus_FileVersion;
                    break;
            }

            return rtn;
        }

        private static void CheckPrivateDll(string assemblyName, string fileVersion)
        {
            string strDelimiter = ".";

            // Only the report engine's version is read; other assemblies may have none.
            if (CrystalDecisions_CrystalReports_Engine != assemblyName)
                return;

            // First token of fileVersion
            int firstToken = Convert.ToInt32(StringUtils.GetFirstToken(fileVersion, strDelimiter.ToCharArray()));

            // The name was already matched by the early return, so only the major version decides
            // here.
            if ((CrystalDecisions_CrystalReports_Engine == assemblyName) && 
                ((CR9 == firstToken) || (CR10 == firstToken)))
            {
                // checking private dll is existed or not
                if (!File.Exists(@"C:\Program Files\Common Files\Crystal Decisions\2.0\bin\" + Crdb_adoplus + ".dll"))
                {
							// The two file checks are independent, so both missing files are
							// reported, each with its own pair of messages.
							dbg.DbgFal(string.Format("The file 'crdb_adoplus.dll' is missing."));
                    dbg.DbgFal("The environment does not meet the minimum requirement of GardeVan.");
                }

                if (!File.Exists(@"C:\Program Files\Common Files\Crystal Decisions\2.0\bin\crpe32.dll"))
                {
							dbg.DbgFal(string.Format("The file 'crpe32.dll' is missing."));
                    dbg.DbgFal("The environment does not meet the minimum requirement of GardeVan.");
                }
            }
        }

        /// <summary>
        /// Writes three lines naming the assembly and both versions, to dbg when it is set and
        /// otherwise to Trace.
        /// </summary>
        private static void DumpOutDatedMsg (string assemblyName, string fileVersion, string requiredVersion)
        {
            if (dbg != null)
            {
                dbg.DbgFal(string.Format("The assembly '{0}' does not meet the minimum requirement of GardeVan.", assemblyName));
                dbg.DbgFal(string.Format("The assembly file version: {0}, required file version: {1}", fileVersion, requiredVersion));
                dbg.DbgFal("The environment does not meet the minimum requirement of GardeVan.");
            }
            else
            {
                Trace.WriteLine(string.Format("The assembly '{0}' does not meet the mininum requirement of GardeVan.", assemblyName));
                Trace.WriteLine(string.Format("The assembly file version: {0}, required file version: {1}", fileVersion, requiredVersion));
                Trace.WriteLine("The environment does not meet the minimum requirement of GardeVan.");
            }
        }

        /// <summary>
        /// Same fallback as DumpOutDatedMsg: dbg when set, otherwise Trace.
        /// </summary>
        private static void DumpMissingMsg (string assemblyName)
        {
            if (dbg != null)
            {
                dbg.DbgFal(string.Format("The assembly '{0}' is missing.", assemblyName));
						  dbg.DbgFal("The environment does not meet the minimum requirement of GardeVan.");
            }
            else
            {
                Trace.WriteLine(string.Format("The assembly '{0}' is missing.", assemblyName));
                Trace.WriteLine("The environment does not meet the minimum requirement of GardeVan.");
            }
        }

        /// <summary>
        /// Read once from FormosaDebug.Instance when the type is initialized and shared by all
        /// static methods.
        /// </summary>
        private static FormosaDebug dbg = FormosaDebug.Instance;
    }
}
