namespace ARTemplateShare
{
    ///<summary>
    ///Report listing the summary of content filtering for instant messages.
    ///</summary>
    public class CFIMReportSummary : ListReport
    {
        public CFIMReportSummary()
            : base("CFIMSummary", "Summary", new[] { "IDS_CF_IM_REPORT_BOOKMARK", "IDS_CF_IM_REPORT_SUMMARY_BOOKMARK" }, new[] { "Description", "Count" })
        {
        }
    }
}
