namespace ARTemplateShare
{
    ///<summary>
    ///Report listing the malicious URLs found most often in files.
    ///</summary>
    public class UFFileReportTopMaliciousURL : ListReport
    {
        public UFFileReportTopMaliciousURL()
            : base("UFFileTopMaliciousURL", "Malicious URLs", new[] { "IDS_UF_FILE_REPORT_BOOKMARK", "IDS_UF_FILE_REPORT_TOP_URL_BOOKMARK" }, "UFFileReportURLTopN", "URL", "URL")
        {
        }
    }
}
