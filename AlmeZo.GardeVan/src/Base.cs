using System.Diagnostics;
using System;
namespace AlmeZo.GardeVan
{
    /// <summary>
    /// this serves as a base class for extending the functionality of report generation through events.
    /// </summary>
    public abstract class BaseHandler
    {

        /// <summary>
        /// constructor of class
        /// </summary>
        public BaseHandler()
        {
        }

        /// <summary>
        /// subscribe the report by registering the event handler
        /// </summary>
        /// <param name="reporter"></param>
        public void Subscrible(GeneralReporter reporter)
        {
            // Each call adds another delegate, so subscribing the same handler twice to one
            // reporter makes it run twice per event.
            reporter.CustomizeEvent += new GeneralReporter.CustomizeEventHandler(Handler);
        }

        /// <summary>
        /// event handler that received event signal from broadcast of reporter
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="ce"></param>
        public void Handler(object sender, CustomizeEventArgs ce)
        {
            try
            {
                // The sender must be a GeneralReporter; any other sender makes this cast throw
                // InvalidCastException.
                GeneralReporter reporter = (GeneralReporter)sender;

                // Only CrystalReport and ActiveReport engines are dispatched; for any other engine
                // type the event is silently ignored.
                if (reporter.EngineType == ReportGeneratorType.CrystalReport)
                {
                    // The "End of" log line is skipped when the handler throws, so a missing end
                    // line marks the failing add-on.
                    dbg.DbgUsr("Entering " + this.ToString() + ".CRHandler");
                    CRHandler(reporter, ce);
                    dbg.DbgUsr("End of " + this.ToString() + ".CRHandler");
                }
                else if (reporter.EngineType == ReportGeneratorType.ActiveReport)
                {
                    dbg.DbgUsr("Entering " + this.ToString() + ".ARHandler");
                    ARHandler(reporter, ce);
                    dbg.DbgUsr("End of " + this.ToString() + ".ARHandler");
                }
            }
            catch (Exception)
            {
                // Rethrowing with a bare throw keeps the original stack trace and passes the
                // exception back to the raising reporter.
                throw;
            }



        }


        protected abstract void ARHandler(GeneralReporter reporter, CustomizeEventArgs ce);

        protected abstract void CRHandler(GeneralReporter reporter, CustomizeEventArgs ce);

        protected internal FormosaDebug dbg = FormosaDebug.Instance;



    }

    /// <summary>
    /// Implementations receive batch-level callbacks for the whole report set and item-level
    /// callbacks for each single report.
    /// </summary>
    public interface IProgressIndicator
    {
        void OnPreGenerate(object sender, ReportsConfig rptsCfg);
        void OnPostGenerate(object sender, ReportsConfig rptsCfg);
        void OnFail(object sender, ReportsConfig rptsCfg);
        void OnPreItemGenerate(object sender, ReportConfig rptCfg);
        void OnPostItemGenerate(object sender, ReportConfig rptCfg);
    }
}
