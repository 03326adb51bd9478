namespace ARTemplateShare
{
    ///<summary>
    ///Report listing the summary of data leak prevention for files.
    ///</summary>
    public class DLPFileReportSummary : ListReport
    {
        public DLPFileReportSummary()
            : base("DLPFileSummary", "Summary", new[] { "IDS_DLP_FILE_REPORT_BOOKMARK", "IDS_DLP_FILE_REPORT_SUMMARY_BOOKMARK" }, new[] { "Description", "Count" })
        {
        }
    }
}
