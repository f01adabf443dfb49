using System.Windows.Forms;
using Xunit;

namespace dXBMC.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void SettingsSavedOnGoComeBackInTheNextStart()
        {
            Lab.NewFolder();
            // NewFolder writes a Settings.xml holding only the tool locations, so untouched fields
            // come back at their defaults.
            using (Form1 first = new Form1())
            {
                Lab.Get<ListBox>(first, "listBuildtype").Text = "Update";
                Lab.Get<TextBox>(first, "txtRarname").Text = "nightly.rar";
                Lab.Get<CheckBox>(first, "cFtp").Checked = true;
                Lab.Get<TextBox>(first, "txtIP").Text = "127.0.0.1";
                Lab.Get<RadioButton>(first, "rFolder").Checked = true;
                Lab.Get<TextBox>(first, "txtRename").Text = "XBMC-nightly";
                Lab.Get<CheckBox>(first, "cGoogle").Checked = true;
                Lab.Get<CheckedListBox>(first, "clbSkins").SetItemChecked(1, true);
                Lab.Get<CheckedListBox>(first, "clbSkins").SetItemChecked(4, true);
                Lab.Get<CheckedListBox>(first, "clbScripts").SetItemChecked(2, true);
                // Writes Settings.xml in the current folder. The next Form1 reads it while it is
                // constructed.
                Lab.Call(first, "updateSettings");
            }
            using (Form1 next = new Form1())
            {
                Assert.Equal("Update", Lab.Get<ListBox>(next, "listBuildtype").Text);
                Assert.Equal("nightly.rar", Lab.Get<TextBox>(next, "txtRarname").Text);
                Assert.True(Lab.Get<CheckBox>(next, "cFtp").Checked);
                Assert.Equal("127.0.0.1", Lab.Get<TextBox>(next, "txtIP").Text);
                // txtPort was never set, so it keeps its default text Port across the round trip.
                Assert.Equal("Port", Lab.Get<TextBox>(next, "txtPort").Text);
                Assert.True(Lab.Get<RadioButton>(next, "rFolder").Checked);
                // Radio buttons are exclusive, so rRar comes back unchecked.
                Assert.False(Lab.Get<RadioButton>(next, "rRar").Checked);
                Assert.Equal("XBMC-nightly", Lab.Get<TextBox>(next, "txtRename").Text);
                Assert.True(Lab.Get<CheckBox>(next, "cGoogle").Checked);
                Assert.False(Lab.Get<CheckBox>(next, "cEmail").Checked);
                Assert.Equal(new[] { 1, 4 }, Indices(Lab.Get<CheckedListBox>(next, "clbSkins")));
                Assert.Equal(new[] { 2 }, Indices(Lab.Get<CheckedListBox>(next, "clbScripts")));
            }
        }

        /// <summary>
        /// Copied into an array so Assert.Equal compares the indices one by one.
        /// </summary>
        static int[] Indices(CheckedListBox list)
        {
            int[] checkedIndices = new int[list.CheckedIndices.Count];
            list.CheckedIndices.CopyTo(checkedIndices, 0);
            return checkedIndices;
        }

        [Fact]
        public void CheckSettingsRefusesMistakesWithABoxAndPassesGoodInput()
        {
            Lab.NewFolder();
            using (Form1 form = new Form1())
            {
                Lab.Get<ListBox>(form, "listBuildtype").Text = "Local";
                Lab.Get<CheckBox>(form, "cFtp").Checked = true;
                // Starts true, so a false afterwards proves checkSettings ran and refused.
                bool passed = true;
                // FTP with no IP is refused with a box.
                Assert.Contains(Lab.CloseBoxes(() => passed = (bool)Lab.Call(form, "checkSettings")), box => box.Contains("Please Enter An IP Address"));
                Assert.False(passed);

                Lab.Get<TextBox>(form, "txtIP").Text = "127.0.0.1";
                Lab.Get<TextBox>(form, "txtPort").Text = "21";
                Lab.Get<TextBox>(form, "txtUser").Text = "xbox";
                Lab.Get<TextBox>(form, "txtPassword").Text = "xbox";
                Lab.Get<CheckBox>(form, "cEmail").Checked = true;
                // A text without @ is refused as an email address.
                Lab.Get<TextBox>(form, "txtEmail").Text = "me.example.org";
                Assert.Contains(Lab.CloseBoxes(() => passed = (bool)Lab.Call(form, "checkSettings")), box => box.Contains("Invalid Email Address"));
                Assert.False(passed);

                Lab.Get<TextBox>(form, "txtEmail").Text = "me@example.org";
                Lab.Get<TextBox>(form, "txtsmtpUser").Text = "me";
                Lab.Get<TextBox>(form, "txtsmtpPass").Text = "secret";
                Lab.Get<CheckBox>(form, "cGoogle").Checked = true;
                // No box at all and true once every required field is filled.
                Assert.Empty(Lab.CloseBoxes(() => passed = (bool)Lab.Call(form, "checkSettings")));
                Assert.True(passed);
            }
        }
    }
}
