/*
 * Measures total elapsed time across Start/Stop pairs using the Windows performance counter. The
 * static constructor reads the counter frequency once. Start records the counter value. Stop adds
 * the ticks since then to m_Counters and clears m_LastCounter, which also serves as the running
 * flag (zero means stopped). Interval converts the accumulated ticks to seconds.
 */
using System;
using System.Runtime.InteropServices;
namespace AlmeZo.Timers
{
    //
    // <summary>
    //  Hight Resolution timer implementation
    //  Assuming the system support high resolution timing facility
    //
    // <remarks>
    //  For thread safety, the 'Start()', 'Stop()' should not be called from different threads at the same time
    //
    internal class HighResolutionTimer : ITimer
    {
        #region Member variable

        /// <summary>
        /// Counter ticks per second, shared by every instance.
        /// </summary>
        static private long Frequency;
        private long m_Counters;
        private long m_LastCounter;

        #endregion

        [DllImport("kernel32.dll", SetLastError=false, CallingConvention=CallingConvention.Winapi, CharSet=CharSet.Unicode),
         System.Security.SuppressUnmanagedCodeSecurity()]
        static private extern bool QueryPerformanceCounter ( ref long perfCount );

        [DllImport("kernel32.dll", SetLastError=false, CallingConvention=CallingConvention.Winapi, CharSet=CharSet.Unicode),
         System.Security.SuppressUnmanagedCodeSecurity()]
        static private extern bool QueryPerformanceFrequency ( ref long perfFrequency);


        static HighResolutionTimer()
        {
            QueryPerformanceFrequency(ref Frequency);
        }

        public HighResolutionTimer()
        {
            m_Counters = 0;
            m_LastCounter = 0;
        }

        #region ITimer methods
        public void Start()
        {
            // Start while already running is ignored, so the earlier start point is kept.
            if(0 == m_LastCounter)
                QueryPerformanceCounter(ref m_LastCounter);
        }

        public void Stop()
        {
            if (0 != m_LastCounter)
            {           // If timer is started
                Int64 CurCounter = 0;
                QueryPerformanceCounter(ref CurCounter);
                // Segments add up: 3000 ticks and then 2000 ticks at a frequency of 10,000,000
                // give an Interval of 0.0005 s.
                m_Counters += CurCounter - m_LastCounter;
                m_LastCounter = 0;
            }
        }

        public double Interval
        {
            get
            {
                // Only finished segments count; time in a running segment is not included until
                // Stop.
                return (double)m_Counters / (double)Frequency;
            }
            set
            {
                // Overwrites the accumulated total, truncating toward zero: 0.5 at 10,000,000
                // gives 5,000,000 ticks. A running segment is left as it is.
                m_Counters = (long)(value * Frequency);
            }
        }
        #endregion ITimer methods
    }
} // end of namespace AlmeZo.Timers
