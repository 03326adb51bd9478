/*
 * Defines bit-flag log categories, named masks built from them, and a singleton TraceListener that
 * filters messages by mask and appends them to a file through DebugConsole. Init must run before
 * any write or path change, because it registers the listener and creates the DebugConsole that
 * every write path uses. Typed helpers such as DbgSql call Write(LOGTYPE, string), which drops a
 * message whose bit is not in the current LogLevel, prefixes a marker for its type and passes the
 * text to the file writer. Plain Write and WriteLine calls from the Trace or Debug system reach
 * the file with no filtering or marker.
 */
using System;

namespace System.Diagnostics
{
    /// <summary>
    /// Each value is a single distinct bit so categories can be OR-ed into a LOGLEVEL mask and
    /// tested with a bitwise AND.
    /// </summary>
    public enum LOGTYPE : int
    {
        HEADER = 1<<3, // Do not use this
        FUNC_CALL_IN = 1<<4, // *CAUTION* '-in' and '-out' should appair in pairs
        FUNC_CALL_OUT = 1<<5, // '-out' should be call AFTER '-in' on the same method
        MSG=1 << 6, // Normal processing message
        SQL_STMT=1 << 7, // SQL query strings
        XML_IN=1<<8, // XML funcion input
        XML_OUT=1<<9, // XML funcion output
        CALL_URL=1<<10, // Outgoing HTTP URL
        HTTP_OUT=1<<11, // Incoming HTTP data
        IMP=1<<12, // Import information
        SEC=1<<13, // Security related information
        XML_SCHEMA=1<<14, // XML schema such as DSD result
        USER_VIEW=1<<15, // Information for end-user
        EXCEPTION=1<<16,    // Exceptions
        SYSTEM_ERROR=1<<17, // System errors such as file-not-found
        OP_FAIL=1<<18, // Operation failures
        /// <summary>
        /// TRACE_PER is in none of the LOGLEVEL masks, so Write(LOGTYPE, ...) drops it at every
        /// level.
        /// </summary>
        TRACE_PER=1 << 19,  // Trace for performace issue
        UNKNOWN = 1 << 24
    }

    public enum LOGLEVEL : int
    {
        LL_FOR_NONE = 0,
        LL_FOR_ALL = (int)(LOGTYPE.HEADER | LOGTYPE.FUNC_CALL_IN | LOGTYPE.FUNC_CALL_OUT | LOGTYPE.MSG | LOGTYPE.SQL_STMT | LOGTYPE.XML_IN| LOGTYPE.XML_OUT | LOGTYPE.CALL_URL |  LOGTYPE.HTTP_OUT | LOGTYPE.IMP | LOGTYPE.SEC | LOGTYPE.XML_SCHEMA | LOGTYPE.USER_VIEW | LOGTYPE.EXCEPTION | LOGTYPE.SYSTEM_ERROR | LOGTYPE.OP_FAIL | LOGTYPE.UNKNOWN),
        /// <summary>
        /// LL_FOR_HIGH is LL_FOR_ALL without MSG and XML_SCHEMA.
        /// </summary>
        LL_FOR_HIGH = (int)(LOGTYPE.HEADER | LOGTYPE.FUNC_CALL_IN | LOGTYPE.FUNC_CALL_OUT | LOGTYPE.SQL_STMT | LOGTYPE.XML_IN | LOGTYPE.XML_OUT | LOGTYPE.CALL_URL | LOGTYPE.HTTP_OUT | LOGTYPE.IMP | LOGTYPE.SEC | LOGTYPE.USER_VIEW | LOGTYPE.EXCEPTION | LOGTYPE.SYSTEM_ERROR | LOGTYPE.OP_FAIL | LOGTYPE.UNKNOWN),
        /// <summary>
        /// Keeps only IMP, USER_VIEW, EXCEPTION, OP_FAIL and UNKNOWN, so DbgEpn and DbgFal still
        /// log while DbgSql and DbgMsg do not.
        /// </summary>
        LL_FOR_RELEASE = (int)(LOGTYPE.IMP | LOGTYPE.USER_VIEW | LOGTYPE.EXCEPTION | LOGTYPE.OP_FAIL | LOGTYPE.UNKNOWN)
    }

    public sealed class FormosaDebug : System.Diagnostics.TraceListener
    {
        /// <summary>
        /// Defaults to LL_FOR_ALL, so every typed message except TRACE_PER is written until
        /// LogLevel is changed.
        /// </summary>
        private LOGLEVEL _LogLevel = LOGLEVEL.LL_FOR_ALL;
        public static readonly FormosaDebug Instance = new FormosaDebug();
        private string _FilePath;
        private DebugConsole _DebugConsole;

        /// <summary>
        /// The listener collection does not skip duplicates, so calling Init twice registers the
        /// instance twice and each Trace or Debug message is then written twice.
        /// </summary>
        public void Init(string strFilePath, bool UseDebugOutput, bool UseCrForWriteLine)
        {
            if (UseDebugOutput)
                System.Diagnostics.Debug.Listeners.Add(this);
            else
                System.Diagnostics.Trace.Listeners.Add(this);

            _FilePath = strFilePath;

            _DebugConsole = new DebugConsole();
            _DebugConsole.SetFilePath(strFilePath);
        
            UseCrWl = UseCrForWriteLine;
        }

        #region Public Functions
        /// <summary>
        /// Later messages go to the new path; since DebugConsole opens the file per write, nothing
        /// has to be closed first.
        /// </summary>
        public void SetFilePath(string strFilePath)
        {
            _FilePath = strFilePath;
            _DebugConsole.SetFilePath(strFilePath);
        }

