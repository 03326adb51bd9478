namespace ARTemplateShare
{
    ///<summary>
    ///Report listing the data leak prevention rules most violated in files.
    ///</summary>
    public class DLPFileReportTopRule : ListReport
    {
        public DLPFileReportTopRule()
            : base("DLPFileTopRule", "Violated Rules", new[] { "IDS_DLP_FILE_REPORT_BOOKMARK", "IDS_DLP_FILE_REPORT_TOP_RULE_BOOKMARK" }, "DLPFileReportRuleTopN", "RuleName", "Rule Name")
        {
        }
    }
}
