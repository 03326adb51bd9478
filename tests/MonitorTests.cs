/*
 * Checks that a running report task can be cancelled through its task file, and that the heartbeat
 * rewrites report data while the task runs. Both tests first fill the example sales data with
 * 300,000 generated rows so that generation lasts long enough to observe. They then start the
 * generator as a separate process and poll its output file, allowing for moments when the file is
 * half written. Cancellation is requested by rewriting the first State element of the task file,
 * and the test then checks the exit code and the log entry.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using Xunit;

namespace GardeVan.Tests
{
    /// <summary>Cancel and heartbeat while a long task runs.</summary>
    public class MonitorTests
    {
        /// <summary>The example task over a data file long enough to be caught running.</summary>
        private static string LongTask()
        {
            string dir = Run.Examples();
            string data = Path.Combine(dir, "SalesData.xml");
            string text = File.ReadAllText(data);
            // This keeps everything before the first Sales row, such as the header and any schema,
            // and drops the original rows. If the marker is missing, IndexOf returns -1 and
            // Substring throws.
            StringBuilder rows = new StringBuilder(text.Substring(0, text.IndexOf("  <Sales>")));
            for (int i = 0; i < 300000; i++)
                rows.Append("  <Sales><Product>P").Append(i).Append("</Product><Amount>").Append(i).Append("</Amount></Sales>\n");
            // The closing root tag has to be appended again because the cut also removed it, along
            // with the original rows.
            File.WriteAllText(data, rows.Append("</GardeVan>\n").ToString());
            ReportTests.SetConfig(dir, "DebugLogLevel", "0");
            return dir;
        }

        /// <summary>The reports of the output file as it is now, or null while it is being written.</summary>
        private static XElement[] Output(string dir)
        {
            // Load fails while the generator is rewriting the file. Returning null lets callers
            // simply poll again instead of failing.
            try
            {
                return XDocument.Load(Path.Combine(dir, "result.xml")).Descendants("Report").ToArray();
            }
            catch (Exception)
            {
                return null;
            }
        }

        private static Process Start(string dir)
        {
            return Run.Start(dir, "/input:task.xml", "/outxml:result.xml", "/config:GardeVanCfg.xml");
        }

        [Fact]
        public void CancelInTheTaskFileAbortsTheRunningReport()
        {
            string dir = LongTask();
            ReportTests.SetConfig(dir, "GardeVanCancelable", "true");
            using (Process p = Start(dir))
            {
                XElement[] reports = null;
                // Polls every 100 ms for at most 300 tries, about 30 seconds, until R1 shows
                // INPROGRESS. If the limit is reached, the test goes on and cancels anyway.
                for (int i = 0; i < 300 && (reports == null || (string)reports[0].Element("State") != "INPROGRESS"); i++, Thread.Sleep(100))
                    reports = Output(dir);
                // Written in place, as a scheduler rewrites the task file.
                string task = Path.Combine(dir, "task.xml");
                XDocument doc = XDocument.Load(task);
                // Only the first State element, which belongs to R1, is set to CANCELED.
                doc.Descendants("State").First().Value = "CANCELED";
                File.WriteAllText(task, doc.ToString());
                p.WaitForExit();
                // A cancelled run must exit with 2. Other tests expect 0 for a full success and 1
                // when a report fails.
                Assert.Equal(2, p.ExitCode);
            }
            Assert.Equal("CANCELED", (string)ReportTests.Report(dir, "result.xml", "R1").Element("State"));
            Assert.Contains("ErrorCode: TaskAborted", Run.Log(dir));
        }

        [Fact]
        public void HeartBeatRefreshesFinishedDateWhileReportsRun()
        {
            string dir = LongTask();
            ReportTests.SetConfig(dir, "EnableHeartBeatInterval", "true");
            ReportTests.SetConfig(dir, "HeartBeatInterval", "1");
            bool refreshed = false;
            using (Process p = Start(dir))
            {
                // Polls until the process exits. The flag latches true once any snapshot shows R2
                // still NOT_INITIALIZED with a FinishedDate other than the fixed value it is
                // compared to, which only the heartbeat can write.
                while (!p.HasExited)
                {
                    XElement[] reports = Output(dir);
                    // R2 has not started, so only the heartbeat writes its FinishedDate.
                    if (reports != null && (string)reports[1].Element("State") == "NOT_INITIALIZED"
                        && (string)reports[1].Element("FinishedDate") != "2026-12-01T08:00:00")
                        refreshed = true;
                    Thread.Sleep(100);
                }
                Assert.Equal(0, p.ExitCode);
            }
            Assert.True(refreshed);
        }
    }
}
