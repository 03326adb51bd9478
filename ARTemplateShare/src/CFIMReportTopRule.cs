namespace ARTemplateShare
{
    ///<summary>
    ///Report listing the content filter rules most violated in instant messages.
    ///</summary>
    public class CFIMReportTopRule : ListReport
    {
        public CFIMReportTopRule()
            : base("CFIMTopRule", "Violated Rules", new[] { "IDS_CF_IM_REPORT_BOOKMARK", "IDS_CF_IM_REPORT_TOP_RULE_BOOKMARK" }, "CFIMReportRuleTopN", "RuleName", "Rule Name")
        {
        }
    }
}
