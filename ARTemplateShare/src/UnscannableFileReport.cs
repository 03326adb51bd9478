namespace ARTemplateShare
{
    ///<summary>
    ///Report listing the files that could not be scanned.
    ///</summary>
    public class UnscannableFileReport : ListReport
    {
        public UnscannableFileReport()
            : base("Unscannable", "Unscannable File Report", new[] { "IDS_UNSCANNABLE_REPORT_BOOKMARK" }, new[] { "FileName", "Sender", "Reason" })
        {
        }
    }
}
