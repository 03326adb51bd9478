namespace ARTemplateShare
{
    ///<summary>
    ///Report listing the senders with the most content filter violations in files.
    ///</summary>
    public class CFFileReportTopSender : ListReport
    {
        public CFFileReportTopSender()
            : base("CFFileTopSender", "Violating Senders", new[] { "IDS_CF_FILE_REPORT_BOOKMARK", "IDS_CF_FILE_REPORT_TOP_SENDER_BOOKMARK" }, "CFFileReportSenderTopN", "Sender", "Sender")
        {
        }
    }
}
