namespace ARTemplateShare
{
    ///<summary>
    ///Report listing the summary of file blocking.
    ///</summary>
    public class FBReportSummary : ListReport
    {
        public FBReportSummary()
            : base("FBSummary", "Summary", new[] { "IDS_FB_REPORT_BOOKMARK", "IDS_FB_REPORT_SUMMARY_BOOKMARK" }, new[] { "Description", "Count" })
        {
        }
    }
}
