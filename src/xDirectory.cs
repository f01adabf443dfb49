using System;
using System.IO;

namespace dXBMC
{
    /// <summary>
    /// Copies whole folder trees, merging into a destination that exists
    /// </summary>
    public static class xDirectory
    {
        public static void Copy(String source, String destination, bool overwrite)
        {
            Copy(source, destination, new String[0], new String[0], overwrite);
        }

        /// <summary>
        /// copies everything under source into destination
        /// </summary>
        /// <param name="foldersNotToCopy">
        /// folder names skipped with all they hold
        /// </param>
        /// <param name="filesNotToCopy">
        /// file names skipped
        /// </param>
        /// <param name="overwrite">
        /// replace files that exist, else leave them
        /// </param>
        public static void Copy(String source, String destination, String[] foldersNotToCopy, String[] filesNotToCopy, bool overwrite)
        {
            DirectoryInfo sourceDir = new DirectoryInfo(source);
            FileInfo[] files = sourceDir.GetFiles();
            Directory.CreateDirectory(destination);
            foreach (FileInfo file in files)
            {
                String target = Path.Combine(destination, file.Name);
                if (Array.IndexOf(filesNotToCopy, file.Name) == -1 && (overwrite || !File.Exists(target)))
                    file.CopyTo(target, true);
            }
            foreach (DirectoryInfo dir in sourceDir.GetDirectories())
            {
                if (Array.IndexOf(foldersNotToCopy, dir.Name) == -1)
                    Copy(dir.FullName, Path.Combine(destination, dir.Name), foldersNotToCopy, filesNotToCopy, overwrite);
            }
        }
    }
}
