/*
 * Runs the GardeVan program with the compiled IM report template on the example task and checks
 * the text of the report it writes. A second test checks that a subreport opened from the same
 * template closes.
 */
using System.IO;
using AlmeZo.GardeVan;
using Xunit;

namespace GardeVan.Tests
{
    /// <summary>The compiled IM report template (ARTemplate.dll) run on examples/IMTask.xml.</summary>
    public class CompiledTemplateTests
    {
        [Theory]
        [InlineData("xs:int")]
        [InlineData("xs:string")]
        public void ImTemplateMakesTheEnabledSectionsWithTheirTopRows(string countType)
        {
            string dir = Run.Examples();
            string task = Path.Combine(dir, "IMTask.xml");
            // Points the task at ARTemplate.dll in Run.Bin instead of the relative path written in
            // the example.
            File.WriteAllText(task, File.ReadAllText(task).Replace("../bin/ARTemplate.dll", Path.Combine(Run.Bin, "ARTemplate.dll")));
            string data = Path.Combine(dir, "IMData.xml");
            // Retypes both count columns of the data schema, so the int run and the string run
            // must give the same counts and percentages.
            File.WriteAllText(data, File.ReadAllText(data).Replace("\"SumViolations\" type=\"xs:int\"", "\"SumViolations\" type=\"" + countType + "\"")
                .Replace("\"TotalCount\" type=\"xs:int\"", "\"TotalCount\" type=\"" + countType + "\""));
            Assert.Equal(0, Run.GardeVan(dir, "/input:IMTask.xml", "/outxml:IMResult.xml", "/config:GardeVanCfg.xml"));
            // The report is read as text with one field per line, so each assert matches fields
            // joined by newlines.
            string report = File.ReadAllText(Path.Combine(dir, "IM1.PDF"));
            Assert.StartsWith("Weekly IM security report\n", report);
            Assert.Contains("2026-12-01\nDate from:\n2026-12-07\nDate to:", report);
            Assert.Contains("Content Filtering for File Report\nSummary\nDescription\nCount\nMessages scanned\n120", report);
            Assert.Contains("1\nConfidential words\n5\n41.67%\n2\nSalary data\n4\n33.33%\n", report);
            Assert.DoesNotContain("Source code", report);
            Assert.Contains("Unscannable File Report\nFileName\nSender\nReason\nreport.pdf", report);
            Assert.DoesNotContain("Traffic Report", report);
        }

        [Fact]
        public void ASubreportOpenedFromTheTemplateCloses()
        {
            GeneralReporter reporter = ReportFactory.CreateGenerator(ReportGeneratorType.ActiveReport);
            reporter.Open(Path.Combine(Run.Bin, "ARTemplate.dll"));
            GeneralReporter subreport = reporter.OpenSubReport("srptCFFileReport");
            // The subreport is closed while its parent is still open, and IsOpen must then be
            // false on the subreport itself.
            subreport.Close();
            Assert.False(subreport.IsOpen);
            reporter.Close();
        }
    }
}
