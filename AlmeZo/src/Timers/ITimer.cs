/*
 * Timer reached through request and response actions, started and stopped by callers; Interval is
 * read-only.
 */
using System.Runtime.InteropServices;


namespace AlmeZo.Timers {
	[ComVisible(true)]
	[GuidAttribute("81463F11-A9BA-437e-89ED-2797EBE71793")]
	public interface ITimer {
		void Start();
		void Stop();

		double Interval { get; }
	}
}
