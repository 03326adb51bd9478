namespace ARTemplateShare
{
    ///<summary>
    ///Report listing the summary of data leak prevention for instant messages.
    ///</summary>
    public class DLPIMReportSummary : ListReport
    {
        public DLPIMReportSummary()
            : base("DLPIMSummary", "Summary", new[] { "IDS_DLP_IM_REPORT_BOOKMARK", "IDS_DLP_IM_REPORT_SUMMARY_BOOKMARK" }, new[] { "Description", "Count" })
        {
        }
    }
}
