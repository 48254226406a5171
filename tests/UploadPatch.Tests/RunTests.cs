/*
 * Runs the NewTask window's Start from end to end and checks what lands on the test shares. Option
 * 0 copies the server patch into its dated folder along with a database backup. Option 1 zips the
 * server patch folder, the client patch and added folders into dated archives beside them.
 * Compress is also called directly, and the built program is started under mono to see that it
 * stays open.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace UploadPatch.Tests
{
    public class RunTests : NewTaskTest
    {
        /// <summary>Chooses the option and clicks Start, pumping the window until the run ends.</summary>
        void Start(int option)
        {
            Get<ComboBox>("cmbUploadOption").SelectedIndex = option;
            Button start = Get<Button>("btnStart");
            start.PerformClick();
            // The button is disabled at once, so the run continues while the loop pumps window
            // messages until the button is enabled again. The loop gives up after 60 seconds, so
            // the next assert fails instead of hanging.
            Assert.False(start.Enabled);

            Stopwatch watch = Stopwatch.StartNew();
            while (!start.Enabled && watch.Elapsed < TimeSpan.FromSeconds(60)) Application.DoEvents();
            Assert.True(start.Enabled);
        }

        static string[] Names(string folder)
        {
            // Paths are made relative by cutting off the folder and one separator. Ordinal sorting
            // puts capitals first, so LUAScript.fdb comes before data.fdb.
            return Directory.GetFiles(folder, "*", SearchOption.AllDirectories).Select(f => f.Substring(folder.Length + 1)).OrderBy(f => f, StringComparer.Ordinal).ToArray();
        }

        [Fact]
        public void CopyAndOutputFillsTheServerPatchFolder()
        {
            MakeServer();
            Pick("TW", "1.2.3", 1);
            Get<CheckBox>("chkServerPath").Checked = true;

            Start(0);

            // This is the share path in the Unix form that Mono maps it to.
            string local = "/share.example/RABinaries/ServerUpdate/_TW/1.2/" + Today + "_1.2.3";
            string[] names = Names(local);
            // Only Game.exe and Game.pdb are copied; readme.txt and Tools\Tool.exe are left out.
            Assert.Equal(new[] { "Binary/Game.exe", "Binary/Game.pdb" }, names.Where(n => n.StartsWith("Binary")));
            // The backup file name holds a timestamp, so it is matched by pattern.
            Assert.Matches(@"^Database/TW_GlobalDB_TS1_\d{4}-\d\d-\d\d-\d{4}_For TW\.bak$", names.Single(n => n.StartsWith("Database")));
            Assert.Equal(new[] { "Resource/fdb/LUAScript.fdb", "Resource/fdb/data.fdb", "Resource/fdb/model.fdb", "Resource/wdb/map.wdb", "Resource/wdb/town/inn.wdb" },
                names.Where(n => n.StartsWith("Resource")));
            Assert.Equal("結束", Form.Controls.OfType<StatusStrip>().Single().Items["toolStripStatusLabel2"].Text);
        }

        [Fact]
        public void CompressArchivesTheServerPatchFolderTheClientPatchAndOtherFolders()
        {
            MakeServer();
            MakeFile(Share + @"\_TW\Patch\1.2.3.tw\patch.bin");
            MakeFile(Share + @"\Other\keep\data.txt");
            // Each folder that receives an archive needs the twin folder that MakeArchiveFolder
            // adds.
            MakeArchiveFolder(Share + @"\_TW\Patch");
            MakeArchiveFolder(Share + @"\ServerUpdate\_TW\1.2");
            MakeArchiveFolder(Share + @"\Other");
            Pick("TW", "1.2.3", 1);
            Get<CheckBox>("chkServerPath").Checked = true;
            Get<CheckBox>("chkClientPath").Checked = true;
            // A folder typed with a trailing backslash is archived beside itself, not into itself.
            Get<TextBox>("txtOther").Text = Share + @"\Other\keep\";
            Get<Button>("btnAdd").PerformClick();

            Start(1);

            string serverZip = "/share.example/RABinaries/ServerUpdate/_TW/1.2/" + Today + "_1.2.3.zip";
            // The server patch folder is removed once it has been archived.
            Assert.False(Directory.Exists(serverZip.Replace(".zip", "")));
            using (ZipArchive zip = ZipFile.OpenRead(serverZip))
            {
                string[] entries = zip.Entries.Select(e => e.FullName).ToArray();
                foreach (string name in new[] { "Binary/Game.exe", "Binary/Game.pdb", "Resource/fdb/LUAScript.fdb", "Resource/wdb/town/inn.wdb" })
                    Assert.Contains(name, entries);
                Assert.Contains(entries, n => n.StartsWith("Database/TW_GlobalDB_TS1_"));
            }

            using (ZipArchive zip = ZipFile.OpenRead("/share.example/RABinaries/_TW/Patch/" + Today + "_1.2.3.tw_rar.zip"))
                Assert.Equal("patch.bin", zip.Entries.Single().FullName);
            using (ZipArchive zip = ZipFile.OpenRead("/share.example/RABinaries/Other/" + Today + "_keep_rar.zip"))
                Assert.Equal("data.txt", zip.Entries.Single().FullName);
            // Even with the trailing backslash, the zip goes into Other and keep is removed.
            Assert.False(Directory.Exists("/share.example/RABinaries/Other/keep"));
        }

        [Fact]
        public void CompressNamesTheArchiveAfterTheFolderAndKeepsTheFolderWhenArchivingFails()
        {
            MakeFile(Share + @"\Release\v1\a.txt");
            MakeFile(Share + @"\Release\v2\a.txt");
            MakeFile(Share + @"\Release\Taken.zip\a.txt");
            MakeArchiveFolder(Share + @"\Release");

            // With an empty target and name, v1.zip is written beside v1 and the folder is
            // removed.
            new Compress().CheckDir_Compress(Share + @"\Release\v1", "", "");
            // A folder named Taken.zip already occupies the archive's path, so archiving v2 fails
            // and v2 stays.
            new Compress().CheckDir_Compress(Share + @"\Release\v2", Share + @"\Release", "Taken");

            Assert.False(Directory.Exists(Share + @"\Release\v1"));
            Assert.True(File.Exists(Share + @"\Release\v1.zip"));
            Assert.True(File.Exists(Share + @"\Release\v2\a.txt"));
        }

        [Fact]
        public void TheProgramOpensItsWindow()
        {
            using (Process program = Process.Start(new ProcessStartInfo("mono", "\"" + typeof(NewTask).Assembly.Location + "\"") { UseShellExecute = false }))
            {
                // If the program is still running after five seconds, its window is open; it is
                // then killed so the test leaves nothing running.
                bool exited = program.WaitForExit(5000);
                if (!exited) program.Kill();
                Assert.False(exited);
            }
        }
    }
}
