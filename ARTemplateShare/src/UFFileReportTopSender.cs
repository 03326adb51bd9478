namespace ARTemplateShare
{
    ///<summary>
    ///Report listing the senders of the most files with malicious URLs.
    ///</summary>
    public class UFFileReportTopSender : ListReport
    {
        public UFFileReportTopSender()
            : base("UFFileTopSender", "Senders of Malicious URLs", new[] { "IDS_UF_FILE_REPORT_BOOKMARK", "IDS_UF_FILE_REPORT_TOP_SENDER_BOOKMARK" }, "UFFileReportSenderTopN", "Sender", "Sender")
        {
        }
    }
}
