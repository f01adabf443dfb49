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
            // The script echoes its first argument, the changelog file it is given.
            Lab.Script(Path.Combine(folder, "Data Folder\\Program Files\\XBMC\\tools\\changelog\\changelog"), "echo \"changelog from $1\"");
            // Three option forms: -name value, --name=value and /name:value.
            Lab.RunUnattended(folder, "-BuildType Update --email=0 /rename:XBMC-nightly");
            string log = Lab.Log(folder);
            // Options on the command line alone put the run in batch mode.
            Assert.Contains("Batch: True", log);
            Assert.Contains("BuildType: Update", log);
            Assert.Contains("FTP: True", log);
            Assert.Contains("Rename: XBMC-nightly", log);
            Assert.Contains("Got revision number as [4321]", log);
            Assert.Contains("changelog from Data Folder\\Changelog.xml", log);
        }

        [Fact]
        public void ALocalBuildIsPackedSentByFtpMailedAndShutsDown()
        {
            int smtpPort = Lab.FreePort();
            int ftpPort = Lab.FreePort();
            string server = Path.Combine(Path.GetTempPath(), "dxbmc-ftp-" + Guid.NewGuid().ToString("N"));
            //Mono's Path.GetFileName keeps the build's Windows folders in the remote name
            Directory.CreateDirectory(Path.Combine(server, "Data Folder", "Finished Builds"));
            // aiosmtpd prints each received message to standard output, read below. -n keeps it
            // from trying to change user.
            Process smtp = Lab.Server(smtpPort, "-m aiosmtpd -n -l 127.0.0.1:" + smtpPort);
            Process ftp = Lab.Server(ftpPort, "-m pyftpdlib -i 127.0.0.1 -p " + ftpPort + " -w -u xbox -P xbox -d \"" + server + "\"");
            // Google is off, so mail goes to the local SMTP server without SSL.
            string folder = Lab.NewFolder("<cgoogle>False</cgoogle><smtpserver>127.0.0.1</smtpserver><smtpport>" + smtpPort + "</smtpport><ssl>False</ssl><csources>True</csources>");
            Lab.Sources(folder);
            File.WriteAllText(Path.Combine(folder, "Data Folder\\Changelog.txt"), "changes");
            File.WriteAllText(Path.Combine(folder, "Data Folder\\Program Files\\Sources.xml"), "<sources/>");
            //a run that stopped before "Deleting build folder" left its build behind
            File.WriteAllText(Path.Combine(folder, "Data Folder\\Program Files\\Build\\Changelog.txt"), "old");
            File.WriteAllText(Path.Combine(folder, "Data Folder\\Program Files\\Build\\userdata\\Sources.xml"), "old");
            Directory.CreateDirectory(Path.Combine(folder, "web"));
            File.WriteAllText(Path.Combine(folder, "web", "index.html"), "<html/>");
            // -C web stores index.html without a folder. The packed build has to list it as
            // web/index.html.
            Process.Start("bsdtar", "-c -f \"Data Folder\\Program Files\\XBMC\\web\\Project.rar\" -C web index.html").WaitForExit();

            // -Shutdown=1 reaches the ExitWindows stub, which only prints the request.
            string output = Lab.RunUnattended(folder, "-BuildType=Local -IP=127.0.0.1 -Port=" + ftpPort + " -User=xbox -Pass=xbox -Emailto=me@example.org -Shutdown=1");
            // Both servers are killed first, so ReadToEnd on their output can finish.
            smtp.Kill();
            ftp.Kill();
            Assert.Contains("Shutdown requested: ShutDown", output);
            Assert.Contains("Complete!", Lab.Log(folder));
            string mail = smtp.StandardOutput.ReadToEnd();
            string date = DateTime.Now.ToString("yyyy-MM-dd");
            Assert.Contains("me@example.org", mail);
            Assert.Contains(date + " XBMCDBR Build Log", mail);
            Assert.Contains("DXBMC-emaillog-" + date + ".txt", mail);
            // Exactly one file may arrive in Finished Builds.
            string rar = Assert.Single(Directory.GetFiles(Path.Combine(server, "Data Folder", "Finished Builds")));
            // bsdtar lists the sent archive's entries.
            Process list = Process.Start(new ProcessStartInfo("bsdtar", "-t -f \"" + rar + "\"") { UseShellExecute = false, RedirectStandardOutput = true });
            string names = list.StandardOutput.ReadToEnd();
            Assert.Contains("default.xbe", names);
            Assert.Contains("web/index.html", names);
        }
    }
}
