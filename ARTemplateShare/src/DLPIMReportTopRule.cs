namespace ARTemplateShare
{
    ///<summary>
    ///Report listing the data leak prevention rules most violated in instant messages.
    ///</summary>
    public class DLPIMReportTopRule : ListReport
    {
        public DLPIMReportTopRule()
            : base("DLPIMTopRule", "Violated Rules", new[] { "IDS_DLP_IM_REPORT_BOOKMARK", "IDS_DLP_IM_REPORT_TOP_RULE_BOOKMARK" }, "DLPIMReportRuleTopN", "RuleName", "Rule Name")
        {
        }
    }
}
