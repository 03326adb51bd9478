namespace ARTemplateShare
{
    ///<summary>
    ///Report listing the data leak prevention templates most matched in files.
    ///</summary>
    public class DLPFileReportTopTemplate : ListReport
    {
        public DLPFileReportTopTemplate()
            : base("DLPFileTopTemplate", "Matched Templates", new[] { "IDS_DLP_FILE_REPORT_BOOKMARK", "IDS_DLP_FILE_REPORT_TOP_TEMPLATE_BOOKMARK" }, "DLPFileReportTemplateTopN", "TemplateName", "Template Name")
        {
        }
    }
}
