/*
 * Measures process memory and elapsed time around sections of code and writes the readings to the
 * debug log, but only while GlobalSetting.EnableProfiling is set. Profiling reads the working set,
 * virtual and private memory of the current process. SectionProfile takes a reading in Begin after
 * forcing a garbage collection and starts a background thread that samples peak values once a
 * second. End sets the stop flag and logs the end values, the differences, the elapsed time and
 * the peaks. SnapShotProfile logs a single reading. Call Begin before End on the same instance;
 * otherwise the begin fields are still 0 and each difference equals the end value.
 */
using System;
using System.Diagnostics;
using System.Xml.Serialization;

namespace AlmeZo.GardeVan 
{
    public class Profiling
    {
        /// <summary>
        /// The two commas before the end of each number format divide by 1,000 twice, so
        /// 2,500,000,000 bytes prints as "2,500MB". These are decimal megabytes, and the value is
        /// rounded.
        /// </summary>
        public const string MemUsageFmt = "WorkingSet({0:#,##0,,}MB). VirtualMem({1:#,##0,,}MB). PrivateMem({2:#,##0,,}MB)";
        /// <summary>
        /// Milliseconds are rounded and grouped, so 1234.6 prints as "TimeDiff=1,235ms".
        /// </summary>
        public const string TimeUsageFmt = "TimeDiff={0:#,#}ms";

        internal static long WorkingSet
        {
            get
            {
                try
                {
                    return Process.GetCurrentProcess().WorkingSet64;
                }
                catch (System.Exception)
                {
                    // Any failure to read process information returns 0 instead of throwing, so it
                    // is logged as 0MB. A 0 reading also never raises a peak.
                    return 0;
                }
            }
        }
        internal static long PrivateMemorySize
        {
            get
            {
                try
                {
                    return Process.GetCurrentProcess().PrivateMemorySize64;
                }
                catch (System.Exception)
                {
                    return 0;
                }
            }
        }
        internal static long VirtualMemorySize
        {
            get
            {
                try
                {
                    return Process.GetCurrentProcess().VirtualMemorySize64;
                }
                catch (System.Exception)
                {
                    return 0;
                }
            }
        }
    }

    public class SectionProfile
    {
        private string m_sectionName = string.Empty;

        private long m_memoryBeg = 0;
        private long m_virtualBeg = 0;
        private long m_privateBeg = 0;
        private DateTime m_timeBeg = new DateTime();

        private long m_memoryEnd = 0;
        private long m_virtualEnd = 0;
        private long m_privateEnd = 0;
        private DateTime m_timeEnd = new DateTime();

        private long m_memoryDiff = 0;
        private long m_virtualDiff = 0;
        private long m_privateDiff = 0;
        private TimeSpan m_timeDiff = new TimeSpan();


        private long m_memoryPeak = 0;
        private long m_virtualPeak = 0;
        private long m_privatePeak = 0;
        /// <summary>
        /// Volatile so that the sampler thread sees End's write of true and does not keep a stale
        /// false.
        /// </summary>
        private volatile bool m_bStop = false;

        private FormosaDebug dbg = FormosaDebug.Instance;

        public SectionProfile(string sectionName)
        {
            m_sectionName = sectionName;
        }

        public void Begin()
        {
            if (GlobalSetting.EnableProfiling)
            {
                // Reclaims garbage and runs pending finalizers before the reading, so leftovers
                // from earlier work weigh less in it.
                GC.Collect();
                GC.WaitForPendingFinalizers();

                // Each peak starts at its begin value, so the sampler only records growth above
                // that value.
                m_memoryPeak = m_memoryBeg = Profiling.WorkingSet;
                m_virtualPeak = m_virtualBeg = Profiling.VirtualMemorySize;
                m_privatePeak = m_privateBeg = Profiling.PrivateMemorySize;
                m_timeBeg = DateTime.Now;


                string strFormat = "Begin of " + m_sectionName + ". " + Profiling.MemUsageFmt;

                dbg.DbgSec(string.Format(strFormat, m_memoryBeg, m_virtualBeg, m_privateBeg));

                m_bStop = false;
                System.Threading.ThreadStart job = new System.Threading.ThreadStart(GetPeak);
                System.Threading.Thread thread = new System.Threading.Thread(job);
                // A background thread does not keep the process alive if End is never called.
                thread.IsBackground = true;
                thread.Start();
            }
        }
    
