/*
 * Sends log text, tagged with a category code and a location string, to a native logging function
 * in utilDebug.dll. Every public method picks one category and goes through Write, which makes the
 * native call. LogException first flattens the exception and its whole inner-exception chain into
 * one message.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
namespace AlmeZo.Diagnostics
{
    public class utilDebug
    {
        /// <summary>
        /// Category codes, one for each public Log method.
        /// </summary>
        private const int MSG = 0x00000102;
        private const int FUNC_CALL_IN = 0x00000110;
        private const int FUNC_CALL_OUT = 0x00000111;
        private const int EXCEPTION = 0x00001001;
        private const int OP_FAIL = 0x00001003;

        [DllImport("utilDebug.dll", CharSet = CharSet.Unicode)]
        [System.Security.SuppressUnmanagedCodeSecurity]
        private static extern void DebugLogEx_DotNET(int iCategory, string szFilename, int iLine, string sFormat, String sLog);

        public static void LogMsg(string sLog, string sLoc)
        {
            Write(MSG, sLog, sLoc);
        }

        public static void LogFuncCallIn(string sLog, string sLoc)
        {
            Write(FUNC_CALL_IN, sLog, sLoc);
        }

        public static void LogFuncCallOut(string sLog, string sLoc)
        {
            Write(FUNC_CALL_OUT, sLog, sLoc);
        }

        public static void LogOpFail(string sLog, string sLoc)
        {
            Write(OP_FAIL, sLog, sLoc);
        }

        public static void LogException(Exception ex, string sLoc)
        {
            StringBuilder strLog = new StringBuilder();
            strLog.AppendFormat("Exception caught and ignored: {0}, StackTrace:\n{1}", ex.Message, ex.StackTrace);
            // Follows the chain outermost first, so an exception wrapping one inner error yields
            // two message-and-trace blocks.
            while (ex.InnerException != null)
            {
                ex = ex.InnerException;
                strLog.AppendFormat("\nInner Exception: {0}, StackTrace:\n{1}", ex.Message, ex.StackTrace);
            }

            Write(EXCEPTION, strLog.ToString(), sLoc);
        }

        private static void Write(int iCategory, string sLog, string sLoc)
        {
            // Null text becomes an empty string, so the marshaller never passes a null pointer.
            // The log goes as the argument of a fixed "%s" format rather than as the format
            // itself. The line number is always 0.
            DebugLogEx_DotNET(iCategory, sLoc != null ? sLoc : "", 0, "%s", sLog != null ? sLog : "");
        }
    }
}
