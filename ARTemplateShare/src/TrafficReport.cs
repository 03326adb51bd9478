namespace ARTemplateShare
{
    ///<summary>
    ///Report listing the messages and files scanned per day.
    ///</summary>
    public class TrafficReport : ListReport
    {
        public TrafficReport()
            : base("Traffic", "Traffic Report", new[] { "IDS_TRAFFIC_REPORT_BOOKMARK" }, new[] { "Date", "Messages", "Files" })
        {
        }
    }
}
