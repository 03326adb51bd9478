using System.IO;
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
            Assert.False(File.Exists(Path.Combine(dir, "out.xml")));
        }
    }
}
