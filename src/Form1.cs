using System;
using System.IO;
using System.Xml;
using System.Diagnostics;
using System.ComponentModel;
using System.Windows.Forms;
using System.Net.Mail;
using System.Net;
using System.Text.RegularExpressions;
using System.Text;
using System.Threading;

namespace dXBMC
{
    public class Form1 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Shown in lRev at start-up and overwritten by the revision parsed from each svn checkout.
        /// </summary>
        private static string revision = "r027";
        /// <summary>
        /// Fixed when the class loads, so the default rar name, the subject line and the log file
        /// names all use the start date even if the run passes midnight.
        /// </summary>
        private static string currdate = DateTime.Now.ToString("yyyy-MM-dd");
        private static DateTime procStart;
        private static string buildpath;
        private static string vslocation;
        private static string wrlocation;
        /// <summary>
        /// Non-null only while a runProcess call with an output file is running.
        /// </summary>
        private StreamWriter swProcessOut = null;
        private Thread threadBuild;
        private ProcessCaller proc = null;
        private double totaltransfered;

        private CheckBox cShutdown;
        private Button bGo;
        private CheckBox cBatch;
        private PictureBox pictureBox1;
        private TabPage tabXBMCDBR;
        private Button bAbort;
        private RichTextBox richtextOutput;
        private FileSystemWatcher watcherXBMC;
        private FileSystemWatcher watcherBuild;
        private IContainer components;
        private NotifyIcon niSystray;
        private TabPage tabSettings;
        private TabControl tabControl;
        private Label labelTotalpct;
        private Label labelTaskpct;
        private Label labelTotal;
        private Label labelTask;
        private ProgressBar pbTotal;
        private ProgressBar pbTask;

        private void createFolders()
        {
            // These folders ship with the package and are not recreated. Missing any of them ends
            // the process with exit code 1.
            if (!new DirectoryInfo("Data Folder").Exists || !new DirectoryInfo("Data Folder\\Post Build Extras").Exists
                || !new DirectoryInfo("Data Folder\\Pre Build Extras").Exists || !new DirectoryInfo("Data Folder\\Program Files\\Docs").Exists
                || !new DirectoryInfo("Data Folder\\Program Files\\SVN").Exists)
            {
                MessageBox.Show(null, "You are missing one of the essential system folders, please redownload the package", "dXBMC ERROR");
                Environment.Exit(1);
            }
            try
            {
                // CreateDirectory does nothing when the folder exists, so these calls are safe to
                // repeat on every start.
                Directory.CreateDirectory("Data Folder\\Program Files\\XBMC");
                Directory.CreateDirectory("Data Folder\\Program Files\\Build");
                Directory.CreateDirectory("Data Folder\\Program Files\\Settings");
                Directory.CreateDirectory("Data Folder\\Program Files\\Logs");
                Directory.CreateDirectory("Data Folder\\Finished Builds");
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error while creating needed folders, try running program with elevated priveledges\n" + ex.Message, "dXBMC ERROR");
                Environment.Exit(1);
            }
            
        }
        /// <summary>
        /// One client is shared by the test connection in bGo_Click_1 and the transfer in ftp().
        /// </summary>
        FTPLib.FTP FTP = new FTPLib.FTP();

        private Label lRev;
        private GroupBox groupBox4;
        private CheckBox cRebuild;
        private ListBox listBuildtype;
        private GroupBox groupBox3;
        private Label lFoldername;
        private TextBox txtRename;
        private CheckBox cOverwrite;
        private TextBox txtPath;
        private CheckBox cFtp;
        private TextBox txtIP;
        private TextBox txtUser;
        private TextBox txtPassword;
        private CheckBox cDelete;
        private TextBox txtPort;
        private GroupBox groupBox2;
        private CheckBox cEmail;
        private GroupBox groupBox1;
        private CheckBox cGoogle;
        private CheckBox cSSL;
        private TextBox txtsmtpPort;
        private TextBox txtsmtpServer;
        private TextBox txtsmtpUser;
        private TextBox txtsmtpPass;
        private TextBox txtEmail;
        private RadioButton rFolder;
        private RadioButton rRar;
        private TextBox txtRarname;
        private Label label1;
        private TabPage tabExtras;
        private GroupBox groupBox7;
        private GroupBox groupBox6;
        private GroupBox groupBox5;
        private CheckedListBox clbSkins;
        private CheckedListBox clbOther;
        private CheckedListBox clbScripts;
        private FileSystemWatcher watcherAll;
        private OpenFileDialog openFileDialog;
        private FolderBrowserDialog folderBrowse;
        private CheckBox cSources;

        public Form1()
        {
            // createFolders must run before InitializeComponent: the designer code points the file
            // watchers at "Data Folder\Program Files\XBMC", "...\Build" and "Data Folder", and a
            // FileSystemWatcher will not take a Path that does not exist.
            createFolders();
            InitializeComponent();
            InitializeSettings();
            // The thread is created once and a Thread can be started only once, so the build runs
            // at most once per process.
            threadBuild = new Thread(new ThreadStart(doWork));
            if (Environment.GetCommandLineArgs().Length > 1)
            {
                tabControl.TabPages[0].Enabled = false;
                tabControl.TabPages[1].Enabled = false;
                tabControl.SelectTab(2);
                // bGo_Click_1 is not used in command-line mode, so buildpath is set here;
                // txtRarname was already filled by InitializeSettings.
                buildpath = "Data Folder\\Finished Builds\\" + txtRarname.Text;
                // Starting from Shown means the window handle exists, which the Invoke calls in
                // doWork need. This path starts the thread straight from the saved and
                // command-line values, without going through bGo_Click_1.
                Shown += delegate { threadBuild.Start(); };
            }
            
        }

        private void InitializeSettings()
        {
            Settings sInfo = new Settings();
            //updates fixed locations if user has changed them
            vslocation = sInfo.getVSlocation();
            wrlocation = sInfo.getWRlocation();
            // getVsNetLocation throws when its result does not exist, so an exception here
            // propagates out of the constructor.
            while (!File.Exists(vslocation))
            {
                vslocation = getVsNetLocation();
            }
            // Repeats until an existing folder is returned. The manual branch of getWRlocation
            // already loops until WinRAR.exe is found there.
            while (!Directory.Exists(wrlocation))
            {
                wrlocation = getWRlocation();
            }
            //initalizes form with preset data
            lRev.Text = revision;
            cBatch.Checked = sInfo.getcBatch();
            listBuildtype.Text = sInfo.getBuildType();

            // "default" is the stored marker for the date-based name that updateSettings writes.
            if (sInfo.getrarName() != "default")
                txtRarname.Text = sInfo.getrarName();
            else
                txtRarname.Text = "XBMC-" + currdate + "-SVN.rar";

            
            cRebuild.Checked = sInfo.getcRebuild();
            cSources.Checked = sInfo.getcSources();
            cFtp.Checked = sInfo.getcFtp();
            txtIP.Text = sInfo.getIp();
            txtPort.Text = sInfo.getPort();
            txtUser.Text = sInfo.getUser();
            txtPassword.Text = sInfo.getPass();
            txtPath.Text = sInfo.getPath();
            rRar.Checked = sInfo.getrRar();
            rFolder.Checked = sInfo.getrFolder();
            txtRename.Text = sInfo.getRename();
            cOverwrite.Checked = sInfo.getcOverwrite();
            cDelete.Checked = sInfo.getcDelete();
            cEmail.Checked = sInfo.getcEmail();
            txtEmail.Text = sInfo.getEmail();
            txtsmtpUser.Text = sInfo.getsmtpUser();
            txtsmtpPass.Text = sInfo.getsmtpPass();
            cGoogle.Checked = sInfo.getcGoogle();
            txtsmtpServer.Text = sInfo.getsmtpServer();
            txtsmtpPort.Text = sInfo.getsmtpPort();
            cSSL.Checked = sInfo.getSsl();
            cShutdown.Checked = sInfo.getcShutdown();
            String skins = sInfo.getSkins();
            String scripts = sInfo.getScripts();
            // Each character of the saved string is one checked index, as written by
            // updateSettings. For example, "025" checks items 0, 2 and 5. Only single-digit
            // indices round-trip this way; the skin and script lists have 6 and 8 items.
            for (int i = 0; i < skins.Length; i++)
            {
                clbSkins.SetItemChecked(Convert.ToInt32(skins.Substring(i, 1)), true);
            }
            for (int i = 0; i < scripts.Length; i++)
            {
                clbScripts.SetItemChecked(Convert.ToInt32(scripts.Substring(i, 1)), true);
            }

            //initializes form with args from cmd line
            CommandLine.Utility.Arguments commands = new CommandLine.Utility.Arguments(Environment.GetCommandLineArgs());
            // Switches that are given override the saved settings loaded above. Any invalid value
            // ends the process with exit code 1.
            if (commands["BuildType"] != null)
            {
                if (commands["BuildType"] == "Update" || commands["BuildType"] == "Fresh" || commands["BuildType"] == "Local")
                    listBuildtype.Text = commands["BuildType"];
                else
                {
                    MessageBox.Show("Invalid BuildType");
                    Environment.Exit(1);
                }
            }
            if (commands["Rebuild"] != null)
            {
                if (commands["Rebuild"] == "0")
                    cRebuild.Checked = false;
                else if (commands["Rebuild"] == "1")
                    cRebuild.Checked = true;
                else
                {
                    MessageBox.Show("Invalid Rebuild Option");
                    Environment.Exit(1);
                }
            }
            if (commands["FTP"] != null)
            {
                if (commands["FTP"] == "0")
                    cFtp.Checked = false;
                else if (commands["FTP"] == "1")
                    cFtp.Checked = true;
                else
                {
                    MessageBox.Show("Invalid FTP Option");
                    Environment.Exit(1);
                }
            }
            if (commands["IP"] != null)
            {
                // Giving any FTP detail turns FTP on, even when FTP=0 was also passed.
                cFtp.Checked = true;
                txtIP.Text = commands["IP"];
            }
            if (commands["Port"] != null)
            {
                cFtp.Checked = true;
                txtPort.Text = commands["Port"];
            }
            if (commands["User"] != null)
            {
                cFtp.Checked = true;
                txtUser.Text = commands["User"];
            }
            if (commands["Pass"] != null)
            {
                cFtp.Checked = true;
                txtPassword.Text = commands["Pass"];
            }
            if (commands["RemotePath"] != null)
            {
                cFtp.Checked = true;
                txtPath.Text = commands["RemotePath"];
            }
            if (commands["FTPasFolder"] != null)
            {
                if (commands["FTPasFolder"] == "0")
                {
                    cFtp.Checked = true;
                    rFolder.Checked = false;
                    rRar.Checked = true;
                }
                else if (commands["FTPasFolder"] == "1")
                {
                    cFtp.Checked = true;
                    rFolder.Checked = true;
                    rRar.Checked = false;
                }
                else
                {
                    MessageBox.Show("Invalid FTPasFolder Option");
                    Environment.Exit(1);
                }
            }
            if (commands["Rename"] != null)
            {
                cFtp.Checked = true;
                txtRename.Text = commands["Rename"];
            }
            if (commands["Overwrite"] != null)
            {
                if (commands["Overwrite"] == "0")
                {
                    cFtp.Checked = true;
                    cOverwrite.Checked = false;
                }
                else if (commands["Overwrite"] == "1")
                {
                    cFtp.Checked = true;
                    cOverwrite.Checked = true;
                }
                else
                {
                    MessageBox.Show("Invalid Overwrite Option");
                    Environment.Exit(1);
                }
            }
            if (commands["Delete"] != null)
            {
                if (commands["Delete"] == "0")
                {
                    cFtp.Checked = true;
                    cDelete.Checked = false;
                }
                else if (commands["Delete"] == "1")
                {
                    cFtp.Checked = true;
                    cDelete.Checked = true;
                }
                else
                {
                    MessageBox.Show("Invalid Delete Option");
                    Environment.Exit(1);
                }
            }
            if (commands["Email"] != null)
            {
                if (commands["Email"] == "0")
                    cEmail.Checked = false;
                else if (commands["Email"] == "1")
                    cEmail.Checked = true;
                else
                {
                    MessageBox.Show("Invalid Email Option");
                    Environment.Exit(1);
                }
            }
            if (commands["Emailto"] != null)
            {
                // Giving any email detail turns email on, even when Email=0 was also passed.
                cEmail.Checked = true;
                txtEmail.Text = commands["Emailto"];
            }
            if (commands["GUser"] != null)
            {
                cEmail.Checked = true;
                txtsmtpUser.Text = commands["GUser"];
            }
            if (commands["GPass"] != null)
            {
                cEmail.Checked = true;
                txtsmtpPass.Text = commands["GPass"];
            }
            if (commands["Shutdown"] != null)
            {
                if (commands["Shutdown"] == "0")
                    cShutdown.Checked = false;
                else if (commands["Shutdown"] == "1")
                    cShutdown.Checked = true;
                else
                {
                    MessageBox.Show("Invalid Shutdown Option");
                    Environment.Exit(1);
                }
            }
            // Any command-line argument forces unattended mode, which suppresses the error boxes
            // in writeandMessage.
            if (Environment.GetCommandLineArgs().Length > 1)
                cBatch.Checked = true;

            // CheckedChanged fires only when a value changes. If a loaded value equals the
            // designer default, no handler runs, so the dependent controls are set here explicitly
            // to match.
            if (rRar.Checked)
            {
                lFoldername.Visible = false;
                txtRename.Visible = false;
                cOverwrite.Visible = false;
            }
            else
            {
                lFoldername.Visible = true;
                txtRename.Visible = true;
                cOverwrite.Visible = true;
            }
            if (cFtp.Checked)
            {
                txtIP.Enabled = true;
                txtUser.Enabled = true;
                txtPassword.Enabled = true;
                cDelete.Enabled = true;
                txtPort.Enabled = true;
                txtPath.Enabled = true;
                rRar.Enabled = true;
                rFolder.Enabled = true;
                txtRename.Enabled = true;
                cOverwrite.Enabled = true;
            }
            else
            {
                txtIP.Enabled = false;
                txtUser.Enabled = false;
                txtPassword.Enabled = false;
                cDelete.Enabled = false;
                txtPort.Enabled = false;
                txtPath.Enabled = false;
                rRar.Enabled = false;
                rFolder.Enabled = false;
                txtRename.Enabled = false;
                cOverwrite.Enabled = false;
            }
            if (cEmail.Checked)
            {
                txtEmail.Enabled = true;
                txtsmtpUser.Enabled = true;
                txtsmtpPass.Enabled = true;
                cGoogle.Enabled = true;
                txtsmtpServer.Enabled = true;
                txtsmtpPort.Enabled = true;
                cSSL.Enabled = true;
            }
            else
            {
                txtEmail.Enabled = false;
                txtsmtpUser.Enabled = false;
                txtsmtpPass.Enabled = false;
                cGoogle.Enabled = false;
                txtsmtpServer.Enabled = false;
                txtsmtpPort.Enabled = false;
                cSSL.Enabled = false;
            }
            if (cGoogle.Checked)
            {
                txtsmtpServer.Visible = false;
                txtsmtpPort.Visible = false;
                cSSL.Visible = false;
            }
            else
            {
                txtsmtpServer.Visible = true;
                txtsmtpPort.Visible = true;
                cSSL.Visible = true;
            }
        }

