namespace ARTemplateShare
{
    ///<summary>
    ///Report listing the data leak prevention templates most matched in instant messages.
    ///</summary>
    public class DLPIMReportTopTemplate : ListReport
    {
        public DLPIMReportTopTemplate()
            : base("DLPIMTopTemplate", "Matched Templates", new[] { "IDS_DLP_IM_REPORT_BOOKMARK", "IDS_DLP_IM_REPORT_TOP_TEMPLATE_BOOKMARK" }, "DLPIMReportTemplateTopN", "TemplateName", "Template Name")
        {
        }
    }
}
