/*
 * Writes an exception and then each inner exception in turn, outermost first, to the shared
 * FormosaDebug instance at the EXCEPTION log type, giving message, type, source, target method and
 * stack trace.
 */
using System;
using System.Diagnostics;

namespace AlmeZo.GardeVan
{
    public class ExceptionDump
    {
        public static void Dump(Exception ex)
        {

            Exception exAct = ex;

            FormosaDebug Dbg = FormosaDebug.Instance;

            while (exAct != null)
            {
                Dbg.DbgEpn("Error message: " + exAct.Message);
                Dbg.DbgEpn("Exception Type: " + exAct.GetType().FullName);
                Dbg.DbgEpn("Source: " + exAct.Source);
                Dbg.DbgEpn("Target: " + exAct.TargetSite);
                Dbg.DbgEpn("Stack: ");
                // StackTrace is null for an exception that was never thrown, and then only the
                // "Stack: " header is written.
                if (exAct.StackTrace != null)
                {
                    foreach (string stackStr in exAct.StackTrace.Split('\n'))
                    {
                        Dbg.DbgEpn(stackStr);
                    }
                }

                exAct = exAct.InnerException;
            }
        }

    }
}
