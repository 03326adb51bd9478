namespace ARTemplateShare
{
    ///<summary>
    ///Report listing the summary of content filtering for files.
    ///</summary>
    public class CFFileReportSummary : ListReport
    {
        public CFFileReportSummary()
            : base("CFFileSummary", "Summary", new[] { "IDS_CF_FILE_REPORT_BOOKMARK", "IDS_CF_FILE_REPORT_SUMMARY_BOOKMARK" }, new[] { "Description", "Count" })
        {
        }
    }
}
