namespace ARTemplateShare
{
    ///<summary>
    ///Report listing the actions taken on infected files.
    ///</summary>
    public class VirusReportAction : ListReport
    {
        public VirusReportAction()
            : base("VirusAction", "Actions Taken", new[] { "IDS_VIRUS_REPORT_BOOKMARK", "IDS_VIRUS_REPORT_ACTION_BOOKMARK" }, new[] { "Action", "Count" })
        {
        }
    }
}
