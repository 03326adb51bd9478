namespace ARTemplateShare
{
    ///<summary>
    ///Report listing the summary of URL filtering for files.
    ///</summary>
    public class UFFileReportSummary : ListReport
    {
        public UFFileReportSummary()
            : base("UFFileSummary", "Summary", new[] { "IDS_UF_FILE_REPORT_BOOKMARK", "IDS_UF_FILE_REPORT_SUMMARY_BOOKMARK" }, new[] { "Description", "Count" })
        {
        }
    }
}
