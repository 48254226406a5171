using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using UploadPatch;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace UploadPatch.Tests
{
    /// <summary>
    /// Opens a NewTask window as the program does and stands in for the shares it reads: under
    /// MONO_IOMAP=all, \\host\share\x is the folder /host/share/x, made by the tests and removed
    /// afterwards.
    /// </summary>
    public abstract class NewTaskTest : IDisposable
    {
        protected const string Share = @"\\share.example\RABinaries";
        protected const string Server = @"\\stage1.example\Dravemex\TS1_Server";
        protected const string Backups = @"\\backup-host.example\database backup";
        protected static readonly string Today = DateTime.Now.ToString("MMdd");
        protected static readonly string ServerPatch = Share + @"\ServerUpdate\_TW\1.2\" + Today + "_1.2.3";

        protected readonly NewTask Form;

        protected NewTaskTest()
        {
            RemoveShares();
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            Form = new NewTask();
            Form.Show();
        }

        public void Dispose()
        {
            Form.Dispose();
            RemoveShares();
        }

        static void RemoveShares()
        {
            Process.Start("rm", "-rf /share.example /stage1.example /backup-host.example").WaitForExit();
        }

        protected static string MakeDir(string path)
        {
            Directory.CreateDirectory(path);
            return path;
        }

        protected static string MakeFile(string path)
        {
            MakeDir(path.Substring(0, path.LastIndexOf('\\')));
            File.WriteAllText(path, path);
            return path;
        }

        /// <summary>
        /// A folder that archives are written into. Mono keeps the last backslash of the working
        /// directory that Compress gives the archiver (\\host\x\ is /host/x\), so the folder gets
        /// a twin of that name.
        /// </summary>
        protected static void MakeArchiveFolder(string path)
        {
            MakeDir(path);
            Process.Start("mkdir", "'" + path.Replace('\\', '/').Substring(1) + "\\'").WaitForExit();
        }

        /// <summary>
        /// The TS1 server with two binaries at its top, one file that is no binary, one binary
        /// below it, the three fdb files and a wdb tree; and the folder the database backups go to.
        /// </summary>
        protected static void MakeServer()
        {
            foreach (string name in new[] { "Game.exe", "Game.pdb", "readme.txt", @"Tools\Tool.exe", @"Resource\fdb\data.fdb",
                @"Resource\fdb\LUAScript.fdb", @"Resource\fdb\model.fdb", @"Resource\wdb\map.wdb", @"Resource\wdb\town\inn.wdb" })
                MakeFile(Server + @"\" + name);
            MakeDir(Backups);
        }

        protected T Get<T>(string name) where T : Control
        {
            return (T)Form.Controls.Find(name, true)[0];
        }

        protected TreeNode Node(string name)
        {
            return Get<TreeView>("trvResource").Nodes.Find(name, true)[0];
        }

        /// <summary>Country, version and, from 0 (GS5), the server, as picked in the window.</summary>
        protected void Pick(string country, string version, int server)
        {
            Get<ComboBox>("cmbCountry").SelectedItem = country;
            Get<TextBox>("txtVersion").Text = version;
            Get<ComboBox>("cmbServer").SelectedIndex = server;
        }

        protected ListView List
        {
            get { return Get<ListView>("lvwSourceDir"); }
        }

        protected string[] Titles()
        {
            return List.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
        }

        /// <summary>Source and destination of the row with this title.</summary>
        protected string[] Row(string title)
        {
            ListViewItem item = List.Items.Cast<ListViewItem>().Single(i => i.Text == title);
            return new[] { item.SubItems[1].Text, item.SubItems[2].Text };
        }

        /// <summary>Raises a mouse event on the list at the middle of a cell, as a click there does.</summary>
        protected void Mouse(string handler, ListViewItem.ListViewSubItem cell, MouseButtons button)
        {
            System.Drawing.Rectangle bounds = cell.Bounds;
            typeof(Control).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(List, new object[] { new MouseEventArgs(button, 1, bounds.X + bounds.Width / 2, bounds.Y + bounds.Height / 2, 0) });
        }
    }
}
