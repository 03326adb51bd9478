namespace ARTemplateShare
{
    ///<summary>
    ///Report listing the summary of virus scanning.
    ///</summary>
    public class VirusReportSummary : ListReport
    {
        public VirusReportSummary()
            : base("VirusSummary", "Summary", new[] { "IDS_VIRUS_REPORT_BOOKMARK", "IDS_VIRUS_REPORT_SUMMARY_BOOKMARK" }, new[] { "Description", "Count" })
        {
        }
    }
}
