namespace ARTemplateShare
{
    ///<summary>
    ///Report listing the senders with the most data leak prevention violations in instant messages.
    ///</summary>
    public class DLPIMReportTopSender : ListReport
    {
        public DLPIMReportTopSender()
            : base("DLPIMTopSender", "Violating Senders", new[] { "IDS_DLP_IM_REPORT_BOOKMARK", "IDS_DLP_IM_REPORT_TOP_SENDER_BOOKMARK" }, "DLPIMReportSenderTopN", "Sender", "Sender")
        {
        }
    }
}
