using System;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace dXBMC
{
    /// <summary>
    /// One line written by a running process
    /// </summary>
    public class DataReceivedEventArgs : EventArgs
    {
        public String Text;

        public DataReceivedEventArgs(String text)
        {
            Text = text;
        }
    }

    /// <summary>
    /// Runs a process and raises each line it writes, through the form when the form needs it
    /// </summary>
    public class ProcessCaller
    {
        private ISynchronizeInvoke sync;
        private Process process;
        private BlockingCollection<Tuple<bool, String>> lines;
        private int openStreams;

        public String FileName;
        public String Arguments;
        public String WorkingDirectory;
        public event EventHandler<DataReceivedEventArgs> StdOutReceived;
        public event EventHandler<DataReceivedEventArgs> StdErrReceived;

        public ProcessCaller(ISynchronizeInvoke isi)
        {
            sync = isi;
        }

        public void Start()
        {
            //Windows takes a quoted program name, and finds a relative one in the working directory
            String file = FileName.Trim('"');
            String arguments = Arguments;
            if (File.Exists(Path.Combine(WorkingDirectory, file)))
            {
                file = Path.Combine(WorkingDirectory, file);
                //Mono turns backslashes in a program's name into slashes, env runs it by its own name
                if (Path.DirectorySeparatorChar != '\\' && file.Contains("\\"))
                {
                    arguments = "\"" + file + "\" " + arguments;
                    file = "/usr/bin/env";
                }
            }
            process = new Process();
            process.StartInfo = new ProcessStartInfo(file, arguments);
            process.StartInfo.WorkingDirectory = WorkingDirectory;
            process.StartInfo.UseShellExecute = false;
            process.StartInfo.CreateNoWindow = true;
            process.StartInfo.RedirectStandardOutput = true;
            process.StartInfo.RedirectStandardError = true;
            process.OutputDataReceived += delegate(object sender, System.Diagnostics.DataReceivedEventArgs e) { queue(false, e.Data); };
            process.ErrorDataReceived += delegate(object sender, System.Diagnostics.DataReceivedEventArgs e) { queue(true, e.Data); };
            lines = new BlockingCollection<Tuple<bool, String>>();
            openStreams = 2;
            process.Start();
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
        }

        /// <summary>
        /// keeps a line for WaitUntilDone, a null line is the end of one stream
        /// </summary>
        private void queue(bool error, String line)
        {
            if (line != null)
                lines.Add(Tuple.Create(error, line));
            else if (Interlocked.Decrement(ref openStreams) == 0)
                lines.CompleteAdding();
        }

        /// <summary>
        /// raises every line as it comes, returns once the process has ended and all its lines are raised
        /// </summary>
        public void WaitUntilDone()
        {
            foreach (Tuple<bool, String> line in lines.GetConsumingEnumerable())
            {
                EventHandler<DataReceivedEventArgs> handler = line.Item1 ? StdErrReceived : StdOutReceived;
                if (handler == null)
                    continue;
                DataReceivedEventArgs e = new DataReceivedEventArgs(line.Item2);
                if (sync != null && sync.InvokeRequired)
                    sync.Invoke(handler, new object[] { this, e });
                else
                    handler(this, e);
            }
            process.WaitForExit();
        }

        public void Cancel()
        {
            if (process != null && !process.HasExited)
                process.Kill();
        }
    }
}
