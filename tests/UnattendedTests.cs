using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace dXBMC.Tests
{
    /// <summary>
    /// dXBMC.exe started with options, as its own process: it builds unattended and ends by itself
    /// </summary>
    public class UnattendedTests
    {
        [Fact]
        public void OptionsStartAnUnattendedBuildThatLogsThemAndEnds()
        {
            string folder = Lab.NewFolder();
            //enough checkout lines that the log scrolls while the build thread writes to it
            Lab.Script(Path.Combine(folder, "Data Folder\\Program Files\\SVN\\svn"),
                "seq 200 | sed 's/^/A    file/'; echo \"Checked out revision 4321.\"");
            Lab.RunUnattended(folder, "-BuildType Update --email=0 /rename:XBMC-nightly");
            string log = Lab.Log(folder);
            Assert.Contains("Batch: True", log);
            Assert.Contains("BuildType: Update", log);
            Assert.Contains("FTP: True", log);
            Assert.Contains("Rename: XBMC-nightly", log);
            Assert.Contains("Got revision number as [4321]", log);
        }

        [Fact]
        public void AFailedBuildEmailsItsLog()
        {
            int port = Lab.FreePort();
            Process smtp = Lab.Server(port, "-m aiosmtpd -n -l 127.0.0.1:" + port);
            string folder = Lab.NewFolder("<cgoogle>False</cgoogle><smtpserver>127.0.0.1</smtpserver><smtpport>" + port + "</smtpport><ssl>False</ssl>");
            Lab.RunUnattended(folder, "-BuildType=Local -Email=1 -Emailto=me@example.org");
            smtp.Kill();
            string mail = smtp.StandardOutput.ReadToEnd();
            string date = DateTime.Now.ToString("yyyy-MM-dd");
            Assert.Contains("me@example.org", mail);
            Assert.Contains(date + " XBMCDBR Build Log", mail);
            Assert.Contains("DXBMC-emaillog-" + date + ".txt", mail);
            Assert.Contains("Preparing and sending email", Lab.Log(folder));
        }
    }
}
