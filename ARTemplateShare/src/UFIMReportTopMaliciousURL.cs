namespace ARTemplateShare
{
    ///<summary>
    ///Report listing the malicious URLs found most often in instant messages.
    ///</summary>
    public class UFIMReportTopMaliciousURL : ListReport
    {
        public UFIMReportTopMaliciousURL()
            : base("UFIMTopMaliciousURL", "Malicious URLs", new[] { "IDS_UF_IM_REPORT_BOOKMARK", "IDS_UF_IM_REPORT_TOP_URL_BOOKMARK" }, "UFIMReportURLTopN", "URL", "URL")
        {
        }
    }
}
