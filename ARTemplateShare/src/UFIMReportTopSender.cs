namespace ARTemplateShare
{
    ///<summary>
    ///Report listing the senders of the most instant messages with malicious URLs.
    ///</summary>
    public class UFIMReportTopSender : ListReport
    {
        public UFIMReportTopSender()
            : base("UFIMTopSender", "Senders of Malicious URLs", new[] { "IDS_UF_IM_REPORT_BOOKMARK", "IDS_UF_IM_REPORT_TOP_SENDER_BOOKMARK" }, "UFIMReportSenderTopN", "Sender", "Sender")
        {
        }
    }
}
