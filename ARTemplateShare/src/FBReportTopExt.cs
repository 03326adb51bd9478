namespace ARTemplateShare
{
    ///<summary>
    ///Report listing the file extensions blocked most often.
    ///</summary>
    public class FBReportTopExt : ListReport
    {
        public FBReportTopExt()
            : base("FBTopExt", "Blocked Extensions", new[] { "IDS_FB_REPORT_BOOKMARK", "IDS_FB_REPORT_TOP_EXT_BOOKMARK" }, "FBReportExtTopN", "Extension", "Extension")
        {
        }
    }
}
