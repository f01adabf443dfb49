using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace dXBMC.Tests
{
    public class ProcessTests
    {
        [Fact]
        public void StepOutputLandsInTheLogOrInItsOutFile()
        {
            string folder = Lab.NewFolder();
            Lab.Script(Path.Combine(folder, "step"), "echo first line; echo second line; echo complaint >&2");
            using (Form1 form = new Form1())
            {
                RichTextBox log = Lab.Get<RichTextBox>(form, "richtextOutput");
                // Three arguments send both standard output and standard error to the output box.
                Lab.Call(form, "runProcess", "Step", "step", null);
                Assert.Contains("first line", log.Text);
                Assert.Contains("second line", log.Text);
                Assert.Contains("complaint", log.Text);

                log.Clear();
                // A fourth argument sends standard output to that file, relative to the working
                // folder. Standard error still goes to the box.
                Lab.Call(form, "runProcess", "Step", "step", null, "out.txt");
                // \r is dropped, so the comparison does not depend on line endings.
                Assert.Equal("first line\nsecond line\n", File.ReadAllText(Path.Combine(folder, "out.txt")).Replace("\r", ""));
                Assert.DoesNotContain("first line", log.Text);
                Assert.Contains("complaint", log.Text);
            }
        }

        [Fact]
        public void SvnCheckoutReadsTheRevisionFromTheLog()
        {
            string folder = Lab.NewFolder();
            Lab.Script(Path.Combine(folder, "Data Folder\\Program Files\\SVN\\svn"),
                "echo \"A    $3/skin.xml\"; echo \"Checked out revision 4321.\"");
            using (Form1 form = new Form1())
            {
                form.Show();
                Lab.Call(form, "svn", "MC360", "skins", "https://svn.example.org/MC360");
                // revision is static, so it is read with a null form.
                Assert.Equal("4321", Lab.Get<string>(null, "revision"));
                // Form1's backslash path and the script's / show up together, as on Unix.
                Assert.Contains("Data Folder\\Program Files\\skins\\MC360/skin.xml", Lab.Get<RichTextBox>(form, "richtextOutput").Text);

                //the next checkout reads its own revision, not the one already in the log
                Lab.Script(Path.Combine(folder, "Data Folder\\Program Files\\SVN\\svn"), "echo \"Checked out revision 4322.\"");
                Lab.Call(form, "svn", "Aeon", "skins", "https://svn.example.org/Aeon");
                Assert.Equal("4322", Lab.Get<string>(null, "revision"));
            }
        }

        [Fact]
        public void AFailedSkinStepIsLoggedAndLeavesTheWorkingFolderAsItWas()
        {
            string folder = Lab.NewFolder();
            Lab.Script(Path.Combine(folder, "Data Folder\\Program Files\\SVN\\svn"), "echo \"Checked out revision 4321.\"");
            using (Form1 form = new Form1())
            {
                form.Show();
                Lab.Get<CheckBox>(form, "cBatch").Checked = true;
                Lab.Get<ProgressBar>(form, "pbTotal").Maximum = 81600;
                // The first skin is checked out, but no XBMCTex tool exists, so its step fails.
                Lab.Get<CheckedListBox>(form, "clbSkins").SetItemChecked(0, true);
                Lab.Call(form, "getSkins");
                // The failed step is named in the log rather than stopping the test.
                Assert.Contains("media\\XBMCTex.bat", Lab.Get<RichTextBox>(form, "richtextOutput").Text);
                // getSkins changes folder for the step and must return even after a failure.
                Assert.Equal(folder, Directory.GetCurrentDirectory());
            }
        }

        [Fact]
        public void AMissingProgramThrowsForTheStepToReport()
        {
            Lab.NewFolder();
            using (Form1 form = new Form1())
                Assert.ThrowsAny<Exception>(() => Lab.Call(form, "runProcess", "Patch XBE", "Data Folder\\nothing here.exe", ""));
        }

        [Fact]
        public void BuildRunsVisualStudioOnTheSolutionAndChecksItsOutput()
        {
            string folder = Lab.NewFolder();
            string xbmc = "Data Folder\\Program Files\\XBMC";
            Lab.Sources(folder);
            File.WriteAllText(Path.Combine(folder, "Data Folder\\Pre Build Extras", "extra.txt"), "extra");
            using (Form1 form = new Form1())
            {
                form.Show();
                Lab.Get<CheckBox>(form, "cBatch").Checked = true;
                Lab.Get<ProgressBar>(form, "pbTotal").Maximum = 81600;
                // With cRebuild, a /clean run goes ahead of /build, so the log holds two command
                // lines.
                Lab.Get<CheckBox>(form, "cRebuild").Checked = true;
                Lab.Call(form, "rebuildXBMC");
                string vs = File.ReadAllText(Path.Combine(folder, "Data Folder\\Program Files\\Logs\\VS2003Log.txt"));
                // The devenv script writes $1 to $6 joined by |.
                Assert.Contains("/out|Data Folder\\Program Files\\Logs\\VS2003Log.txt|/clean|release|xbox|" + xbmc + "\\xbmc.sln", vs);
                Assert.Contains("/build|release|xbox|" + xbmc + "\\xbmc.sln", vs);
                // Pre Build Extras are copied into the source tree before the build.
                Assert.True(File.Exists(Path.Combine(folder, xbmc, "extra.txt")));
                string log = Lab.Get<RichTextBox>(form, "richtextOutput").Text;
                // Output of the xbepatch script, run on the built default.xbe.
                Assert.Contains("patched " + xbmc + "\\Release\\default.xbe", log);
                // The XBMCTex script made textures.xpr, which this check looks for.
                Assert.Contains("Found textures.xpr, build OK", log);
            }
        }
    }
}
