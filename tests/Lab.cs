using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]
[assembly: AssemblyFixture(typeof(dXBMC.Tests.RunGuard))]

namespace dXBMC.Tests
{
    /// <summary>
    /// Form1's exit() ends the process with code 0: a job that reaches it in-process fails the run
    /// </summary>
    public class RunGuard : IDisposable
    {
        /// <summary>
        /// Set only when xUnit disposes the assembly fixture after every test.
        /// </summary>
        bool finished;

        public RunGuard()
        {
            AppDomain.CurrentDomain.ProcessExit += delegate
            {
                // Any process exit before that came from Form1. FailFast ends the run with a
                // failure that exit code 0 would otherwise hide.
                if (!finished)
                    Environment.FailFast("dXBMC ended the test run before its tests finished");
            };
        }

        public void Dispose()
        {
            finished = true;
        }
    }

    /// <summary>
    /// Lays out working folders as the package does and reaches into Form1 as the program joins it
    /// </summary>
    static class Lab
    {
        /// <summary>
        /// Static is included so Get and Set with a null form reach static fields such as buildpath
        /// and revision.
        /// </summary>
        public const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        /// <summary>
        /// a fresh working folder with the package folders under the names Mono looks for, and a
        /// Settings.xml holding the given elements, the Visual Studio location and the WinRAR stand-ins' folder
        /// </summary>
        public static string NewFolder(string settings = "")
        {
            // A new folder on every call, so no settings or logs are carried over from an earlier
            // test.
            string folder = Path.Combine(Path.GetTempPath(), "dxbmc-" + Guid.NewGuid().ToString("N"));
            // Each backslash name is one folder on Unix, as Form1 joins its paths with
            // backslashes.
            foreach (string d in new[] { "Data Folder", "Data Folder\\Post Build Extras", "Data Folder\\Pre Build Extras",
                "Data Folder\\Program Files\\Docs", "Data Folder\\Program Files\\SVN", "Data Folder\\Program Files\\Settings" })
                Directory.CreateDirectory(Path.Combine(folder, d));
            // An empty file is enough for vslocation to point at something that exists. Sources
            // overwrites it with a script.
            File.WriteAllText(Path.Combine(folder, "devenv.exe"), "");
            // Climbs four folders from the test output folder to reach stubs/WinRAR. Moving the
            // output folder breaks this path.
            string winrar = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "..", "..", "..", "..", "stubs", "WinRAR"));
            // settings is spliced in unchanged, so it must be whole XML elements. An empty string
            // gives just the two locations.
            File.WriteAllText(Path.Combine(folder, "Data Folder\\Program Files\\Settings\\Settings.xml"),
                "<dXBMC><vslocation>" + folder + "/devenv.exe</vslocation><wrlocation>" + winrar + "</wrlocation>" + settings + "</dXBMC>");
            // Form1 resolves its relative paths against the process's current directory, so call
            // this before creating a Form1. This shared state is why tests run one at a time.
            Directory.SetCurrentDirectory(folder);
            return folder;
        }

        /// <summary>
        /// the XBMC sources in folder as getSource, rebuildXBMC and prepareBuild read them, with Visual
        /// Studio and the two Tools programs as scripts
        /// </summary>
        public static void Sources(string folder)
        {
            // Ends in a backslash because names are appended by plain concatenation.
            string xbmc = Path.Combine(folder, "Data Folder\\Program Files\\XBMC\\");
            foreach (string d in new[] { "credits", "language", "media", "screensavers", "sounds", "system", "visualisations", "UserData", "web", "Release" })
                Directory.CreateDirectory(xbmc + d);
            foreach (string d in new[] { "720p", "1080i", "fonts", "NTSC", "NTSC16x9", "PAL", "PAL16x9", "sounds", "media" })
                Directory.CreateDirectory(xbmc + "skin\\Project Mayhem III\\" + d);
            File.WriteAllText(xbmc + "xbmc.sln", "");
            File.WriteAllText(xbmc + "Release\\default.xbe", "xbe");
            File.WriteAllText(xbmc + "skin\\Project Mayhem III\\skin.xml", "<skin/>");
            // Appends the first six arguments, joined by |, to the file named by the second (the
            // /out log), so tests can read each command line.
            Script(Path.Combine(folder, "devenv.exe"), "echo \"$1|$2|$3|$4|$5|$6\" >> \"$2\"");
            Script(xbmc + "Tools\\xbepatch\\xbepatch.exe", "echo patched \"$1\"");
            // In the shell, "\\" gives one backslash, so the file is named $6 followed by
            // \textures.xpr, in the same form as the build check's path.
            Script(xbmc + "Tools\\XBMCTex\\XBMCTex.exe", "touch \"$6\\\\textures.xpr\"");
        }

        /// <summary>
        /// a program made of a shell script
        /// </summary>
        public static void Script(string path, string body)
        {
            File.WriteAllText(path, "#!/bin/sh\n" + body + "\n");
            // Waits so the script is executable before anyone runs it.
            Process.Start("chmod", "+x \"" + path + "\"").WaitForExit();
        }

        public static T Get<T>(object form, string name)
        {
            return (T)typeof(Form1).GetField(name, All).GetValue(form);
        }

        public static void Set(object form, string name, object value)
        {
            typeof(Form1).GetField(name, All).SetValue(form, value);
        }

        public static object Call(object form, string name, params object[] args)
        {
            foreach (MethodInfo m in typeof(Form1).GetMethods(All))
            {
                // Overloads are told apart by argument count only. The first method with that
                // count is taken.
                if (m.Name == name && m.GetParameters().Length == args.Length)
                {
                    // Unwrapped so Assert.ThrowsAny sees the exception Form1 threw.
                    try { return m.Invoke(form, args); }
                    catch (TargetInvocationException e) { throw e.InnerException; }
                }
            }
            throw new MissingMethodException(name);
        }

        /// <summary>
        /// runs an action, closing each message box it shows and giving back their texts
        /// </summary>
        public static List<string> CloseBoxes(Action action)
        {
            List<string> texts = new List<string>();
            // A Forms timer ticks on the UI thread, and a modal box keeps pumping messages, so
            // ticks still come while action is blocked in a box.
            using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer())
            {
                timer.Interval = 200;
                timer.Tick += delegate
                {
                    // Copied first because closing a form changes OpenForms.
                    Form[] forms = new Form[Application.OpenForms.Count];
                    ((System.Collections.ICollection)Application.OpenForms).CopyTo(forms, 0);
                    foreach (Form box in forms)
                    {
                        // Every open form other than the one under test counts as a box.
                        if (box is Form1)
                            continue;
                        string text = box.Text;
                        // The caption alone is box.Text, so the message is looked for in the box's
                        // string fields.
                        foreach (FieldInfo f in box.GetType().GetFields(All))
                            if (f.FieldType == typeof(string))
                                text += " " + f.GetValue(box);
                        texts.Add(text);
                        box.Close();
                    }
                };
                timer.Start();
                action();
            }
            return texts;
        }

        public static int FreePort()
        {
            // Port 0 lets the system pick a free port. It is released again for the server to
            // take.
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        /// <summary>
        /// starts one of Debian's python3 servers and waits until it takes connections on port
        /// </summary>
        public static Process Server(int port, string arguments)
        {
            // -u keeps Python's output unbuffered, so what the server printed is readable after it
            // is killed.
            ProcessStartInfo info = new ProcessStartInfo("/usr/bin/python3", "-u " + arguments);
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            info.RedirectStandardError = true;
            Process server = Process.Start(info);
            // 100 tries 100 ms apart give the server about 10 seconds to start.
            for (int i = 0; i < 100; i++)
            {
                try
                {
                    using (new TcpClient("127.0.0.1", port))
                        return server;
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
            server.Kill();
            // The server has ended by now, so its standard error can be read to the end.
            throw new Exception("server on port " + port + " did not start: " + server.StandardError.ReadToEnd());
        }

        /// <summary>
        /// runs dXBMC.exe as its own process in folder, as a user starts it, and gives back its standard output
        /// </summary>
        public static string RunUnattended(string folder, string arguments)
        {
            // The program runs under mono from folder, so its relative paths resolve there.
            ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + typeof(Form1).Assembly.Location + "\" " + arguments);
            info.WorkingDirectory = folder;
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            using (Process run = Process.Start(info))
            {
                // Read while waiting, so a full output pipe cannot stall the process.
                Task<string> output = run.StandardOutput.ReadToEndAsync();
                bool ended = run.WaitForExit(30000);
                if (!ended)
                    run.Kill();
                Assert.True(ended, "dXBMC did not end by itself");
                // Form1's exit() ends with 0, so anything else is a crash.
                Assert.Equal(0, run.ExitCode);
                return output.Result;
            }
        }

        public static string Log(string folder)
        {
            // Form1 names the log by the day's date, in yyyy-MM-dd form.
            return File.ReadAllText(Path.Combine(folder, "Data Folder\\Program Files\\Logs\\DXBMC-log-" + DateTime.Now.ToString("yyyy-MM-dd") + ".txt"));
        }
    }
}