        /// <summary>
        /// Overrides TraceListener.Write, so text from the registered Trace or Debug listeners
        /// reaches the file without any LOGTYPE check or marker.
        /// </summary>
        public override void Write(string message)
        {
            _DebugConsole.WriteLogToConsole(message);
        }

        #region New_Logger

        /// <summary>
        /// DbgXml and DbgDsd both use XML_SCHEMA, so both are dropped under LL_FOR_HIGH and
        /// LL_FOR_RELEASE.
        /// </summary>
        public void DbgEpn(string message)
        {
            Write(LOGTYPE.EXCEPTION, message);
        }
        public void DbgSql(string message)
        {
            Write(LOGTYPE.SQL_STMT, message);
        }
        public void DbgXml(string message)
        {
            Write(LOGTYPE.XML_SCHEMA, message);
        }
        public void DbgDsd(string message)
        {
            Write(LOGTYPE.XML_SCHEMA, message);
        }
        public void DbgUsr(string message)
        {
            Write(LOGTYPE.USER_VIEW, message);
        }
        public void DbgFal(string message)
        {
            Write(LOGTYPE.OP_FAIL, message);
        }
        public void DbgMsg(string message)
        {
            Write(LOGTYPE.MSG, message);
        }
        public void DbgFunIn(string message)
        {
            Write(LOGTYPE.FUNC_CALL_IN, message);
        }
        public void DbgFunOut(string message)
        {
            Write(LOGTYPE.FUNC_CALL_OUT, message);
        }
        public void DbgImp(string message)
        {
            Write(LOGTYPE.IMP, message);
        }
        public void DbgSec(string message)
        {
            Write(LOGTYPE.SEC, message);
        }

        #endregion

        /// <summary>
        /// Routes every typed helper through one mask check and one marker table before the text
        /// reaches the file writer.
        /// </summary>
        public void Write(LOGTYPE logType, string message)
        {
            long logLevel = (int)_LogLevel;
            long logTypeVal = (int)logType;

            // Non-zero only when the type's bit is in the mask; e.g. under LL_FOR_RELEASE,
            // SQL_STMT (1<<7 = 128) AND the mask gives 0, so the message is dropped.
            if (0 == (logTypeVal & logLevel))
                return;

            String lt;

            // Markers are two or three characters wide, and HEADER, SYSTEM_ERROR and UNKNOWN fall
            // to the default with no marker, so their text follows the thread id bracket directly.
            switch (logType)
            {
                case LOGTYPE.FUNC_CALL_IN:
                    lt = "==>";
                    break;
                case LOGTYPE.FUNC_CALL_OUT:
                    lt = "<==";
                    break;
                case LOGTYPE.IMP:
                    lt = "  ";
                    break;
                case LOGTYPE.MSG:
                    lt = "  ";
                    break;
                case LOGTYPE.SEC:
                    lt = "(D)";
                    break;
                case LOGTYPE.SQL_STMT:
                    lt = "~~~";
                    break;
                case LOGTYPE.XML_IN:
                    lt = "*>>";
                    break;
                case LOGTYPE.XML_OUT:
                    lt = "<<*";
                    break;
                case LOGTYPE.CALL_URL:
                    lt = "<-@";
                    break;
                case LOGTYPE.HTTP_OUT:
                    lt = "<<@";
                    break;
                case LOGTYPE.OP_FAIL:
                    lt = "!!!";
                    break;
                case LOGTYPE.TRACE_PER:
                    lt = "---";
                    break;
                case LOGTYPE.USER_VIEW:
                    lt = "   ";
                    break;
                case LOGTYPE.XML_SCHEMA:
                    lt = "(X)";
                    break;
                case LOGTYPE.EXCEPTION:
                    lt = "***";
                    break;
                default:
                    lt = "";
                    break;
            }
            // Resolves to the single-string Write, so DebugConsole adds the time and ids in front
            // of the marker.
            Write(lt + message);
        }

        //
        //  Write to the Log File for Multi Lined Logging
        //
        public void DbgMultiLine(LOGTYPE lt, String message)
        {
            // Each piece is filtered and prefixed on its own, so a three-line message becomes
            // three file lines with the same marker; a null message throws here before anything is
            // written.
            string[] multiLog = message.Split('\n');

            foreach (string log in multiLog)
            {
                Write(lt, log);
            }
        }

        public void Write(string format, params object[] arg)
        {
            _DebugConsole.WriteLogToConsole(format);
        }

        /// <summary>
        /// DebugConsole already ends every call with a line break, so WriteLine and Write produce
        /// the same output.
        /// </summary>
        public override void WriteLine(string message)
        {
            _DebugConsole.WriteLogToConsole(message);
        }
        #endregion

        #region Public properties
        public LOGLEVEL LogLevel
        {
            set
            {
                // Only the four named masks are accepted; any other value, such as a custom OR of
                // LOGTYPE bits, throws ApplicationException and leaves the level unchanged.
                switch (value)
                {
                    case LOGLEVEL.LL_FOR_ALL:
                    case LOGLEVEL.LL_FOR_RELEASE:
                    case LOGLEVEL.LL_FOR_HIGH:
                    case LOGLEVEL.LL_FOR_NONE:
                        _LogLevel = value;
                        break;
                    default:
                        throw new ApplicationException("Wrong Log Level");
                }
            }
            get
            {
                return _LogLevel;
            }
        }

        private bool UseCrWl = true;

        public string FilePath
        {
            get
            {
                return _FilePath;
            }
            // Has the same effect as SetFilePath and likewise needs the DebugConsole that Init
            // creates.
            set
            {
                _FilePath = value;
                _DebugConsole.SetFilePath(_FilePath);
            }
        }
        #endregion
    }
}
