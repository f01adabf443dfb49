// Stand-in for FTPLib, the FTP library dXBMC was written against, which no registry serves:
// only the members Form1 calls, handing the protocol work on to the FluentFTP package.
using System;
using System.IO;
using FluentFTP;

namespace FTPLib
{
    public class FTP
    {
        private FtpClient client;
        private FileStream local;
        private Stream remote;
        private byte[] block = new byte[500];

        /// <summary>bytes of the current file sent so far</summary>
        public long BytesTotal;
        /// <summary>size of the current file</summary>
        public long FileSize;

        public bool IsConnected
        {
            get { return client != null && client.IsConnected; }
        }

        public void Connect(String host, int port, String user, String pass)
        {
            client = new FtpClient(host, user, pass, port);
            //Form1 walks back up with ".."
            client.Config.SanitizeTraversal = false;
            try
            {
                client.Connect();
            }
            catch
            {
                client.Dispose();
                client = null;
                throw;
            }
        }

        public void ChangeDir(String dir)
        {
            client.SetWorkingDirectory(dir);
        }

        /// <summary>
        /// makes a folder in the working folder, throws when it exists
        /// </summary>
        public void MakeDir(String dir)
        {
            if (!client.CreateDirectory(dir))
                throw new IOException("Folder " + dir + " exists");
        }

        public void OpenUpload(String localFile, String remoteName)
        {
            local = new FileStream(localFile, FileMode.Open, FileAccess.Read);
            FileSize = local.Length;
            BytesTotal = 0;
            remote = client.OpenWrite(remoteName);
        }

        /// <summary>
        /// sends one block of the current file
        /// </summary>
        /// <returns>bytes still to send, 0 once the file is complete and closed on the server</returns>
        public long DoUpload()
        {
            int read = local.Read(block, 0, block.Length);
            remote.Write(block, 0, read);
            BytesTotal += read;
            if (BytesTotal == FileSize)
            {
                local.Close();
                remote.Close();
            }
            return FileSize - BytesTotal;
        }

        public void Disconnect()
        {
            client.Disconnect();
        }
    }
}