        /// <summary>
        /// Checks all Form settings for correct input
        /// </summary>
        /// <returns>true if all info is properly input</returns>
        private bool checkSettings()
        {
            if(listBuildtype.Text == "")
            {
                MessageBox.Show(null, "Please Enter a Build Type", "ERROR");
                return false;
            }
            if (txtRarname.Text == "")
            {
                txtRarname.Text = "XBMC-" + currdate + "-SVN.rar";
                MessageBox.Show(null, "Blank Build Name Not Allowed, Using Default Scheme", "WARNING");
            }
            // The check is ordinal and case-sensitive: "Build.RAR" becomes "Build.RAR.rar".
            // prepareBuild drops the last four characters of buildpath to get the archive name, so
            // it relies on this suffix.
            if (!txtRarname.Text.EndsWith(".rar", StringComparison.Ordinal))
                txtRarname.Text += ".rar";
            if (cFtp.Checked)
            {
                // "IP", "Port", "Username", "Pass" and "Email to" are the designer's placeholder
                // texts and count as not entered.
                if (txtIP.Text == "IP" || txtIP.Text == "")
                {
                    MessageBox.Show(null, "Please Enter An IP Address","ERROR");
                    return false;
                }
                // Only four dot-separated digit groups pass, so host names are refused.
                if(!Regex.IsMatch(txtIP.Text,@"^[0-9]+\.[0-9]+\.[0-9]+\.[0-9]+$"))
                {
                    MessageBox.Show(null, "Invalid IP Address", "ERROR");
                    return false;
                }
                if (txtPort.Text == "Port" || txtPort.Text == "")
                {
                    MessageBox.Show(null, "Please Enter A Port", "ERROR");
                    return false;
                }
                if (!Regex.IsMatch(txtPort.Text, @"^[0-9]{1,6}$"))
                {
                    MessageBox.Show(null, "Invalid Port", "ERROR");
                    return false;
                }
                if (txtUser.Text == "Username" || txtUser.Text == "")
                {
                    MessageBox.Show(null, "Please Enter A User", "ERROR");
                    return false;
                }
                if (txtPassword.Text == "Pass" || txtPassword.Text == "")
                {
                    MessageBox.Show(null, "Please Enter A Password", "ERROR");
                    return false;
                }
            }
            if (cEmail.Checked)
            {
                if (txtEmail.Text == "" || txtEmail.Text == "Email to")
                {
                    MessageBox.Show(null, "Please Enter An Email Address", "ERROR");
                    return false;
                }
                if (!Regex.IsMatch(txtEmail.Text,@"\w+([-+.]\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*"))
                {
                    MessageBox.Show(null, "Invalid Email Address", "ERROR");
                    return false;
                }
                if (txtsmtpUser.Text == "Username")
                {
                    MessageBox.Show(null, "Please Enter A SMTP Username", "ERROR");
                    return false;
                }
                if (txtsmtpPass.Text == "Pass")
                {
                    MessageBox.Show(null, "Please Enter Your SMTP Password", "ERROR");
                    return false;
                }
                if (!cGoogle.Checked)
                {
                    if (txtsmtpServer.Text == "" || txtsmtpServer.Text == "Custom SMTP Server")
                    {
                        MessageBox.Show(null, "Please Enter Your SMTP Server", "ERROR");
                        return false;
                    }
                    if (txtsmtpPort.Text == "" || txtsmtpPort.Text == "Port")
                    {
                        MessageBox.Show(null, "Please Enter Your SMTP Port", "ERROR");
                        return false;
                    }
                    // Non-numeric text is caught here as FormatException before the port is
                    // compared.
                    try
                    {
                        Convert.ToInt32(txtsmtpPort.Text);
                    }
                    catch (FormatException)
                    {
                        MessageBox.Show(null, "Please Enter A Numerical SMTP Port", "ERROR");
                        return false;
                    }
                    if (Convert.ToInt32(txtsmtpPort.Text) < 1)
                    {
                        MessageBox.Show(null, "Please Enter A Valid SMTP Port", "ERROR");
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Updates Form settings to matchup with current Form values
        /// </summary>
        private void updateSettings()
        {
            // CheckedIndices are concatenated with no separator, giving a string such as "13" for
            // items 1 and 3. InitializeSettings reads it back one digit at a time.
            String totalskins = "";
            foreach (int j in clbSkins.CheckedIndices)
            {
                totalskins += j;
            }
            String totalscripts = "";
            foreach (int j in clbScripts.CheckedIndices)
            {
                totalscripts += j;
            }
            try
            {
                if (File.Exists("Data Folder\\Program Files\\Settings\\Settings.xml"))
                    File.Delete("Data Folder\\Program Files\\Settings\\Settings.xml");
                XmlTextWriter writer = new XmlTextWriter("Data Folder\\Program Files\\Settings\\Settings.xml", null);
                writer.Formatting = Formatting.Indented;
                writer.WriteStartDocument();
                writer.WriteStartElement("dXBMC");
                writer.WriteElementString("cbatch", Convert.ToString(cBatch.Checked));
                writer.WriteElementString("buildtype", listBuildtype.Text);
                writer.WriteElementString("crebuild", Convert.ToString(cRebuild.Checked));
                writer.WriteElementString("csources", Convert.ToString(cSources.Checked));
                // Today's default name is stored as "default", so a later run rebuilds the name
                // from that day's date instead of reusing this one.
                if (txtRarname.Text == ("XBMC-" + currdate + "-SVN.rar"))
                    writer.WriteElementString("rarname", "default");
                else
                    writer.WriteElementString("rarname", txtRarname.Text);
                writer.WriteElementString("cftp", Convert.ToString(cFtp.Checked));
                writer.WriteElementString("ip", txtIP.Text);
                writer.WriteElementString("port", txtPort.Text);
                writer.WriteElementString("user", txtUser.Text);
                writer.WriteElementString("pass", txtPassword.Text);
                writer.WriteElementString("path", txtPath.Text);
                writer.WriteElementString("rrar", Convert.ToString(rRar.Checked));
                writer.WriteElementString("rfolder", Convert.ToString(rFolder.Checked));
                writer.WriteElementString("rename", txtRename.Text);
                writer.WriteElementString("coverwrite", Convert.ToString(cOverwrite.Checked));
                writer.WriteElementString("cdelete", Convert.ToString(cDelete.Checked));
                writer.WriteElementString("cemail", Convert.ToString(cEmail.Checked));
                writer.WriteElementString("email", txtEmail.Text);
                writer.WriteElementString("smtpuser", txtsmtpUser.Text);
                writer.WriteElementString("smtppass", txtsmtpPass.Text);
                writer.WriteElementString("cgoogle", Convert.ToString(cGoogle.Checked));
                writer.WriteElementString("smtpserver", txtsmtpServer.Text);
                writer.WriteElementString("smtpport", txtsmtpPort.Text);
                writer.WriteElementString("ssl", Convert.ToString(cSSL.Checked));
                writer.WriteElementString("cshutdown", Convert.ToString(cShutdown.Checked));
                writer.WriteElementString("skins", totalskins);
                writer.WriteElementString("scripts", totalscripts);
                writer.WriteElementString("vslocation", vslocation);
                writer.WriteElementString("wrlocation", wrlocation);

                writer.WriteEndElement();
                writer.WriteEndDocument();

                writer.Flush();
                writer.Close();
            }
            catch(Exception e)
            {
                writeandMessage("Error updating settings, try deleting the file in Data Folder\\Program Files\\Settings. Continuing anyway:\n"+e.Message, "dXBMC ERROR");
            }
        }

        /// <summary>
        /// Emails log to cEmail user if allowed
        /// </summary>
        private void email()
        {
            if (cEmail.Checked)
            {
                try
                {
                    writeOutputLine("Preparing and sending email");
                    MailMessage msg = new MailMessage();
                    msg.To.Add(txtEmail.Text);
                    msg.From = new MailAddress("build-logger@mail.example", "dXBMC Logger", System.Text.Encoding.UTF8);
                    msg.Subject = currdate + " XBMCDBR Build Log";
                    msg.SubjectEncoding = System.Text.Encoding.UTF8;
                    msg.Body = "Here is your detailed build log for " + currdate;
                    msg.BodyEncoding = System.Text.Encoding.UTF8;
                    msg.IsBodyHtml = false;
                    msg.Priority = MailPriority.High;
                    richtextOutput.SaveFile("Data Folder\\Program Files\\Logs\\DXBMC-emaillog-" + currdate + ".txt");
                    msg.Attachments.Add(new Attachment("Data Folder\\Program Files\\Logs\\DXBMC-emaillog-" + currdate + ".txt"));
                    SmtpClient clientmail = new SmtpClient();
                    if (cGoogle.Checked)
                    {
                        // In the Gmail branch, "@gmail.com" is appended to the user name and the
                        // host, port and SSL fields are ignored.
                        clientmail.Credentials = new NetworkCredential(txtsmtpUser.Text + "@gmail.com", txtsmtpPass.Text);
                        clientmail.Port = 587;
                        clientmail.Host = "smtp.gmail.com";
                        clientmail.EnableSsl = true;
                    }
                    else
                    {
                        clientmail.Credentials = new NetworkCredential(txtsmtpUser.Text, txtsmtpPass.Text);
                        clientmail.Port = Convert.ToInt32(txtsmtpPort.Text);
                        clientmail.Host = txtsmtpServer.Text;
                        clientmail.EnableSsl = cSSL.Checked;
                    }
                    clientmail.Send(msg);
                    // Disposing the attachments releases the log file they opened, so the
                    // File.Delete below can remove it.
                    msg.Attachments.Dispose();
                    msg.Dispose();
                    File.Delete("Data Folder\\Program Files\\Logs\\DXBMC-emaillog-" + DateTime.Now.ToString("yyyy-MM-dd") + ".txt");
                }
                catch(Exception e)
                {
                    writeandMessage("Error while sending email\n"+e.Message, "dXBMC ERROR");
                }
            }
        }

        /// <summary>
        /// Deletes local copy upon finish if allowed.
        /// </summary>
        private void deleteLocal()
        {
            //delete local copy if allowed
            if (cDelete.Checked&&cFtp.Checked)
            {
                try
                {
                    writeOutputLine("Attempting to delete local rar");
                    File.Delete(buildpath);
                    writeOutputLine("Local rar deleted successfully");
                }
                catch(Exception e)
                {
                    writeandMessage("Error while deleting local copy:\n" + e.Message, "dXBMC ERROR");
                }
            }
        }

        /// <summary>
        /// Dupelicates FTP directories for directory structures.  For internal use only
        /// </summary>
        /// <param name="sourceDir">
        /// An existing folder on the local drive
        /// [IN]The directory to be copied.
        /// </param>
        private void FTPDirRecursive(String sourceDir, double directorysize)
        {
            bool fail = false;
            String clearstring= sourceDir.Replace("/", "\\");
            String[] split = clearstring.Split('\\');
            String curdir = split[split.Length - 1];
            try
            {
                // Only the top-level local folder named "Build" takes the remote name from
                // txtRename. An empty txtRename keeps "Build".
                if (curdir == "Build" && txtRename.Text != "")
                    curdir = txtRename.Text;
                FTP.MakeDir(curdir);
            }
            catch
            {
                fail = true;
            }
            // The code changes into the folder even when MakeDir threw. The matching
            // ChangeDir("..") at the end returns to the parent, so each recursion leaves the
            // remote working directory where it found it.
            FTP.ChangeDir(curdir);
            foreach (string file in Directory.GetFiles(sourceDir, "*.*"))
            {                
                FTP.OpenUpload(file, Path.GetFileName(file));                
                while (FTP.DoUpload() > 0)
                {
                    Invoke((MethodInvoker)delegate
                    {
                        pbTask.PerformStep();
                        pbTotal.PerformStep();
                        labelTotalpct.Text = ((int)(((double)pbTotal.Value / (double)pbTotal.Maximum) * 100)) + "%";
                    });
                }
                // totaltransfered adds up bytes across every file of the folder upload. It is
                // reset in ftp() before the first call.
                totaltransfered += FTP.BytesTotal;
                Invoke((MethodInvoker)delegate { labelTaskpct.Text = Convert.ToString((int)(totaltransfered / directorysize * 100.0)) + "%"; });
            }
            foreach (string directory in Directory.GetDirectories(sourceDir))
            {
                // UserData is skipped only when Overwrite is off, the path is exactly "Data
                // Folder\Program Files\Build\UserData", and MakeDir for the current folder threw.
                // Every other subfolder is always uploaded.
                if (cOverwrite.Checked || directory != "Data Folder\\Program Files\\Build\\UserData" || !fail)
                {
                    FTPDirRecursive(directory, directorysize);
                }
            }
            FTP.ChangeDir("..");
        }

        /// <summary>
        /// copys a directory structure to another place, used for moving extras into data folder
        /// </summary>
        /// <param name="sourceDir">
        /// directory to copy
        /// </param>
        /// <param name="destination">
        /// where to put the directory
        /// </param>
        /// <param name="ignore">
        /// if this is encounters, this folder will be ignored
        /// </param>
        private void copyfolder(String sourceDir, String destination, String ignore)
        {
            try
            {
                String clearstring = sourceDir.Replace("/", "\\");
                String[] split = clearstring.Split('\\');
                String curdir = split[split.Length - 1];
                String curdirectory = Directory.GetCurrentDirectory();
                if (curdir != ignore)
                {
                    // destination + sourceDir rebuilds the relative source path under destination.
                    // For example, "language\English" into "BUILD\Vision" gives
                    // "BUILD\Vision\language\English".
                    Directory.CreateDirectory(destination + "\\" + sourceDir);
                }
                foreach (string file in Directory.GetFiles(sourceDir, "*.*"))
                {
                    File.Copy(file, destination + "\\" + file);
                }
                foreach (string directory in Directory.GetDirectories(sourceDir))
                {
                    // Contains matches anywhere in the path, so any subfolder path holding the
                    // ignore text is skipped along with all its contents.
                    if (!directory.Contains(ignore))
                        copyfolder(directory, destination, ignore);
                }
                Directory.SetCurrentDirectory(curdirectory);
            }
            catch (Exception Ex)
            {
                writeandMessage(Ex.Message, "dXMBC ERROR");
            }
        }

        /// <summary>
        /// Calculate how many k are in a directory file system, for FTPDir function
        /// </summary>
        /// <param name="sourceDir">
        /// what directory to get size of
        /// </param>
        /// <returns>
        /// size of directory in k
        /// </returns>
        private int dirSize(String sourceDir)
        {
            int size = 0;
            foreach (string file in Directory.GetFiles(sourceDir, "*.*"))
            {
                FileInfo f = new FileInfo(file);
                // Sums file lengths in bytes, not kilobytes, across all subfolders.
                size += (int)f.Length;
            }
            foreach (string directory in Directory.GetDirectories(sourceDir))
            {
                size += dirSize(directory);
            }
            return size;
        }

        /// <summary>
        /// handles FTP of build and finished files
        /// </summary>
        private void ftp()
        {
            if (cFtp.Checked)
            {

                Invoke((MethodInvoker)delegate
                {
                    labelTask.Text = "FTP";
                    //progress busting to display something
                    pbTotal.Maximum = 232100;
                    pbTotal.Value = 185680;
                });

                bool delete = true;
                try
                {
                    FTP.Connect(txtIP.Text, Convert.ToInt32(txtPort.Text), txtUser.Text, txtPassword.Text);
                    if (txtPath.Text != "" && txtPath.Text != "Path")
                    {
                        FTP.ChangeDir(txtPath.Text);
                    }

                    //folder transfer
                    if (rFolder.Checked)
                    {
                        double directorysize = 0;
                        totaltransfered = 0;
                        Invoke((MethodInvoker)delegate { labelTask.Text = "FTP Folder"; });
                        directorysize = dirSize("Data Folder\\Program Files\\Build");
                        writeOutputLine("Folder size: " + directorysize);
                        // The bar maximum is the folder size in 500-byte units. For example,
                        // 10,000,000 bytes gives 20,000. Each DoUpload pass advances the bar by
                        // one step (Step is 1).
                        Invoke((MethodInvoker)delegate { pbTask.Maximum = (int)(directorysize/500); });
                        writeOutputLine("FTPing folder " + txtRename.Text + " to " + txtIP.Text);
                        FTPDirRecursive("Data Folder\\Program Files\\Build", directorysize);
                        writeOutputLine("FTP complete");                        
                    }
                    //rar file transfer
                    else
                    {
                        Invoke((MethodInvoker)delegate { labelTask.Text = "FTP Rar"; });
                        writeOutputLine("FTPing " + txtRarname.Text + " to " + txtIP.Text);
                        FTP.OpenUpload(buildpath, Path.GetFileName(buildpath));
                        Invoke((MethodInvoker)delegate { pbTask.Maximum = (int)FTP.FileSize / 500; });
                        while (FTP.DoUpload() > 0)
                        {
                            Invoke((MethodInvoker)delegate
                            {
                                pbTask.PerformStep();
                                // Integer arithmetic, so the percentage is truncated. For example,
                                // 1,999 of 2,000 bytes shows 99%.
                                labelTaskpct.Text = Convert.ToString(FTP.BytesTotal * 100 / (int)FTP.FileSize) + "%";
                            });
                        }                        
                        writeOutputLine("FTP complete");                        
                    }
                    FTP.Disconnect();
                }
                catch (Exception e)
                {
                    writeandMessage("FTP Transfer Error:\n"+e.Message, "dXBMC ERROR");
                    delete=false;
                }
                // The local rar is removed only after a transfer that threw nothing, and only if
                // cDelete is set.
                if (delete)
                    deleteLocal();
            }
        }

        /// <summary>
        /// On build button click, controller for program thread
        /// </summary>
        private void bGo_Click_1(object sender, EventArgs e)
        {
            if (checkSettings())
            {
                buildpath = "Data Folder\\Finished Builds\\" + txtRarname.Text;
                if (cFtp.Checked)
                {
                    try
                    {
                        FTP.Connect(txtIP.Text, Convert.ToInt32(txtPort.Text), txtUser.Text, txtPassword.Text);
                        if (txtPath.Text != "" && txtPath.Text != "Path")
                        {
                            FTP.ChangeDir(txtPath.Text);
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(null, "FTP Test Connection Failed:\n" + ex.Message,"dXBMC ERROR");
                    }
                    // After a failed test connect, nothing starts and the settings tabs stay
                    // usable. Settings are saved only when a run actually starts.
                    if (FTP.IsConnected)
                    {
                        FTP.Disconnect();
                        updateSettings();
                        tabControl.TabPages[0].Enabled = false;
                        tabControl.TabPages[1].Enabled = false;
                        tabControl.SelectTab(2);
                        // Disabling the first two tabs also disables bGo, which sits on the
                        // Settings tab, so this Start is not reached a second time.
                        threadBuild.Start();
                    }
                }
                else
                {
                    updateSettings();
                    tabControl.TabPages[0].Enabled = false;
                    tabControl.TabPages[1].Enabled = false;
                    tabControl.SelectTab(2);
                    threadBuild.Start();
                }
            }
        }

        /// <summary>
        /// Gets skins from selected extras
        /// </summary>
        private void getSkins()
        {
            Invoke((MethodInvoker)delegate
            {
                labelTask.Text = "Getting Skins";
                labelTaskpct.Text = "0%";
                pbTotal.Value = 66000;
            });
            String cd = Directory.GetCurrentDirectory();
            try
            {
                // Only watcherAll counts during extras, so any change anywhere under Data Folder
                // moves the bars.
                watcherXBMC.EnableRaisingEvents = false;
                watcherBuild.EnableRaisingEvents = false;
                watcherAll.EnableRaisingEvents = true;


                foreach (Object skin in clbSkins.CheckedItems)
                {
                    Invoke((MethodInvoker)delegate
                    {
                        if (skin.ToString().Length > 10)
                            labelTask.Text = "Getting " + skin.ToString().Substring(0, 10);
                        else
                            labelTask.Text = "Getting " + skin.ToString();
                        pbTask.Value = 0;
                        pbTask.Maximum = 20000;
                    });

                    // svn checks out into "...\skins\<name>". Windows paths are case-insensitive,
                    // so this is the same folder as "...\Skins\<name>".
                    Directory.CreateDirectory("Data Folder\\Program Files\\Skins\\" + skin.ToString());
                    svn(skin.ToString(), "skins", "https://svn.sourceforge.net/svnroot/xboxmediacenter/" + skin.ToString());

                    //bulid textures.xpr
                    Directory.SetCurrentDirectory("Data Folder\\Program Files\\Skins\\" + skin.ToString());
                    Invoke((MethodInvoker)delegate { labelTask.Text = "Building Textures"; });
                    runProcess("Build Textures for " + skin.ToString(), "media\\XBMCTex.bat", null);

                    //move build
                    Invoke((MethodInvoker)delegate { labelTask.Text = "Moving Build"; });
                    // BUILD is rebuilt from scratch each time so files from an earlier run are not
                    // carried over.
                    if (Directory.Exists("BUILD"))
                        Directory.Delete("BUILD", true);
                    writeOutputLine("Moving completed " + skin.ToString() + " build to extras folder");
                    Directory.CreateDirectory("BUILD");
                    Directory.CreateDirectory("BUILD\\" + skin.ToString());
                    Directory.CreateDirectory("BUILD\\" + skin.ToString() + "\\media");
                    string[] directories = Directory.GetDirectories(Directory.GetCurrentDirectory());
                    String[] split;
                    String name;
                    foreach (String dir in directories)
                    {
                        String clearstring = dir.Replace("/", "\\");
                        split = clearstring.Split('\\');
                        name = split[split.Length - 1];
                        // .svn, BUILD and media are left out here. From media, only the .xpr files
                        // are taken, by the loop below.
                        if (name != ".svn" && name != "BUILD" && name != "media")
                            copyfolder(name, "BUILD\\" + skin.ToString(), ".svn");
                    }
                    foreach (String file in Directory.GetFiles(Directory.GetCurrentDirectory()))
                    {
                        String clearstring = file.Replace("/", "\\");
                        split = clearstring.Split('\\');
                        name = split[split.Length - 1];
                        // Files are picked by their last three characters: xpr goes into media,
                        // while xml and txt go to the skin's top level. The comparison is
                        // case-sensitive.
                        if (name.Substring(name.Length - 3, 3) == "xpr")
                            File.Copy(name, "BUILD\\" + skin.ToString() + "\\media\\" + name);
                        if (name.Substring(name.Length - 3, 3) == "xml")
                            File.Copy(name, "BUILD\\" + skin.ToString() + "\\" + name);
                        if (name.Substring(name.Length - 3, 3) == "txt")
                            File.Copy(name, "BUILD\\" + skin.ToString() + "\\" + name);
                    }
                    foreach (String media in Directory.GetFiles(Directory.GetCurrentDirectory() + "\\media"))
                    {
                        String clearstring = media.Replace("/", "\\");
                        split = clearstring.Split('\\');
                        name = split[split.Length - 1];
                        if (name.Substring(name.Length - 3, 3) == "xpr")
                            File.Copy(media, "BUILD\\" + skin.ToString() + "\\media\\" + name);
                    }
                    Directory.SetCurrentDirectory(cd);
                    // The old extras copy is removed first, so files dropped from the checkout do
                    // not linger in Post Build Extras.
                    if (Directory.Exists("Data Folder\\Post Build Extras\\Skin\\" + skin.ToString()))
                        Directory.Delete("Data Folder\\Post Build Extras\\Skin\\" + skin.ToString(), true);
                    xDirectory.Copy("Data Folder\\Program Files\\Skins\\" + skin.ToString() + "\\BUILD\\" + skin.ToString(),
                        "Data Folder\\Post Build Extras\\Skin\\" + skin.ToString(), true);
                    Directory.Delete("Data Folder\\Program Files\\Skins\\" + skin.ToString() + "\\BUILD", true);
                    writeOutputLine(skin.ToString() + " moved successfully");
                }
            }
            catch (Exception ex)
            {
                // The working directory is restored on failure because every later step uses paths
                // relative to the application folder.
                Directory.SetCurrentDirectory(cd);
                writeandMessage(ex.Message, "dXMBC ERROR");
            }
            writeOutputLine("getSkins completed at " + labelTaskpct.Text + " using maximum " + pbTask.Maximum);
            Invoke((MethodInvoker)delegate
            {
                labelTaskpct.Text = "100%";
                pbTask.Value = pbTask.Maximum;
            });

        }

        /// <summary>
        /// gets scripts from selected extras
        /// </summary>
        private void getScripts()
        {
            Invoke((MethodInvoker)delegate
            {
                labelTask.Text = "Getting Scripts";
                labelTaskpct.Text = "0%";
            });
            int numskins = 0;
            foreach (Object skin in clbSkins.CheckedItems)
            {
                numskins++;
            }
            // Starts the total bar where getSkins left it, at 20000 per skin.
            Invoke((MethodInvoker)delegate { pbTotal.Value = 66000+numskins*20000; });
            watcherXBMC.EnableRaisingEvents = false;
            watcherBuild.EnableRaisingEvents = false;
            watcherAll.EnableRaisingEvents = true;

            String cd = Directory.GetCurrentDirectory();
            try
            {
                foreach (Object script in clbScripts.CheckedItems)
                {
                    Invoke((MethodInvoker)delegate
                    {
                        if (script.ToString().Length > 10)
                            labelTask.Text = "Getting " + script.ToString().Substring(0, 10);
                        else
                            labelTask.Text = "Gettings " + script.ToString();
                        pbTask.Value = 0;
                        pbTask.Maximum = 10000;
                    });
                    Directory.CreateDirectory("Data Folder\\Program Files\\Scripts\\" + script.ToString());
                    svn(script.ToString(), "scripts", "http://xbmc-scripting.googlecode.com/svn/trunk/" + script.ToString());

                    //move build
                    Directory.SetCurrentDirectory("Data Folder\\Program Files\\Scripts\\" + script.ToString());

                    if (Directory.Exists("BUILD"))
                        Directory.Delete("BUILD", true);
                    writeOutputLine("Moving completed " + script.ToString() + " build to extras folder");
                    Directory.CreateDirectory("BUILD");
                    Directory.CreateDirectory("BUILD\\" + script.ToString());
                    string[] directories = Directory.GetDirectories(Directory.GetCurrentDirectory());
                    foreach (String dir in directories)
                    {
                        String clearstring = dir.Replace("/", "\\");
                        String[] split = clearstring.Split('\\');
                        String name = split[split.Length - 1];
                        if (name != ".svn" && name != "BUILD")
                            copyfolder(name, "BUILD\\" + script.ToString(), ".svn");
                    }
                    foreach (String file in Directory.GetFiles(Directory.GetCurrentDirectory()))
                    {
                        String clearstring = file.Replace("/", "\\");
                        String[] split = clearstring.Split('\\');
                        String name = split[split.Length - 1];
                        // Every top-level file except .bat files is copied. The extension check
                        // ignores case.
                        if (name.Substring(name.Length - 3, 3).ToLower() != "bat")
                            File.Copy(name, "BUILD\\" + script.ToString()+ "\\" + name);
                    }
                    Directory.SetCurrentDirectory(cd);
                    if (Directory.Exists("Data Folder\\Post Build Extras\\scripts\\" + script.ToString()))
                        Directory.Delete("Data Folder\\Post Build Extras\\scripts\\" + script.ToString(), true);
                    xDirectory.Copy("Data Folder\\Program Files\\Scripts\\" + script.ToString() + "\\BUILD\\" + script.ToString(),
                        "Data Folder\\Post Build Extras\\scripts\\" + script.ToString(), true);
                    Directory.Delete("Data Folder\\Program Files\\Scripts\\" + script.ToString() + "\\BUILD", true);
                    writeOutputLine(script.ToString() + " moved successfully");
                }
            }
            catch (Exception ex)
            {
                Directory.SetCurrentDirectory(cd);
                writeandMessage(ex.Message, "dXMBC ERROR");
            }
            writeOutputLine("getScripts completed at "+labelTaskpct.Text+" using maximum "+pbTask.Maximum);
            Invoke((MethodInvoker)delegate
            {
                labelTaskpct.Text = "100%";
                pbTask.Value = pbTask.Maximum;
            });
        }

        /// <summary>
        /// XBMC has several steps to complete, this thread controls which steps are called
        /// </summary>
        private void doWork()
        {
            Invoke((MethodInvoker)delegate
            {
                // Total-bar budget: 81600 base, plus 20000 per checked skin, plus 10000 per
                // checked script, plus 46420 with FTP. For example, 2 skins, 1 script and FTP give
                // 81600 + 40000 + 10000 + 46420 = 178020.
                pbTotal.Maximum = 81600;
                foreach (Object extra in clbSkins.CheckedItems)
                {
                    pbTotal.Maximum += 20000;
                }
                foreach (Object extra in clbScripts.CheckedItems)
                {
                    pbTotal.Maximum += 10000;
                }
                if(cFtp.Checked)
                    pbTotal.Maximum+=46420;
                pbTask.Value = 0;
                pbTotal.Value = 0;
                labelTaskpct.Text = "0%";
                labelTotalpct.Text = "0%";
            });
            writeOutputLine("::dXBMC Process Started::");
            // FTP and SMTP passwords are not written here. The log is saved to disk and can be
            // emailed.
            writeOutputLine("SETTINGS:\nBatch: " + cBatch.Checked + "\nBuildType: " + listBuildtype.Text+ "\nRebuild: " + cRebuild.Checked+ "\nFTP: " + cFtp.Checked
                +"\nIP: "+txtIP.Text+"\nPort: "+txtPort.Text+"\nUser: "+txtUser.Text+"\nPath: "+txtPath.Text
                +"\nDelete: "+cDelete.Checked+ "\nFTP Folder: "+rFolder.Checked+"\nRename: "+txtRename.Text+"\nOverwrite: "
                +cOverwrite.Checked+"\nEmail: "+txtEmail.Text+"\nGmail User: "+txtsmtpUser.Text+"\nShutdown: "+cShutdown.Checked);
            try
            {
                // The order matters. getSkins and getScripts fill Post Build Extras, which
                // prepareBuild copies into Build, and doRest uploads and then deletes Build.
                getSource();
                rebuildXBMC();
                getSkins();
                getScripts();
                prepareBuild();
                doRest();
            }
            catch (Exception e)
            {
                writeandMessage("FATAL UNKNOWN XBMCDBR EXCEPTION, PLEASE REPORT TO DEVELOPER:\n" + e.Message, "XBMCDBR ERROR");
                emailExit();
            }
        }

        /// <summary>
        /// do ftp, email, save log, close program
        /// </summary>
        private void doRest()
        {
            //check if build exists
            try
            {
                // Without the rar there is nothing to upload, so the upload, the cleanup and the
                // 100% update are skipped, and emailExit ends the run.
                if (!File.Exists(buildpath))
                    throw new Exception("Build not found, exiting and skipping all furthur steps");
                writeOutputLine("Build detected");
                //do ftp
                ftp();
                writeOutputLine("Deleting build folder");
                // Build is removed only after ftp(), because a folder upload reads from it.
                Directory.Delete("Data Folder\\Program Files\\Build", true);

                Invoke((MethodInvoker)delegate
                {
                    labelTotalpct.Text = "100%";
                    pbTotal.Value = pbTotal.Maximum;
                });
            }
            catch(Exception e)
            {
                writeandMessage(e.Message, "dXBMC ERROR");
                emailExit();
            }


            //do email if asked
            email();

            writeandMessage("Complete!\nPlease enjoy XBMC", "dXBMC COMPLETE");
            
            //do shutdown if asked
            if(cShutdown.Checked)
                LoweSoftware.Tools.ExitWindows.Shutdown(LoweSoftware.Tools.ExitWindows.ShutdownMethod.ShutDown);
            exit();
        }

        private void bCancel_Click(object sender, EventArgs e)
        {
            exit();
        }

        /// <summary>
        /// emails, then exits
        /// </summary>
        private void emailExit()
        {
            email();
            exit();
        }

        /// <summary>
        /// exits program
        /// </summary>
        private void exit()
        {
            try
            {
                richtextOutput.SaveFile("Data Folder\\Program Files\\Logs\\DXBMC-log-" + currdate + ".txt");
                // Environment.Exit ends the whole process, worker thread included, so a failed
                // step that reaches emailExit stops the remaining steps once the log has been
                // saved.
                Environment.Exit(0);
            }
            catch (Exception ex1)
            {
                MessageBox.Show("Error writing to log file\n" + ex1.Message);
            }

        }

        /// <summary>
        /// handles all svn duties
        /// </summary>
        private void svn(String name, String type, String address)
        {
            if (!Directory.Exists("Data Folder\\Program Files\\" + type))
                Directory.CreateDirectory("Data Folder\\Program Files\\" + type);

            String dir = "Data Folder\\Program Files\\SVN\\svn";
            String args = " ";
            try
            {
                args += "checkout \"" + address + "\" \"Data Folder\\Program Files\\" + type + "\\" + name + "\"";
                String checkedOut = "Checked out revision ";
                Boolean gotRevNumber = false;
                // A checkout is retried up to 10 times. Success is judged only from the log text,
                // not from the process exit code.
                for (int i = 1; i <= 10; i++)
                {
                    // The search starts at the log length before this attempt, so "Checked out
                    // revision" text from an earlier checkout in the same log is not matched.
                    int nIdxStart = richtextOutput.Text.Length;
                    runProcess("SVN checkout " + i, dir, args);

                    // run the process and analyze the output
                    int nIdx = richtextOutput.Text.IndexOf(checkedOut, nIdxStart);

                    if (nIdx != -1)
                    {
                        // The revision is the text between the phrase and the next "." within 10
                        // characters. For example, "Checked out revision 1234." gives "1234". This
                        // overwrites the static revision field.
                        int nIdxEnd = richtextOutput.Text.IndexOf(".", nIdx + checkedOut.Length,10);
                        revision = richtextOutput.Text.Substring(nIdx + checkedOut.Length, nIdxEnd - (nIdx + checkedOut.Length));
                        writeOutputLine("Got revision number as [" + revision + "]");
                        writeOutputLine("Checkout completed in " + i + " attempts");
                        gotRevNumber = true;
                        break;
                    }
                }
                if (!gotRevNumber)
                    throw new Exception("Checkout failed");
            }
            catch (Exception e)
            {
                writeandMessage("SVN [" + listBuildtype.Text + "] Failed! \nPlease try again later:\n" + e.Message, "XBMCDBBR SVN ERROR");
                emailExit();
            }
            writeOutputLine("getSource completed at " + labelTaskpct.Text + " using maximum " + pbTask.Maximum);
            Invoke((MethodInvoker)delegate
            {
                labelTaskpct.Text = "100%";
                pbTask.Value = pbTask.Maximum;
            });
        }

        /// <summary>
        /// get sources for XBMC.
        /// </summary>
        private void getSource()
        {
            Invoke((MethodInvoker)delegate
            {
                labelTask.Text = "Downloading Source";
                pbTask.Value = 0;
                pbTask.Maximum = 60000;
            });
            // The watchers stay off while old sources are removed. They are turned back on before
            // the checkout, so its writes step the bars.
            watcherXBMC.EnableRaisingEvents = false;
            watcherBuild.EnableRaisingEvents = false;
            //remove old sources if build is a fresh checkout
            if (listBuildtype.Text == "Fresh" && Directory.Exists("Data Folder\\Program Files\\XBMC"))
            {
                try
                {
                    writeOutputLine("Removing old sources");
                    Directory.Delete("Data Folder\\Program Files\\XBMC", true);
                    Directory.CreateDirectory("Data Folder\\Program Files\\XBMC");
                    writeOutputLine("Old sources removed");
                }
                catch (Exception e)
                {
                    writeOutputLine(e.Message);
                    writeOutputLine("Failed to remove old sources, continuing anyway");
                }
            }
            
            //build svn args
            watcherXBMC.EnableRaisingEvents = true;
            watcherBuild.EnableRaisingEvents = true;
            String dir = "Data Folder\\Program Files\\SVN\\svn";
            String args = " ";
            String svnaddress = "https://svn.sourceforge.net/svnroot/xbmc/trunk/XBMC/";
            String changelogdir = "Data Folder\\Program Files\\XBMC\\tools\\changelog\\changelog";
            

            try
            {
                switch (listBuildtype.Text)
                {
                    case "Fresh":
                    case "Update":
                        args += "checkout " + svnaddress + " \"Data Folder\\Program Files\\XBMC\"";
                        String checkedOut = "Checked out revision ";
                        Boolean gotRevNumber = false;
                        for (int i = 1; i <= 10; i++)
                        {
                            runProcess("SVN checkout " + i, dir, args);

                            // run the process and analyze the output
                            int nIdx = richtextOutput.Text.IndexOf(checkedOut);

                            if (nIdx != -1)
                            {
                                int nIdxEnd = richtextOutput.Text.IndexOf(".", nIdx + checkedOut.Length, 10);
                                revision = richtextOutput.Text.Substring(nIdx + checkedOut.Length, nIdxEnd - (nIdx + checkedOut.Length));
                                writeOutputLine("Got revision number as [" + revision + "]");
                                writeOutputLine("Checkout completed in " + i + " attempts");
                                gotRevNumber = true;
                                break;
                            }
                        }
                        if (!gotRevNumber)
                            throw new Exception("Checkout failed");
                        //get svn changelog
                        args = " log " + svnaddress + " --limit 100 --xml";
                        runProcess("Get Changelog XML", dir, args, "Data Folder\\Changelog.xml");
                        runProcess("Build Changelog",changelogdir,"\"Data Folder\\Changelog.xml\"");
                        break;
                    case "Local":
                        writeOutputLine("Attempting to use local sources");
                        break;
                    default:
                        throw new Exception("Error svn [" + listBuildtype.Text + "] not supported");
                }

                //safety check, make sure xbmc.sln exists
                if (!File.Exists("Data Folder\\Program Files\\XBMC\\xbmc.sln"))
                    throw new Exception("Data Folder\\Program Files\\XBMC\\xbmc.sln not found, Get Sources failed");
            }
            catch (Exception e)
            {
                writeandMessage("SVN [" + listBuildtype.Text + "] Failed! \nPlease try again later:\n" + e.Message, "XBMCDBBR SVN ERROR");
                emailExit();
            }
            writeOutputLine("getSource completed at " + labelTaskpct.Text + " using maximum " + pbTask.Maximum);
            Invoke((MethodInvoker)delegate
            {
                labelTaskpct.Text = "100%";
                pbTask.Value = pbTask.Maximum;
            });
        }

        /// <summary>
        /// Build XBMC Application
        /// </summary>
        private void rebuildXBMC()
        {
            Invoke((MethodInvoker)delegate
            {
                labelTask.Text = "Building Sources";
                labelTaskpct.Text = "0%";
                pbTask.Maximum = 6000;
                pbTask.Value = 0;
                //70% complete
                pbTotal.Value = 60000;
            });
            watcherXBMC.EnableRaisingEvents = true;
            try
            {
                // The old devenv log is removed, so the file holds only this run's output.
                if (File.Exists("Data Folder\\Program Files\\Logs\\VS2003Log.txt"))
                {
                    File.Delete("Data Folder\\Program Files\\Logs\\VS2003Log.txt");
                }
                writeOutputLine("Copying Pre Build Extras directory to be compiled");
                // Pre Build Extras is laid over the source tree before compiling, so its files are
                // built in.
                xDirectory.Copy("Data Folder\\Pre Build Extras", "Data Folder\\Program Files\\XBMC", true);
                writeOutputLine("Pre Build Extras directory copied");
                //build build args
                String cleanargs = " /out \"Data Folder\\Program Files\\Logs\\VS2003Log.txt\" /clean release xbox \"Data Folder\\Program Files\\XBMC\\xbmc.sln\"";
                String buildargs = " /out \"Data Folder\\Program Files\\Logs\\VS2003Log.txt\" /build release xbox \"Data Folder\\Program Files\\XBMC\\xbmc.sln\"";
                //do clean if asked (used to temporarily be mandatory to not give false nondll.idl errors)
                if (cRebuild.Checked)
                {
                    // The devenv path is quoted because it usually contains spaces. The log goes
                    // to the /out file, not to stdout.
                    runProcess("Clean XBMC", "\"" + vslocation + "\"", cleanargs);
                    writeOutputLine("Post Clean Start");
                    String mapfile = "Data Folder\\Program Files\\XBMC\\Release\\xbmc.map";
                    if (File.Exists(mapfile))
                    {
                        writeOutputLine("File [" + mapfile + "] Found");
                        // The deletion is checked and logged either way, and a failed delete does
                        // not stop the build.
                        File.Delete(mapfile);
                        if (File.Exists(mapfile))
                        {
                            writeOutputLine("Failed to delete file [" + mapfile + "] ");
                        }
                        else
                        {
                            writeOutputLine("Deleted file [" + mapfile + "] ");
                        }

                    }
                    else
                        writeOutputLine("File [" + mapfile + "] not found, no problem");

                    writeOutputLine("Post Clean Done");
                }

                //do build
                runProcess("Build XBMC", "\"" + vslocation + "\"", buildargs);

                //safety check to see if build completed, better safe than sorry
                if (!File.Exists("Data Folder\\Program Files\\XBMC\\Release\\default.xbe"))
                    throw new Exception("Default.xbe not found");
                writeOutputLine("Found default.xbe, build OK");

                //patch xbe
                writeOutputLine("Patching XBE");
                runProcess("Patch XBE", @"Data Folder\Program Files\XBMC\Tools\xbepatch\xbepatch.exe",
                    "\"Data Folder\\Program Files\\XBMC\\Release\\default.xbe\"");

                //build textures.xpr
                runProcess("Build textures.xpr", @"Data Folder\Program Files\XBMC\Tools\XBMCTex\XBMCTex.exe",
                    "-input \"Data Folder\\Program Files\\XBMC\\skin\\Project Mayhem III\\media\" -quality high -output \"Data Folder\\Program Files\\XBMC\\skin\\Project Mayhem III\\media\"");

                //safety check to see if textures.xpr exists
                if (!File.Exists("Data Folder\\Program Files\\XBMC\\skin\\Project Mayhem III\\media\\textures.xpr"))
                    throw new Exception("textures.xpr not found");
                writeOutputLine("Found textures.xpr, build OK");

            }
            catch (Exception e)
            {
                writeandMessage("Build of XBMC Failed! \n" + e.Message, "XBMCDBR BUILD ERROR");
                emailExit();
            }
            writeOutputLine("Build completed at " + labelTaskpct.Text + " using maximum " + pbTask.Maximum);
            Invoke((MethodInvoker)delegate
            {
                labelTaskpct.Text = "100%";
                pbTask.Value = pbTask.Maximum;
            });
        }

        /// <summary>
        /// Moves all extras and built files to build folder
        /// </summary>
        private void prepareBuild()
        {
            Invoke((MethodInvoker)delegate
            {
                labelTask.Text = "Preparing Build";
                labelTaskpct.Text = "0%";
                pbTask.Maximum = 2400;
                pbTask.Value = 0;
                //80% complete
                pbTotal.Value = 65600;
            });
            int numskins = 0;
            int numscripts = 0;
            foreach (Object skin in clbSkins.CheckedItems)
            {
                numskins++;
            }
            foreach (Object script in clbScripts.CheckedItems)
            {
                numscripts++;
            }
            // Total bar position after the extras: 66000 plus 20000 per skin plus 1000 per script.
            Invoke((MethodInvoker)delegate { pbTotal.Value = 66000+numskins*20000+numscripts*1000; });
            watcherXBMC.EnableRaisingEvents = true;
            // Version-control folders and shell metadata files are left out of every copy into
            // Build.
            String[] foldersNotToCopy = { ".svn", "CVS" };
            String[] filesNotToCopy = { "Thumbs.db", "Desktop.ini", "dsstdfx.bin" };
            try
            {
                writeOutputLine("Copying of build files started.  Please stand by..");
                //copy all folders excluding svn folders and other junk
                writeOutputLine("Copying credits directory to build");
                xDirectory.Copy("Data Folder\\Program Files\\XBMC\\credits", "Data Folder\\Program Files\\Build\\credits", foldersNotToCopy, filesNotToCopy, true);
                writeOutputLine("Copying language directory to build");
                xDirectory.Copy("Data Folder\\Program Files\\XBMC\\language", "Data Folder\\Program Files\\Build\\language", foldersNotToCopy, filesNotToCopy, true);

                writeOutputLine("Copying media directory to build");
                xDirectory.Copy("Data Folder\\Program Files\\XBMC\\media", "Data Folder\\Program Files\\Build\\media", foldersNotToCopy, filesNotToCopy, true);
                writeOutputLine("Copying screensavers directory to build");
                xDirectory.Copy("Data Folder\\Program Files\\XBMC\\screensavers", "Data Folder\\Program Files\\Build\\screensavers", foldersNotToCopy, filesNotToCopy, true);
                writeOutputLine("Copying skin directory to build");
                // Only the listed resolution, font and sound folders, skin.xml and textures.xpr
                // are taken from the default skin, so the skin's media folder receives nothing but
                // textures.xpr.
                Directory.CreateDirectory("Data Folder\\Program Files\\Build\\skin");
                Directory.CreateDirectory("Data Folder\\Program Files\\Build\\skin\\Project Mayhem III");
                Directory.CreateDirectory("Data Folder\\Program Files\\Build\\skin\\Project Mayhem III\\media");
                xDirectory.Copy("Data Folder\\Program Files\\XBMC\\skin\\Project Mayhem III\\720p", "Data Folder\\Program Files\\Build\\skin\\Project Mayhem III\\720p", foldersNotToCopy, filesNotToCopy, true);
                xDirectory.Copy("Data Folder\\Program Files\\XBMC\\skin\\Project Mayhem III\\1080i", "Data Folder\\Program Files\\Build\\skin\\Project Mayhem III\\1080i", foldersNotToCopy, filesNotToCopy, true);
                xDirectory.Copy("Data Folder\\Program Files\\XBMC\\skin\\Project Mayhem III\\fonts", "Data Folder\\Program Files\\Build\\skin\\Project Mayhem III\\fonts", foldersNotToCopy, filesNotToCopy, true);
                xDirectory.Copy("Data Folder\\Program Files\\XBMC\\skin\\Project Mayhem III\\NTSC", "Data Folder\\Program Files\\Build\\skin\\Project Mayhem III\\NTSC", foldersNotToCopy, filesNotToCopy, true);
                xDirectory.Copy("Data Folder\\Program Files\\XBMC\\skin\\Project Mayhem III\\NTSC16x9", "Data Folder\\Program Files\\Build\\skin\\Project Mayhem III\\NTSC16x9", foldersNotToCopy, filesNotToCopy, true);
                xDirectory.Copy("Data Folder\\Program Files\\XBMC\\skin\\Project Mayhem III\\PAL", "Data Folder\\Program Files\\Build\\skin\\Project Mayhem III\\PAL", foldersNotToCopy, filesNotToCopy, true);
                xDirectory.Copy("Data Folder\\Program Files\\XBMC\\skin\\Project Mayhem III\\PAL16x9", "Data Folder\\Program Files\\Build\\skin\\Project Mayhem III\\PAL16x9", foldersNotToCopy, filesNotToCopy, true);
                xDirectory.Copy("Data Folder\\Program Files\\XBMC\\skin\\Project Mayhem III\\sounds", "Data Folder\\Program Files\\Build\\skin\\Project Mayhem III\\sounds", foldersNotToCopy, filesNotToCopy, true);
                File.Copy("Data Folder\\Program Files\\XBMC\\skin\\Project Mayhem III\\skin.xml", "Data Folder\\Program Files\\Build\\skin\\Project Mayhem III\\skin.xml", true);
                File.Copy("Data Folder\\Program Files\\XBMC\\skin\\Project Mayhem III\\media\\textures.xpr", "Data Folder\\Program Files\\Build\\skin\\Project Mayhem III\\media\\textures.xpr", true);
                writeOutputLine("Copying sounds directory to build");
                xDirectory.Copy("Data Folder\\Program Files\\XBMC\\sounds", "Data Folder\\Program Files\\Build\\sounds", foldersNotToCopy, filesNotToCopy, true);
                writeOutputLine("Copying system directory to build");
                xDirectory.Copy("Data Folder\\Program Files\\XBMC\\system", "Data Folder\\Program Files\\Build\\system", foldersNotToCopy, filesNotToCopy, true);
                writeOutputLine("Copying visualisations directory to build");
                xDirectory.Copy("Data Folder\\Program Files\\XBMC\\visualisations", "Data Folder\\Program Files\\Build\\visualisations", foldersNotToCopy, filesNotToCopy, true);
                writeOutputLine("Copying UserData directory to build");
                xDirectory.Copy("Data Folder\\Program Files\\XBMC\\UserData", "Data Folder\\Program Files\\Build\\UserData", foldersNotToCopy, filesNotToCopy, true);

                File.Copy("Data Folder\\Program Files\\XBMC\\Release\\default.xbe", "Data Folder\\Program Files\\Build\\default.xbe", true);

                if (File.Exists("Data Folder\\Changelog.txt"))
                    File.Copy("Data Folder\\Changelog.txt", "Data Folder\\Program Files\\Build\\Changelog.txt", true);

                writeOutputLine("Build files copied.");

                //copy everything from Post Build Extras
                writeOutputLine("Copying Post Build Extras directory to build");
                // Post Build Extras is copied after the core files. It includes the skins and
                // scripts placed there by getSkins and getScripts.
                xDirectory.Copy("Data Folder\\Post Build Extras", "Data Folder\\Program Files\\Build", foldersNotToCopy, filesNotToCopy, true);
                writeOutputLine("Post Build Extras Copied");
                
                //copy old sources from data folder if asked
                if(cSources.Checked && File.Exists("Data Folder\\Program Files\\Sources.xml"))
                    File.Copy("Data Folder\\Program Files\\Sources.xml", "Data Folder\\Program Files\\Build\\userdata\\Sources.xml", true);

                //unrar web
                runProcess("UnRar web", wrlocation+@"\UnRar.exe", @" x -r -y ""Data Folder\Program Files\XBMC\web\Pro*.rar"" ""Data Folder\Program Files\Build\web\\""");

                //rar built files and all extras in both Program Files\Build and Post build Extras into a rar
                //use win rar with args
                runProcess("Rar Built Files", wrlocation+@"\Rar.exe",
                 @" a -ep1 -r -y -m5 """ + buildpath.Substring(0, buildpath.Length - 4) + @""" ""Data Folder\Program Files\Build\*""");
                writeOutputLine("File " + buildpath + " Created");
                //done, everything in build is made, next thing is the optional ftp

            }
            catch (Exception e)
            {
                writeandMessage("Preparation of Build Failed! \nPlease try again later:\n" + e.Message, "XBMCDBR COPY/WINRAR ERROR");
                emailExit();
            }
            writeOutputLine("prepareBuild completed at " + labelTaskpct.Text + " using maximum " + pbTask.Maximum);
            Invoke((MethodInvoker)delegate
            {
                labelTaskpct.Text = "100%";
                pbTask.Value = pbTask.Maximum;
            });
        }

        /// <summary>
        /// queries registry for visual studio location, asks user to manually locate if not found
        /// </summary>
        /// <returns>
        /// location of visual studio, or dialog box if not found
        /// </returns>
        private String getVsNetLocation()
        {
            String result = String.Empty;
            writeOutputLine("Looking for Visual Studio using key Software\\Microsoft\\VisualStudio\\7.1");
            Microsoft.Win32.RegistryKey vskey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software\\Microsoft\\VisualStudio\\7.1");
            if (vskey == null)
            {
                MessageBox.Show("Error opening registry key, please provide devenv.exe path manually");
                openFileDialog.ShowDialog();
                result = openFileDialog.FileName;
                writeOutputLine("Path manually entered as " + result);
            }
            else
            {
                result = (String)vskey.GetValue("InstallDir");
                // InstallDir is appended to directly, so it must end with a path separator.
                result += "devenv.exe";
            }
            if (vskey != null)
                vskey.Close();
            if (!File.Exists(result))
            {
                writeOutputLine("Cannot find visual studio at [" + result + "]");
                writeOutputLine("Trying old reg key Software\\Microsoft\\Windows\\CurrentVersion\\App Paths\\devenv.exe");
                vskey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\App Paths\\devenv.exe");
                if (vskey == null)
                {
                    MessageBox.Show("Error opening registry key, please provide devenv.exe path manually");
                    openFileDialog.ShowDialog();
                    result = openFileDialog.FileName;
                    writeOutputLine("Path manually entered as " + result);

                }
                else
                {
                    // The App Paths default value holds the full path to devenv.exe.
                    result = (String)vskey.GetValue("");
                }
                if (vskey != null)
                    vskey.Close();
            }
            // Throws when none of the sources gives an existing file, so the loop in
            // InitializeSettings ends on the first call either way.
            if(!File.Exists(result))
                throw new Exception("Failed to find visual studio at " + result);

            writeOutputLine("Using Visual Studio at [" + result + "]");
            return result;
        }

        private String getWRlocation()
        {
            writeOutputLine("Looking for WinRar using key SOFWARE\\Microsoft\\Windows\\CurrentVersion\\App Paths\\WinRAR.exe");
            Microsoft.Win32.RegistryKey rarkey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\WinRAR.exe");
            String result = "";
            if (rarkey == null)
            {
                MessageBox.Show("Error opening registry key, please provide WinRar folder path manually");
                folderBrowse.ShowDialog();
                result = folderBrowse.SelectedPath;
                // The folder is accepted only when it contains WinRAR.exe. The caller later runs
                // Rar.exe and UnRar.exe from that same folder.
                while (!File.Exists(result + "\\WinRAR.exe"))
                {
                    MessageBox.Show("No WinRAR.exe found in existing folder, please reenter");
                    folderBrowse.ShowDialog();
                    result = folderBrowse.SelectedPath;
                }
                writeOutputLine("Path manually entered as " + result);

            }
            else
            {
                // The registry value is returned without checking it. The loop in
                // InitializeSettings checks that the folder exists.
                result = (String)rarkey.GetValue("Path");
            }
            if (rarkey != null)
                rarkey.Close();
            return result;
        }

        /// <summary>
        /// redirects stream to mid window log
        /// </summary>
        private void writeStreamInfo(object sender, DataReceivedEventArgs e)
        {
            writeOutputLine(e.Text);
        }

        private void writeProcessOut(object sender, DataReceivedEventArgs e)
        {
            if (swProcessOut != null)
                swProcessOut.WriteLine(e.Text);
        }

        /// <summary>
        /// writes a line to log file with current time
        /// </summary>
        /// <param name="s">
        /// what to write
        /// </param>
        private void writeOutputLine(String s)
        {
            // Called from the worker thread. The call is re-posted to the UI thread and then
            // returns.
            if (richtextOutput.InvokeRequired)
            {
                richtextOutput.Invoke(new Action<String>(writeOutputLine), s);
                return;
            }
            // "hh" is a 12-hour clock, so 14:05 is logged as "02:05".
            richtextOutput.AppendText(DateTime.Now.ToString("hh:mm") + ": " + s + Environment.NewLine);
        }

        /// <summary>
        /// writes a line to log file, shows a window if needed
        /// </summary>
        /// <param name="message">
        /// what to write
        /// </param>
        /// <param name="caption">
        /// error window title
        /// </param>
        public void writeandMessage(String message, String caption)
        {
            // In unattended mode no modal box is shown, so a batch run is not left waiting for a
            // click. The message is always logged.
            if (!cBatch.Checked)
            {
                MessageBox.Show(null, message, caption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            writeOutputLine(message);
        }

        /// <summary>
        /// runs process with string redirects and info stream
        /// </summary>
        /// <param name="task">
        /// what to print to log
        /// </param>
        /// <param name="filename">
        /// fully defined path to run
        /// </param>
        /// <param name="arguments">
        /// command line arguements to provide
        /// </param>
        private void runProcess(String task, String filename, String arguments)
        {
            runProcess(task, filename, arguments, "");
            
        }

        private void runProcess(String task, String filename, String arguments, String outFile)
        {

            writeOutputLine("Running Task [" + task + "]");
            writeOutputLine("File [" + filename + "] Args [" + arguments + "]");
            
            proc = new ProcessCaller(this);
            
            proc.FileName = filename;
            proc.Arguments = arguments;
            // Child processes inherit the current working directory, so relative paths in their
            // arguments follow whatever folder getSkins or getScripts has switched to.
            proc.WorkingDirectory = Directory.GetCurrentDirectory();

            proc.StdErrReceived += writeStreamInfo;
            // With an outFile, stdout goes only to that file and stderr still goes to the log. An
            // empty string sends both to the log.
            if(outFile != "")
            {
                swProcessOut = new StreamWriter(outFile, false);
                proc.StdOutReceived += writeProcessOut;
            }
            else
            {
                proc.StdOutReceived += writeStreamInfo;
            }
            procStart = DateTime.Now;
            proc.Start();
            // Blocks the calling worker thread until the process ends. proc stays set so Abort and
            // close can cancel it.
            proc.WaitUntilDone();
            // The writer is cleared after each run, so writeProcessOut drops output that arrives
            // for a run without an outFile.
            if (swProcessOut != null)
            {
                swProcessOut.Flush();
                swProcessOut.Close();
                swProcessOut = null;
            }
            writeOutputLine("Task [" + task + "] Complete");
        }

        private void Form1_Resize(object sender, System.EventArgs e)
        {
            // Minimizing hides the window and leaves only the tray icon. A double-click on the
            // icon restores it.
            if (FormWindowState.Minimized == this.WindowState)
            {
                // Hide our form
                this.Hide();

                // Show the tray icon
                niSystray.Visible = true;
            }
        }

        private void bAbort_Click(object sender, EventArgs e)
        {
                try
                {
                    // Cancels the running child first, then aborts the worker, removes the partial
                    // Build folder and saves the log through exit().
                    if(proc != null) proc.Cancel();
                    if(threadBuild.IsAlive) threadBuild.Abort();

                    if (!this.Visible) this.Show();
                    niSystray.Visible = false;
                    niSystray.Dispose();
                    if (Directory.Exists("Data Folder\\Program Files\\Build"))
                        Directory.Delete("Data Folder\\Program Files\\Build", true);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(null, ex.Message, "Error");
                }
                exit();
           
        }
        private void niSystray_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            niSystray.Visible = false;
            this.Show();
            this.WindowState = FormWindowState.Normal;
        }

        /// <summary>
        /// SynchronizingObject is this form, so watcher events arrive on the UI thread and can
        /// touch the bars and labels directly.
        /// </summary>
        private void watcher_action(object sender, FileSystemEventArgs e)
        {
            // Every Changed event under a watched folder steps both bars by one. PerformStep stops
            // at Maximum and does not throw.
            pbTask.PerformStep();
            pbTotal.PerformStep();
            try
            {
                labelTaskpct.Text = Convert.ToString(Math.Round(((double)pbTask.Value / (double)pbTask.Maximum * 100))) + "%";
                labelTotalpct.Text = Convert.ToString(Math.Round(((double)pbTotal.Value / (double)pbTotal.Maximum * 100))) + "%";
                niSystray.Text = "dXBMC " + Convert.ToString(Math.Round(((double)pbTotal.Value / (double)pbTotal.Maximum * 100))) + "%";
            }
            catch (Exception ex) { MessageBox.Show(null, ex.Message, "Error"); }
           
        }

        private void Form1_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                // Closing the window does the same cleanup as Abort and then saves the log.
                if (proc != null) proc.Cancel();
                if (threadBuild.IsAlive) threadBuild.Abort();

                if (!this.Visible) this.Show();
                niSystray.Visible = false;
                niSystray.Dispose();
                if (Directory.Exists("Data Folder\\Program Files\\Build"))
                    Directory.Delete("Data Folder\\Program Files\\Build", true);
            }
            catch (Exception ex)
            {
                MessageBox.Show(null, ex.Message, "Error");
            }
            try
            {
                richtextOutput.SaveFile("Data Folder\\Program Files\\Logs\\DXBMC-log-" + currdate + ".txt");
            }
            catch (Exception ex1)
            {
                MessageBox.Show("Error writing to log file\n" + ex1.Message);
            }
        }




        /// <summary>
        /// Mirrors the start-up logic in InitializeSettings. Keep the two in step.
        /// </summary>
        private void cGoogle_CheckedChanged(object sender, EventArgs e)
        {
            if (cGoogle.Checked)
            {
                txtsmtpServer.Visible = false;
                txtsmtpPort.Visible = false;
                cSSL.Visible = false;
            }
            else
            {
                txtsmtpServer.Visible = true;
                txtsmtpPort.Visible = true;
                cSSL.Visible = true;
            }
        }

        /// <summary>
        /// Mirrors the FTP block in InitializeSettings.
        /// </summary>
        private void cFtp_CheckedChanged(object sender, EventArgs e)
        {
            if (cFtp.Checked)
            {
                txtIP.Enabled = true;
                txtUser.Enabled = true;
                txtPassword.Enabled = true;
                cDelete.Enabled = true;
                txtPort.Enabled = true;
                txtPath.Enabled = true;
                rRar.Enabled = true;
                rFolder.Enabled = true;
                txtRename.Enabled = true;
                cOverwrite.Enabled = true;
            }
            else
            {
                txtIP.Enabled = false;
                txtUser.Enabled = false;
                txtPassword.Enabled = false;
                cDelete.Enabled = false;
                txtPort.Enabled = false;
                txtPath.Enabled = false;
                rRar.Enabled = false;
                rFolder.Enabled = false;
                txtRename.Enabled = false;
                cOverwrite.Enabled = false;
            }
        }

        /// <summary>
        /// Mirrors the email block in InitializeSettings.
        /// </summary>
        private void cEmail_CheckedChanged(object sender, EventArgs e)
        {
            if (cEmail.Checked)
            {
                txtEmail.Enabled = true;
                txtsmtpUser.Enabled = true;
                txtsmtpPass.Enabled = true;
                cGoogle.Enabled = true;
                txtsmtpServer.Enabled = true;
                txtsmtpPort.Enabled = true;
                cSSL.Enabled = true;
            }
            else
            {
                txtEmail.Enabled = false;
                txtsmtpUser.Enabled = false;
                txtsmtpPass.Enabled = false;
                cGoogle.Enabled = false;
                txtsmtpServer.Enabled = false;
                txtsmtpPort.Enabled = false;
                cSSL.Enabled = false;
            }
        }

        /// <summary>
        /// The folder name and overwrite options apply only to folder uploads, so they are hidden
        /// for rar uploads.
        /// </summary>
        private void rRar_CheckedChanged(object sender, EventArgs e)
        {
            if (rRar.Checked)
            {
                lFoldername.Visible = false;
                txtRename.Visible = false;
                cOverwrite.Visible = false;
            }
            else
            {
                lFoldername.Visible = true;
                txtRename.Visible = true;
                cOverwrite.Visible = true;
            }
        }



        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.cShutdown = new System.Windows.Forms.CheckBox();
            this.bGo = new System.Windows.Forms.Button();
            this.cBatch = new System.Windows.Forms.CheckBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabSettings = new System.Windows.Forms.TabPage();
            this.lRev = new System.Windows.Forms.Label();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.txtRarname = new System.Windows.Forms.TextBox();
            this.cRebuild = new System.Windows.Forms.CheckBox();
            this.listBuildtype = new System.Windows.Forms.ListBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.rFolder = new System.Windows.Forms.RadioButton();
            this.rRar = new System.Windows.Forms.RadioButton();
            this.lFoldername = new System.Windows.Forms.Label();
            this.txtRename = new System.Windows.Forms.TextBox();
            this.cOverwrite = new System.Windows.Forms.CheckBox();
            this.txtPath = new System.Windows.Forms.TextBox();
            this.cFtp = new System.Windows.Forms.CheckBox();
            this.txtIP = new System.Windows.Forms.TextBox();
            this.txtUser = new System.Windows.Forms.TextBox();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.cDelete = new System.Windows.Forms.CheckBox();
            this.txtPort = new System.Windows.Forms.TextBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.cEmail = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cGoogle = new System.Windows.Forms.CheckBox();
            this.cSSL = new System.Windows.Forms.CheckBox();
            this.txtsmtpPort = new System.Windows.Forms.TextBox();
            this.txtsmtpServer = new System.Windows.Forms.TextBox();
            this.txtsmtpUser = new System.Windows.Forms.TextBox();
            this.txtsmtpPass = new System.Windows.Forms.TextBox();
            this.txtEmail = new System.Windows.Forms.TextBox();
            this.tabExtras = new System.Windows.Forms.TabPage();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.clbOther = new System.Windows.Forms.CheckedListBox();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.clbScripts = new System.Windows.Forms.CheckedListBox();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.clbSkins = new System.Windows.Forms.CheckedListBox();
            this.tabXBMCDBR = new System.Windows.Forms.TabPage();
            this.labelTotalpct = new System.Windows.Forms.Label();
            this.labelTaskpct = new System.Windows.Forms.Label();
            this.labelTotal = new System.Windows.Forms.Label();
            this.labelTask = new System.Windows.Forms.Label();
            this.bAbort = new System.Windows.Forms.Button();
            this.richtextOutput = new System.Windows.Forms.RichTextBox();
            this.pbTotal = new System.Windows.Forms.ProgressBar();
            this.pbTask = new System.Windows.Forms.ProgressBar();
            this.watcherXBMC = new System.IO.FileSystemWatcher();
            this.watcherBuild = new System.IO.FileSystemWatcher();
            this.niSystray = new System.Windows.Forms.NotifyIcon(this.components);
            this.watcherAll = new System.IO.FileSystemWatcher();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.folderBrowse = new System.Windows.Forms.FolderBrowserDialog();
            this.cSources = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.tabControl.SuspendLayout();
            this.tabSettings.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tabExtras.SuspendLayout();
            this.groupBox7.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.tabXBMCDBR.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.watcherXBMC)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.watcherBuild)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.watcherAll)).BeginInit();
            this.SuspendLayout();
            // 
            // cShutdown
            // 
            this.cShutdown.AutoSize = true;
            this.cShutdown.Location = new System.Drawing.Point(4, 359);
            this.cShutdown.Name = "cShutdown";
            this.cShutdown.Size = new System.Drawing.Size(153, 17);
            this.cShutdown.TabIndex = 14;
            this.cShutdown.Text = "Shutdown When Complete";
            this.cShutdown.UseVisualStyleBackColor = true;
            // 
            // bGo
            // 
            this.bGo.Location = new System.Drawing.Point(140, 378);
            this.bGo.Name = "bGo";
            this.bGo.Size = new System.Drawing.Size(75, 23);
            this.bGo.TabIndex = 15;
            this.bGo.Text = "Go";
            this.bGo.UseVisualStyleBackColor = true;
            this.bGo.Click += new System.EventHandler(this.bGo_Click_1);
            // 
            // cBatch
            // 
            this.cBatch.AutoSize = true;
            this.cBatch.Location = new System.Drawing.Point(4, 3);
            this.cBatch.Name = "cBatch";
            this.cBatch.Size = new System.Drawing.Size(123, 17);
            this.cBatch.TabIndex = 1;
            this.cBatch.Text = "Unattended Process";
            this.cBatch.UseVisualStyleBackColor = true;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(199, 7);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(150, 82);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 28;
            this.pictureBox1.TabStop = false;
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tabSettings);
            this.tabControl.Controls.Add(this.tabExtras);
            this.tabControl.Controls.Add(this.tabXBMCDBR);
            this.tabControl.Location = new System.Drawing.Point(-1, 0);
            this.tabControl.MaximumSize = new System.Drawing.Size(354, 430);
            this.tabControl.MinimumSize = new System.Drawing.Size(354, 430);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(354, 430);
            this.tabControl.TabIndex = 29;
            // 
            // tabSettings
            // 
            this.tabSettings.Controls.Add(this.lRev);
            this.tabSettings.Controls.Add(this.cBatch);
            this.tabSettings.Controls.Add(this.pictureBox1);
            this.tabSettings.Controls.Add(this.cShutdown);
            this.tabSettings.Controls.Add(this.groupBox4);
            this.tabSettings.Controls.Add(this.bGo);
            this.tabSettings.Controls.Add(this.groupBox3);
            this.tabSettings.Controls.Add(this.groupBox2);
            this.tabSettings.Location = new System.Drawing.Point(4, 22);
            this.tabSettings.Name = "tabSettings";
            this.tabSettings.Padding = new System.Windows.Forms.Padding(3);
            this.tabSettings.Size = new System.Drawing.Size(346, 404);
            this.tabSettings.TabIndex = 0;
            this.tabSettings.Text = "Settings";
            this.tabSettings.UseVisualStyleBackColor = true;
            // 
            // lRev
            // 
            this.lRev.AutoSize = true;
            this.lRev.Location = new System.Drawing.Point(322, 1);
            this.lRev.Name = "lRev";
            this.lRev.Size = new System.Drawing.Size(35, 13);
            this.lRev.TabIndex = 29;
            this.lRev.Text = "label2";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.label1);
            this.groupBox4.Controls.Add(this.txtRarname);
            this.groupBox4.Controls.Add(this.cRebuild);
            this.groupBox4.Controls.Add(this.listBuildtype);
            this.groupBox4.Location = new System.Drawing.Point(1, 26);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(197, 87);
            this.groupBox4.TabIndex = 27;
            this.groupBox4.TabStop = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(97, 13);
            this.label1.TabIndex = 6;
            this.label1.Text = "Build New Release";
            // 
            // txtRarname
            // 
            this.txtRarname.Location = new System.Drawing.Point(6, 62);
            this.txtRarname.Name = "txtRarname";
            this.txtRarname.Size = new System.Drawing.Size(178, 20);
            this.txtRarname.TabIndex = 5;
            // 
            // cRebuild
            // 
            this.cRebuild.AutoSize = true;
            this.cRebuild.Location = new System.Drawing.Point(100, 28);
            this.cRebuild.Name = "cRebuild";
            this.cRebuild.Size = new System.Drawing.Size(62, 17);
            this.cRebuild.TabIndex = 4;
            this.cRebuild.Text = "Rebuild";
            this.cRebuild.UseVisualStyleBackColor = true;
            // 
            // listBuildtype
            // 
            this.listBuildtype.FormattingEnabled = true;
            this.listBuildtype.Items.AddRange(new object[] {
            "Fresh",
            "Update",
            "Local"});
            this.listBuildtype.Location = new System.Drawing.Point(6, 16);
            this.listBuildtype.Name = "listBuildtype";
            this.listBuildtype.Size = new System.Drawing.Size(82, 43);
            this.listBuildtype.TabIndex = 3;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.rFolder);
            this.groupBox3.Controls.Add(this.rRar);
            this.groupBox3.Controls.Add(this.lFoldername);
            this.groupBox3.Controls.Add(this.txtRename);
            this.groupBox3.Controls.Add(this.cOverwrite);
            this.groupBox3.Controls.Add(this.txtPath);
            this.groupBox3.Controls.Add(this.cFtp);
            this.groupBox3.Controls.Add(this.txtIP);
            this.groupBox3.Controls.Add(this.txtUser);
            this.groupBox3.Controls.Add(this.txtPassword);
            this.groupBox3.Controls.Add(this.cDelete);
            this.groupBox3.Controls.Add(this.txtPort);
            this.groupBox3.Location = new System.Drawing.Point(1, 114);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(340, 127);
            this.groupBox3.TabIndex = 26;
            this.groupBox3.TabStop = false;
            // 
            // rFolder
            // 
            this.rFolder.AutoSize = true;
            this.rFolder.Location = new System.Drawing.Point(259, 68);
            this.rFolder.Name = "rFolder";
            this.rFolder.Size = new System.Drawing.Size(77, 17);
            this.rFolder.TabIndex = 30;
            this.rFolder.TabStop = true;
            this.rFolder.Text = "FTP Folder";
            this.rFolder.UseVisualStyleBackColor = true;
            // 
            // rRar
            // 
            this.rRar.AutoSize = true;
            this.rRar.Location = new System.Drawing.Point(197, 68);
            this.rRar.Name = "rRar";
            this.rRar.Size = new System.Drawing.Size(65, 17);
            this.rRar.TabIndex = 29;
            this.rRar.TabStop = true;
            this.rRar.Text = "FTP Rar";
            this.rRar.UseVisualStyleBackColor = true;
            this.rRar.CheckedChanged += new System.EventHandler(this.rRar_CheckedChanged);
            // 
            // lFoldername
            // 
            this.lFoldername.AutoSize = true;
            this.lFoldername.Location = new System.Drawing.Point(202, 90);
            this.lFoldername.Name = "lFoldername";
            this.lFoldername.Size = new System.Drawing.Size(70, 13);
            this.lFoldername.TabIndex = 28;
            this.lFoldername.Text = "Folder Name:";
            // 
            // txtRename
            // 
            this.txtRename.Location = new System.Drawing.Point(278, 87);
            this.txtRename.Name = "txtRename";
            this.txtRename.Size = new System.Drawing.Size(56, 20);
            this.txtRename.TabIndex = 27;
            this.txtRename.Text = "XBMC";
            // 
            // cOverwrite
            // 
            this.cOverwrite.AutoSize = true;
            this.cOverwrite.Location = new System.Drawing.Point(205, 107);
            this.cOverwrite.Name = "cOverwrite";
            this.cOverwrite.Size = new System.Drawing.Size(119, 17);
            this.cOverwrite.TabIndex = 26;
            this.cOverwrite.Text = "Overwrite UserData";
            this.cOverwrite.UseVisualStyleBackColor = true;
            // 
            // txtPath
            // 
            this.txtPath.CausesValidation = false;
            this.txtPath.Location = new System.Drawing.Point(199, 45);
            this.txtPath.Name = "txtPath";
            this.txtPath.Size = new System.Drawing.Size(100, 20);
            this.txtPath.TabIndex = 24;
            this.txtPath.Text = "Path";
            // 
            // cFtp
            // 
            this.cFtp.AutoSize = true;
            this.cFtp.Location = new System.Drawing.Point(3, 0);
            this.cFtp.Name = "cFtp";
            this.cFtp.Size = new System.Drawing.Size(72, 17);
            this.cFtp.TabIndex = 4;
            this.cFtp.Text = "FTP Build";
            this.cFtp.UseVisualStyleBackColor = true;
            this.cFtp.CheckedChanged += new System.EventHandler(this.cFtp_CheckedChanged);
            // 
            // txtIP
            // 
            this.txtIP.CausesValidation = false;
            this.txtIP.Location = new System.Drawing.Point(9, 20);
            this.txtIP.Name = "txtIP";
            this.txtIP.Size = new System.Drawing.Size(182, 20);
            this.txtIP.TabIndex = 5;
            this.txtIP.Text = "IP";
            // 
            // txtUser
            // 
            this.txtUser.CausesValidation = false;
            this.txtUser.Location = new System.Drawing.Point(9, 45);
            this.txtUser.Name = "txtUser";
            this.txtUser.Size = new System.Drawing.Size(182, 20);
            this.txtUser.TabIndex = 7;
            this.txtUser.Text = "Username";
            // 
            // txtPassword
            // 
            this.txtPassword.CausesValidation = false;
            this.txtPassword.HideSelection = false;
            this.txtPassword.Location = new System.Drawing.Point(9, 69);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new System.Drawing.Size(182, 20);
            this.txtPassword.TabIndex = 8;
            this.txtPassword.Text = "Pass";
            this.txtPassword.UseSystemPasswordChar = true;
            // 
            // cDelete
            // 
            this.cDelete.AutoSize = true;
            this.cDelete.Location = new System.Drawing.Point(9, 95);
            this.cDelete.Name = "cDelete";
            this.cDelete.Size = new System.Drawing.Size(192, 17);
            this.cDelete.TabIndex = 9;
            this.cDelete.Text = "Delete Local Copy When Complete";
            this.cDelete.UseVisualStyleBackColor = true;
            // 
            // txtPort
            // 
            this.txtPort.CausesValidation = false;
            this.txtPort.Location = new System.Drawing.Point(199, 20);
            this.txtPort.Name = "txtPort";
            this.txtPort.Size = new System.Drawing.Size(38, 20);
            this.txtPort.TabIndex = 6;
            this.txtPort.Text = "Port";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.cEmail);
            this.groupBox2.Controls.Add(this.groupBox1);
            this.groupBox2.Controls.Add(this.txtEmail);
            this.groupBox2.Location = new System.Drawing.Point(1, 241);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(340, 114);
            this.groupBox2.TabIndex = 25;
            this.groupBox2.TabStop = false;
            // 
            // cEmail
            // 
            this.cEmail.AutoSize = true;
            this.cEmail.Location = new System.Drawing.Point(3, 0);
            this.cEmail.Name = "cEmail";
            this.cEmail.Size = new System.Drawing.Size(69, 17);
            this.cEmail.TabIndex = 10;
            this.cEmail.Text = "Email Me";
            this.cEmail.UseVisualStyleBackColor = true;
            this.cEmail.CheckedChanged += new System.EventHandler(this.cEmail_CheckedChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cGoogle);
            this.groupBox1.Controls.Add(this.cSSL);
            this.groupBox1.Controls.Add(this.txtsmtpPort);
            this.groupBox1.Controls.Add(this.txtsmtpServer);
            this.groupBox1.Controls.Add(this.txtsmtpUser);
            this.groupBox1.Controls.Add(this.txtsmtpPass);
            this.groupBox1.Location = new System.Drawing.Point(9, 38);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(321, 73);
            this.groupBox1.TabIndex = 24;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "SMTP Login Info";
            // 
            // cGoogle
            // 
            this.cGoogle.AutoSize = true;
            this.cGoogle.Location = new System.Drawing.Point(176, 8);
            this.cGoogle.Name = "cGoogle";
            this.cGoogle.Size = new System.Drawing.Size(109, 17);
            this.cGoogle.TabIndex = 27;
            this.cGoogle.Text = "Use Google Smtp";
            this.cGoogle.UseVisualStyleBackColor = true;
            this.cGoogle.CheckedChanged += new System.EventHandler(this.cGoogle_CheckedChanged);
            // 
            // cSSL
            // 
            this.cSSL.AutoSize = true;
            this.cSSL.Location = new System.Drawing.Point(268, 49);
            this.cSSL.Name = "cSSL";
            this.cSSL.Size = new System.Drawing.Size(46, 17);
            this.cSSL.TabIndex = 26;
            this.cSSL.Text = "SSL";
            this.cSSL.UseVisualStyleBackColor = true;
            // 
            // txtsmtpPort
            // 
            this.txtsmtpPort.Location = new System.Drawing.Point(196, 48);
            this.txtsmtpPort.Name = "txtsmtpPort";
            this.txtsmtpPort.Size = new System.Drawing.Size(63, 20);
            this.txtsmtpPort.TabIndex = 15;
            // 
            // txtsmtpServer
            // 
            this.txtsmtpServer.Location = new System.Drawing.Point(197, 26);
            this.txtsmtpServer.Name = "txtsmtpServer";
            this.txtsmtpServer.Size = new System.Drawing.Size(114, 20);
            this.txtsmtpServer.TabIndex = 14;
            // 
            // txtsmtpUser
            // 
            this.txtsmtpUser.Location = new System.Drawing.Point(8, 18);
            this.txtsmtpUser.Name = "txtsmtpUser";
            this.txtsmtpUser.Size = new System.Drawing.Size(157, 20);
            this.txtsmtpUser.TabIndex = 12;
            this.txtsmtpUser.Text = "Username";
            // 
            // txtsmtpPass
            // 
            this.txtsmtpPass.Location = new System.Drawing.Point(8, 45);
            this.txtsmtpPass.Name = "txtsmtpPass";
            this.txtsmtpPass.Size = new System.Drawing.Size(157, 20);
            this.txtsmtpPass.TabIndex = 13;
            this.txtsmtpPass.Text = "Pass";
            this.txtsmtpPass.UseSystemPasswordChar = true;
            // 
            // txtEmail
            // 
            this.txtEmail.Location = new System.Drawing.Point(9, 18);
            this.txtEmail.Name = "txtEmail";
            this.txtEmail.Size = new System.Drawing.Size(165, 20);
            this.txtEmail.TabIndex = 11;
            this.txtEmail.Text = "Email to";
            // 
            // tabExtras
            // 
            this.tabExtras.Controls.Add(this.groupBox7);
            this.tabExtras.Controls.Add(this.groupBox6);
            this.tabExtras.Controls.Add(this.groupBox5);
            this.tabExtras.Location = new System.Drawing.Point(4, 22);
            this.tabExtras.Name = "tabExtras";
            this.tabExtras.Size = new System.Drawing.Size(346, 404);
            this.tabExtras.TabIndex = 2;
            this.tabExtras.Text = "Extras";
            this.tabExtras.UseVisualStyleBackColor = true;
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.cSources);
            this.groupBox7.Controls.Add(this.clbOther);
            this.groupBox7.Location = new System.Drawing.Point(21, 254);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(302, 76);
            this.groupBox7.TabIndex = 2;
            this.groupBox7.TabStop = false;
            this.groupBox7.Text = "Other";
            // 
            // clbOther
            // 
            this.clbOther.BackColor = System.Drawing.SystemColors.Control;
            this.clbOther.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.clbOther.Enabled = false;
            this.clbOther.FormattingEnabled = true;
            this.clbOther.Items.AddRange(new object[] {
            "XMBC_PC",
            "XBMCLinks"});
            this.clbOther.Location = new System.Drawing.Point(18, 40);
            this.clbOther.Name = "clbOther";
            this.clbOther.Size = new System.Drawing.Size(120, 30);
            this.clbOther.TabIndex = 2;
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.clbScripts);
            this.groupBox6.Location = new System.Drawing.Point(21, 156);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(302, 92);
            this.groupBox6.TabIndex = 1;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "Scripts";
            // 
            // clbScripts
            // 
            this.clbScripts.BackColor = System.Drawing.SystemColors.Control;
            this.clbScripts.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.clbScripts.FormattingEnabled = true;
            this.clbScripts.Items.AddRange(new object[] {
            "Apple Movie Trailers",
            "XBMC Lyrics",
            "XBMC Changelog",
            "T3CH Downloader",
            "Youtube",
            "Tetris",
            "AccuWeather",
            "XBMCSkins"});
            this.clbScripts.Location = new System.Drawing.Point(18, 19);
            this.clbScripts.MultiColumn = true;
            this.clbScripts.Name = "clbScripts";
            this.clbScripts.Size = new System.Drawing.Size(265, 60);
            this.clbScripts.TabIndex = 7;
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.clbSkins);
            this.groupBox5.Location = new System.Drawing.Point(21, 32);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(302, 118);
            this.groupBox5.TabIndex = 0;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Skins";
            // 
            // clbSkins
            // 
            this.clbSkins.BackColor = System.Drawing.SystemColors.Control;
            this.clbSkins.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.clbSkins.FormattingEnabled = true;
            this.clbSkins.IntegralHeight = false;
            this.clbSkins.Items.AddRange(new object[] {
            "MC360",
            "Vision",
            "xTV",
            "Xbox-Classic",
            "Clearity",
            "Containment"});
            this.clbSkins.Location = new System.Drawing.Point(18, 19);
            this.clbSkins.Name = "clbSkins";
            this.clbSkins.Size = new System.Drawing.Size(96, 93);
            this.clbSkins.TabIndex = 6;
            // 
            // tabXBMCDBR
            // 
            this.tabXBMCDBR.Controls.Add(this.labelTotalpct);
            this.tabXBMCDBR.Controls.Add(this.labelTaskpct);
            this.tabXBMCDBR.Controls.Add(this.labelTotal);
            this.tabXBMCDBR.Controls.Add(this.labelTask);
            this.tabXBMCDBR.Controls.Add(this.bAbort);
            this.tabXBMCDBR.Controls.Add(this.richtextOutput);
            this.tabXBMCDBR.Controls.Add(this.pbTotal);
            this.tabXBMCDBR.Controls.Add(this.pbTask);
            this.tabXBMCDBR.Location = new System.Drawing.Point(4, 22);
            this.tabXBMCDBR.Name = "tabXBMCDBR";
            this.tabXBMCDBR.Padding = new System.Windows.Forms.Padding(3);
            this.tabXBMCDBR.Size = new System.Drawing.Size(346, 404);
            this.tabXBMCDBR.TabIndex = 1;
            this.tabXBMCDBR.Text = "XBMCDBR";
            this.tabXBMCDBR.UseVisualStyleBackColor = true;
            // 
            // labelTotalpct
            // 
            this.labelTotalpct.AutoSize = true;
            this.labelTotalpct.Location = new System.Drawing.Point(320, 43);
            this.labelTotalpct.Name = "labelTotalpct";
            this.labelTotalpct.Size = new System.Drawing.Size(21, 13);
            this.labelTotalpct.TabIndex = 11;
            this.labelTotalpct.Text = "0%";
            // 
            // labelTaskpct
            // 
            this.labelTaskpct.AutoSize = true;
            this.labelTaskpct.Location = new System.Drawing.Point(319, 14);
            this.labelTaskpct.Name = "labelTaskpct";
            this.labelTaskpct.Size = new System.Drawing.Size(21, 13);
            this.labelTaskpct.TabIndex = 10;
            this.labelTaskpct.Text = "0%";
            // 
            // labelTotal
            // 
            this.labelTotal.AutoSize = true;
            this.labelTotal.Location = new System.Drawing.Point(3, 43);
            this.labelTotal.Name = "labelTotal";
            this.labelTotal.Size = new System.Drawing.Size(75, 13);
            this.labelTotal.TabIndex = 9;
            this.labelTotal.Text = "Total Progress";
            // 
            // labelTask
            // 
            this.labelTask.AutoSize = true;
            this.labelTask.Location = new System.Drawing.Point(4, 14);
            this.labelTask.Name = "labelTask";
            this.labelTask.Size = new System.Drawing.Size(68, 13);
            this.labelTask.TabIndex = 8;
            this.labelTask.Text = "Current Task";
            // 
            // bAbort
            // 
            this.bAbort.Location = new System.Drawing.Point(135, 375);
            this.bAbort.Name = "bAbort";
            this.bAbort.Size = new System.Drawing.Size(75, 23);
            this.bAbort.TabIndex = 5;
            this.bAbort.Text = "Abort";
            this.bAbort.UseVisualStyleBackColor = true;
            this.bAbort.Click += new System.EventHandler(this.bAbort_Click);
            // 
            // richtextOutput
            // 
            this.richtextOutput.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.richtextOutput.Location = new System.Drawing.Point(10, 71);
            this.richtextOutput.Name = "richtextOutput";
            this.richtextOutput.ReadOnly = true;
            this.richtextOutput.Size = new System.Drawing.Size(326, 296);
            this.richtextOutput.TabIndex = 2;
            this.richtextOutput.Text = "";
            // 
            // pbTotal
            // 
            this.pbTotal.Location = new System.Drawing.Point(116, 39);
            this.pbTotal.Name = "pbTotal";
            this.pbTotal.Size = new System.Drawing.Size(197, 23);
            this.pbTotal.Step = 1;
            this.pbTotal.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.pbTotal.TabIndex = 1;
            // 
            // pbTask
            // 
            this.pbTask.Location = new System.Drawing.Point(116, 9);
            this.pbTask.Name = "pbTask";
            this.pbTask.Size = new System.Drawing.Size(197, 23);
            this.pbTask.Step = 1;
            this.pbTask.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.pbTask.TabIndex = 0;
            // 
            // watcherXBMC
            // 
            this.watcherXBMC.EnableRaisingEvents = true;
            this.watcherXBMC.IncludeSubdirectories = true;
            this.watcherXBMC.NotifyFilter = ((System.IO.NotifyFilters)((((System.IO.NotifyFilters.FileName | System.IO.NotifyFilters.DirectoryName)
                        | System.IO.NotifyFilters.LastWrite)
                        | System.IO.NotifyFilters.LastAccess)));
            this.watcherXBMC.Path = "Data Folder\\Program Files\\XBMC";
            this.watcherXBMC.SynchronizingObject = this;
            this.watcherXBMC.Changed += new System.IO.FileSystemEventHandler(this.watcher_action);
            // 
            // watcherBuild
            // 
            this.watcherBuild.EnableRaisingEvents = true;
            this.watcherBuild.IncludeSubdirectories = true;
            this.watcherBuild.NotifyFilter = ((System.IO.NotifyFilters)((((System.IO.NotifyFilters.FileName | System.IO.NotifyFilters.DirectoryName)
                        | System.IO.NotifyFilters.LastWrite)
                        | System.IO.NotifyFilters.LastAccess)));
            this.watcherBuild.Path = "Data Folder\\Program Files\\Build";
            this.watcherBuild.SynchronizingObject = this;
            this.watcherBuild.Changed += new System.IO.FileSystemEventHandler(this.watcher_action);
            // 
            // niSystray
            // 
            this.niSystray.Icon = ((System.Drawing.Icon)(resources.GetObject("niSystray.Icon")));
            this.niSystray.Text = "DXBMC 0% Complete";
            this.niSystray.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.niSystray_MouseDoubleClick);
            // 
            // watcherAll
            // 
            this.watcherAll.EnableRaisingEvents = true;
            this.watcherAll.IncludeSubdirectories = true;
            this.watcherAll.NotifyFilter = ((System.IO.NotifyFilters)((((System.IO.NotifyFilters.FileName | System.IO.NotifyFilters.DirectoryName)
                        | System.IO.NotifyFilters.LastWrite)
                        | System.IO.NotifyFilters.LastAccess)));
            this.watcherAll.Path = "Data Folder";
            this.watcherAll.SynchronizingObject = this;
            this.watcherAll.Changed += new System.IO.FileSystemEventHandler(this.watcher_action);
            // 
            // openFileDialog
            // 
            this.openFileDialog.FileName = "devenv.exe";
            this.openFileDialog.Filter = "Executable|*.exe";
            this.openFileDialog.Title = "Manual Path Selection";
            // 
            // cSources
            // 
            this.cSources.AutoSize = true;
            this.cSources.Location = new System.Drawing.Point(19, 17);
            this.cSources.Name = "cSources";
            this.cSources.Size = new System.Drawing.Size(100, 17);
            this.cSources.TabIndex = 8;
            this.cSources.Text = "Old sources.xml";
            this.cSources.UseVisualStyleBackColor = true;
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(351, 429);
            this.Controls.Add(this.tabControl);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(367, 465);
            this.MinimumSize = new System.Drawing.Size(367, 465);
            this.Name = "Form1";
            this.Text = "DailyXBMC";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Form1_FormClosed);
            this.Resize += new System.EventHandler(this.Form1_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.tabSettings.ResumeLayout(false);
            this.tabSettings.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.tabExtras.ResumeLayout(false);
            this.groupBox7.ResumeLayout(false);
            this.groupBox7.PerformLayout();
            this.groupBox6.ResumeLayout(false);
            this.groupBox5.ResumeLayout(false);
            this.tabXBMCDBR.ResumeLayout(false);
            this.tabXBMCDBR.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.watcherXBMC)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.watcherBuild)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.watcherAll)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
