namespace ARTemplateShare
{
    ///<summary>
    ///Report listing the file types blocked most often.
    ///</summary>
    public class FBReportTopFileType : ListReport
    {
        public FBReportTopFileType()
            : base("FBTopFileType", "Blocked File Types", new[] { "IDS_FB_REPORT_BOOKMARK", "IDS_FB_REPORT_TOP_TYPE_BOOKMARK" }, "FBReportTypeTopN", "FileType", "File Type")
        {
        }
    }
}
