/*
 * Runs GardeVan as a separate process through the Run helpers and checks exit codes, printed usage
 * and log text for bad command lines. It also calls the version-check helpers directly.
 */
using System.IO;
using AlmeZo.GardeVan;
using Xunit;

namespace GardeVan.Tests
{
    public class StartTests
    {
        [Theory]
        [InlineData("")]
        [InlineData("/input: /outxml:out.xml")]
        public void WrongArgumentsPrintUsageAndFail(string args)
        {
            string dir = Run.NewDir();
            using (var p = Run.Start(dir, args))
            {
                // Standard output is read to the end before WaitForExit, the usual order for a
                // redirected stream.
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                Assert.Equal(1, p.ExitCode);
                Assert.Contains("/input:{input xml}", output);
            }
        }

        [Fact]
        public void MissingInputFileIsLogged()
        {
            string dir = Run.NewDir();
            Assert.Equal(1, Run.GardeVan(dir, "/input:missing.xml", "/outxml:out.xml"));
            Assert.Contains("ErrorCode: InvalidInputPath", Run.Log(dir));
            // A run that fails on its input must not create the output file.
            Assert.False(File.Exists(Path.Combine(dir, "out.xml")));
        }

        [Fact]
        public void AssemblyVersionCheckReadsOnlyTheVersionsItNeeds()
        {
            Assert.True(EnvironmentCheck.CheckAssemblyVersion("Plugin, Version=1.0.0.0", "1, 0, 0, 1"));
            Assert.True(EnvironmentCheck.CheckAssemblyVersion("Plugin, Version=1.0.0.0", null));
            Assert.True(StringUtils.IsOutDated("9.3", "9.3.9500.10"));
        }
    }
}