        public void End()
        {
            if (GlobalSetting.EnableProfiling)
            {
                GC.Collect();
                GC.WaitForPendingFinalizers();

                m_memoryEnd = Profiling.WorkingSet;
                m_virtualEnd = Profiling.VirtualMemorySize;
                m_privateEnd = Profiling.PrivateMemorySize;
                m_timeEnd = DateTime.Now;

                // The sampler sees the flag at its next loop check, up to about a second later.
                // End does not wait for it.
                m_bStop = true;

                string strFormat = "End of " + m_sectionName + ". " + Profiling.MemUsageFmt;
                dbg.DbgSec(string.Format(strFormat, m_memoryEnd, m_virtualEnd, m_privateEnd));


                // Differences are negative when memory shrank. For example, a begin of 300,000,000
                // and an end of 250,000,000 give -50,000,000, which prints as "-50MB".
                m_memoryDiff = m_memoryEnd - m_memoryBeg;
                m_virtualDiff = m_virtualEnd - m_virtualBeg;
                m_privateDiff = m_privateEnd - m_privateBeg;
                m_timeDiff = m_timeEnd.Subtract(m_timeBeg);

                strFormat = "Diff of " + m_sectionName + ". " + Profiling.MemUsageFmt;
                dbg.DbgSec(string.Format(strFormat, m_memoryDiff, m_virtualDiff, m_privateDiff) + 
                    string.Format(". " + Profiling.TimeUsageFmt, m_timeDiff.TotalMilliseconds));

                // The sampler reads only once a second and may have missed the end values, so they
                // are folded into the peaks here.
                FinalPeak();

                strFormat = "Peak of " + m_sectionName + ". " + Profiling.MemUsageFmt;
                dbg.DbgSec(string.Format(strFormat, m_memoryPeak, m_virtualPeak, m_privatePeak));
            }

        }
        
        private void FinalPeak()
        {
            m_memoryPeak = m_memoryEnd > m_memoryPeak ? m_memoryEnd : m_memoryPeak;
            m_virtualPeak = m_virtualEnd > m_virtualPeak ? m_virtualEnd : m_virtualPeak;
            m_privatePeak = m_privateEnd > m_privatePeak ? m_privateEnd : m_privatePeak;
        }

        private void GetPeak()
        {
            while (!m_bStop)
            {
                // Values that rise and fall between two one-second samples are not captured.
                m_memoryPeak = Profiling.WorkingSet > m_memoryPeak ? Profiling.WorkingSet : m_memoryPeak;
                m_virtualPeak = Profiling.VirtualMemorySize > m_virtualPeak ? Profiling.VirtualMemorySize : m_virtualPeak;
                m_privatePeak = Profiling.PrivateMemorySize > m_privatePeak ? Profiling.PrivateMemorySize : m_privatePeak;
                
                System.Threading.Thread.Sleep(1000);
            }
        }
    }


    public class SnapShotProfile
    {
        /// <summary>
        /// Logs the current memory once, with no section name and no timing.
        /// </summary>
        public static void Dump()
        {
            if (GlobalSetting.EnableProfiling)
            {
                GC.Collect();
                GC.WaitForPendingFinalizers();
                FormosaDebug dbg = FormosaDebug.Instance;
                dbg.DbgSec(string.Format(Profiling.MemUsageFmt, Profiling.WorkingSet, Profiling.VirtualMemorySize, Profiling.PrivateMemorySize));
            }
        }
    }
}
