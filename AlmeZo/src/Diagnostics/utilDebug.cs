/*
 * Sends managed debug text to a native logging function exported by utilDebug.dll. Each public Log
 * method tags the text with one of the fixed category numbers below and hands it to Write. Write
 * replaces a null text or location with an empty string and passes line number 0. LogException
 * first flattens an exception and its whole inner-exception chain into one string.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
using System.Text;
namespace AlmeZo.Diagnostics
{
    //
    // Description:
    //  Wrapper class of the native writer utility
    //
    public class utilDebug
    {
        #region Constants

        /// <summary>
        /// Category values sent as the first native argument; their meaning is set on the native
        /// side, and each Log method uses exactly one of them.
        /// </summary>
        private const int MSG			= 258;
        private const int FUNC_CALL_IN	= 272;
        private const int FUNC_CALL_OUT	= 273;
        private const int EXCEPTION		= 4097;
        private const int OP_FAIL		= 4099;

        #endregion

        #region External CPP style debug API

        //
        // Description:
        //  External native debug output function
        //
		[DllImport("utilDebug.dll", SetLastError = false,
            CharSet = CharSet.Unicode,
            CallingConvention = CallingConvention.StdCall)]
        [SuppressUnmanagedCodeSecurity]
        private static extern void DebugLogEx_DotNET(  
			Int32 iCategory,
			[MarshalAs(UnmanagedType.LPWStr)]String szFilename,
			Int32 iLine,
			[MarshalAs(UnmanagedType.LPWStr)]String sFormat,  
			[MarshalAs(UnmanagedType.LPWStr)]String sLog
		);
        #endregion
		
        #region Functions for debug output

        //
        // Description:
        //  Output normal debug info, mapping to LOG_MESSAGE
        //
        public static void LogMsg(string sLog, string sLoc)
        {
            Write(MSG, sLog, sLoc);
        }

        //
        // Description:
        //  Trace debug info about function call into
        //
        public static void LogFuncCallIn(string sLog, string sLoc)
        {
            Write(FUNC_CALL_IN, sLog, sLoc);
        }

        //
        // Description:
        //  Trace debug info about function call out
        //
        public static void LogFuncCallOut(string sLog, string sLoc)
        {
            Write(FUNC_CALL_OUT, sLog, sLoc);
        }

        //
        // Description:
        //  Warning debug info about operation failure
        //
        public static void LogOpFail(string sLog, string sLoc)
        {
            Write(OP_FAIL, sLog, sLoc);
        }

        //
        // Description:
        //  Error debug info about .Net exceptions
        //
        public static void LogException(Exception ex, string sLoc)
        {
            // Builds one string holding the outer exception's message and stack trace, then one
            // block per inner exception, outermost first; an exception wrapping one inner
            // exception yields two blocks.
            StringBuilder details = new StringBuilder();
            details.AppendFormat(
                "Exception caught and ignored: {0}, StackTrace:\n{1}",
                ex.Message,
                ex.StackTrace);
            // Reassigning the parameter ex walks down the chain without touching the caller's
            // reference, and the loop ends at the first exception with no inner one.
            while (ex.InnerException != null)
            {
                ex = ex.InnerException;
                details.AppendFormat(
                    "\nInner Exception: {0}, StackTrace:\n{1}",
                    ex.Message,
                    ex.StackTrace);
            }

            Write(EXCEPTION, details.ToString(), sLoc);
        }

        #endregion

        private static void Write(Int32 iCategory, String sLog, String sLoc)
        {
            // The log text goes as the argument of a fixed "%s" format rather than as the format
            // itself; null strings are swapped for empty ones before they are marshalled as
            // LPWStr.
            DebugLogEx_DotNET(          
                iCategory,
                (sLoc != null) ? sLoc : "",
                0,
                "%s", 
                (sLog != null) ? sLog : "");
        }
    }


} // namespace AlmeZo.Diagnostics
