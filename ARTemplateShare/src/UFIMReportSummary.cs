namespace ARTemplateShare
{
    ///<summary>
    ///Report listing the summary of URL filtering for instant messages.
    ///</summary>
    public class UFIMReportSummary : ListReport
    {
        public UFIMReportSummary()
            : base("UFIMSummary", "Summary", new[] { "IDS_UF_IM_REPORT_BOOKMARK", "IDS_UF_IM_REPORT_SUMMARY_BOOKMARK" }, new[] { "Description", "Count" })
        {
        }
    }
}
