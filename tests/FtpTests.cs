using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace dXBMC.Tests
{
    /// <summary>
    /// Form1's FTP jobs against Debian's pyftpdlib on 127.0.0.1
    /// </summary>
    public class FtpTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own served folder and
        /// server.
        /// </summary>
        readonly string root = Path.Combine(Path.GetTempPath(), "dxbmc-ftp-" + Guid.NewGuid().ToString("N"));
        readonly int port = Lab.FreePort();
        readonly Process server;

        public FtpTests()
        {
            Directory.CreateDirectory(root);
            // -w lets the single user xbox write, and -d serves root, so uploads land there for
            // the asserts.
            server = Lab.Server(port, "-m pyftpdlib -i 127.0.0.1 -p " + port + " -w -u xbox -P xbox -d \"" + root + "\"");
        }

        public void Dispose()
        {
            // The server is killed after every test, so its port is not reused by the next one.
            server.Kill();
        }

        Form1 FtpForm(string password)
        {
            Form1 form = new Form1();
            form.Show();
            Lab.Get<CheckBox>(form, "cBatch").Checked = true;
            Lab.Get<ListBox>(form, "listBuildtype").Text = "Local";
            Lab.Get<CheckBox>(form, "cFtp").Checked = true;
            Lab.Get<TextBox>(form, "txtIP").Text = "127.0.0.1";
            Lab.Get<TextBox>(form, "txtPort").Text = port.ToString();
            Lab.Get<TextBox>(form, "txtUser").Text = "xbox";
            Lab.Get<TextBox>(form, "txtPassword").Text = password;
            return form;
        }

        [Fact]
        public void FtpRarSendsTheBuildWhole()
        {
            string folder = Lab.NewFolder();
            // With the stub's 500-byte blocks, 123456 bytes make 246 full blocks and a last one of
            // 456 bytes. The fixed seed keeps the content the same on every run.
            byte[] rar = new byte[123456];
            new Random(7).NextBytes(rar);
            File.WriteAllBytes(Path.Combine(folder, "XBMC-test.rar"), rar);
            // buildpath is static, so it is set with a null form.
            Lab.Set(null, "buildpath", Path.Combine(folder, "XBMC-test.rar"));
            using (Form1 form = FtpForm("xbox"))
            {
                Lab.Call(form, "ftp");
                Assert.DoesNotContain("FTP Transfer Error", Lab.Get<RichTextBox>(form, "richtextOutput").Text);
            }
            Assert.Equal(rar, File.ReadAllBytes(Path.Combine(root, "XBMC-test.rar")));
        }

        [Fact]
        public void FtpFolderSendsTheBuildFolderUnderItsNewName()
        {
            string folder = Lab.NewFolder();
            using (Form1 form = FtpForm("xbox"))
            {
                // On Unix the backslashes stay inside a single folder name, the name Form1 looks
                // for.
                string build = Path.Combine(folder, "Data Folder\\Program Files\\Build");
                Directory.CreateDirectory(Path.Combine(build, "skin", "media"));
                File.WriteAllText(Path.Combine(build, "default.xbe"), new string('x', 1234));
                File.WriteAllText(Path.Combine(build, "skin", "media", "textures.xpr"), "xpr");
                Lab.Get<RadioButton>(form, "rFolder").Checked = true;
                Lab.Get<TextBox>(form, "txtRename").Text = "XBMC-nightly";
                Lab.Call(form, "ftp");
                Assert.DoesNotContain("FTP Transfer Error", Lab.Get<RichTextBox>(form, "richtextOutput").Text);
            }
            // The folder arrives under txtRename's name, not as Build.
            Assert.Equal(new string('x', 1234), File.ReadAllText(Path.Combine(root, "XBMC-nightly", "default.xbe")));
            Assert.Equal("xpr", File.ReadAllText(Path.Combine(root, "XBMC-nightly", "skin", "media", "textures.xpr")));
        }

        [Fact]
        public void GoWithAWrongPasswordReportsItAndStartsNothing()
        {
            Lab.NewFolder();
            using (Form1 form = FtpForm("wrong"))
            {
                // The connection is tested before the build starts, so the box must appear and
                // threadBuild must stay unstarted.
                Assert.Contains(Lab.CloseBoxes(() => Lab.Call(form, "bGo_Click_1", null, EventArgs.Empty)),
                    box => box.Contains("FTP Test Connection Failed"));
                // Written out in full because System.Diagnostics also has a ThreadState.
                Assert.Equal(System.Threading.ThreadState.Unstarted, Lab.Get<Thread>(form, "threadBuild").ThreadState);
            }
        }
    }
}
