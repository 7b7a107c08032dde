using System.IO;
using Xunit;

namespace CourseWare.OfficeProcess.Tests
{
    public class PowerPointProcessTests
    {
        [Fact]
        public void PowerPointToHtml()
        {
            string folder = WordProcessTests.Folder();
            // The blank line splits two slides, and the ampersand checks that slide text comes out
            // HTML-encoded.
            File.WriteAllText(folder + "/slides.txt", "First\nline a\n\nSecond & last\nline b\n");
            var powerPoint = new PowerPointProcess();
            Assert.True(powerPoint.PowerPointToHtml(folder + "/slides.txt", folder + "/page.html"));
            Assert.True(powerPoint.PowerPointToHtmlV3(folder + "/slides.txt", folder + "/page-v3.html"));
            foreach (string page in new[] { "page.html", "page-v3.html" })
                Assert.Matches("<h1>First</h1>\\s*<p>line a</p>\\s*<h1>Second &amp; last</h1>\\s*<p>line b</p>", File.ReadAllText(folder + "/" + page));
            // The two formats differ only in the doctype, so the HTML 3.2 line tells them apart.
            Assert.DoesNotContain("HTML 3.2", File.ReadAllText(folder + "/page.html"));
            Assert.Contains("HTML 3.2", File.ReadAllText(folder + "/page-v3.html"));
            // CloseDialogs closes any dialog the missing file opens, so the call can return false.
            using (WordProcessTests.CloseDialogs())
                Assert.False(powerPoint.PowerPointToHtml(folder + "/none.txt", folder + "/none.html"));
        }
    }
}
