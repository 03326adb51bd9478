namespace ARTemplateShare
{
    ///<summary>
    ///Report listing the senders with the most content filter violations in instant messages.
    ///</summary>
    public class CFIMReportTopSender : ListReport
    {
        public CFIMReportTopSender()
            : base("CFIMTopSender", "Violating Senders", new[] { "IDS_CF_IM_REPORT_BOOKMARK", "IDS_CF_IM_REPORT_TOP_SENDER_BOOKMARK" }, "CFIMReportSenderTopN", "Sender", "Sender")
        {
        }
    }
}
