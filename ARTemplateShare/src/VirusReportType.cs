namespace ARTemplateShare
{
    ///<summary>
    ///Report listing the detections by virus type.
    ///</summary>
    public class VirusReportType : ListReport
    {
        public VirusReportType()
            : base("VirusType", "Virus Types", new[] { "IDS_VIRUS_REPORT_BOOKMARK", "IDS_VIRUS_REPORT_TYPE_BOOKMARK" }, new[] { "VirusType", "Count" })
        {
        }
    }
}
