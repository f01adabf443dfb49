using System.IO;
using Xunit;

namespace dXBMC.Tests
{
    public class CopyTests
    {
        [Fact]
        public void CopyMergesTheTreeWithoutSvnFoldersAndJunkFiles()
        {
            string folder = Lab.NewFolder();
            string source = Path.Combine(folder, "XBMC");
            Directory.CreateDirectory(Path.Combine(source, "skin", "media"));
            Directory.CreateDirectory(Path.Combine(source, "skin", ".svn"));
            File.WriteAllText(Path.Combine(source, "skin", ".svn", "entries"), "svn");
            File.WriteAllText(Path.Combine(source, "skin", "media", "Thumbs.db"), "junk");
            File.WriteAllText(Path.Combine(source, "skin", "media", "textures.xpr"), "xpr");
            File.WriteAllText(Path.Combine(source, "default.xbe"), "new");
            string[] folders = { ".svn", "CVS" };
            string[] files = { "Thumbs.db", "Desktop.ini", "dsstdfx.bin" };

            string kept = Path.Combine(folder, "Kept");
            Directory.CreateDirectory(kept);
            File.WriteAllText(Path.Combine(kept, "default.xbe"), "old");
            // With false, a file already in the destination is kept, and the listed folders and
            // file names are skipped wherever they sit in the tree.
            xDirectory.Copy(source, kept, folders, files, false);
            Assert.Equal("old", File.ReadAllText(Path.Combine(kept, "default.xbe")));
            Assert.Equal("xpr", File.ReadAllText(Path.Combine(kept, "skin", "media", "textures.xpr")));
            Assert.False(File.Exists(Path.Combine(kept, "skin", "media", "Thumbs.db")));
            Assert.False(Directory.Exists(Path.Combine(kept, "skin", ".svn")));

            string replaced = Path.Combine(folder, "Replaced");
            Directory.CreateDirectory(replaced);
            File.WriteAllText(Path.Combine(replaced, "default.xbe"), "old");
            // This overload takes no skip lists, so .svn comes along, and true overwrites existing
            // files.
            xDirectory.Copy(source, replaced, true);
            Assert.Equal("new", File.ReadAllText(Path.Combine(replaced, "default.xbe")));
            Assert.True(File.Exists(Path.Combine(replaced, "skin", ".svn", "entries")));

            // A missing source throws an IOException or a subtype of it rather than copying
            // nothing.
            Assert.ThrowsAny<IOException>(() => xDirectory.Copy(Path.Combine(folder, "missing"), replaced, true));
        }
    }
}
