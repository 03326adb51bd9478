/*
 * Appends one line per call to a text file whose path is given after construction, stamping each
 * line with the UTC time, the process id and the current thread id. Calls are serialized by
 * locking the instance, and any exception raised while opening or writing the file is discarded,
 * so the caller's message is simply lost.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;

class DebugConsole
{
    private Process _idCurProcess;
    private string _filePath;

    public DebugConsole()
    {
        _idCurProcess = System.Diagnostics.Process.GetCurrentProcess();
    }

    public void SetFilePath(string strFilePath)
    {
        _filePath = strFilePath;
    }

    public void WriteLogToConsole(string message)
    {
        lock (this)
        {
            try
            {
                // AppendText creates the file if it is missing, and the writer is disposed on
                // every call, so no file handle is held between messages.
                using (StreamWriter sw = File.AppendText(_filePath))
                {
                    // Line shape: "u" time in UTC, then process and thread ids right-aligned in 5
                    // columns, then the message, e.g. "...Z[ 1234][   56]text".
                    sw.WriteLine(DateTime.UtcNow.ToString("u", DateTimeFormatInfo.InvariantInfo) +
                        "[" + String.Format("{0,5}", _idCurProcess.Id) +
					    "][" + String.Format("{0,5}", AppDomain.GetCurrentThreadId()) + "]" + message );
                }
            }
            catch (System.IO.IOException)
            {
            }
            catch (Exception)
            {
            }
        }
    }
}
