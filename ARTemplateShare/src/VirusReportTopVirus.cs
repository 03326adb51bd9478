namespace ARTemplateShare
{
    ///<summary>
    ///Report listing the viruses detected most often.
    ///</summary>
    public class VirusReportTopVirus : ListReport
    {
        public VirusReportTopVirus()
            : base("VirusTopVirus", "Top Viruses", new[] { "IDS_VIRUS_REPORT_BOOKMARK", "IDS_VIRUS_REPORT_TOP_VIRUS_BOOKMARK" }, "VSReportVirusTopN", "VirusName", "Virus Name")
        {
        }
    }
}
