/*
 * Checks how the NewTask window fills its source list as boxes are checked, paths typed and rows
 * clicked. Each test first builds folders on the test share, then calls Pick to set country,
 * version and server, then toggles controls found by name. Titles and Row read each row back as
 * title, source and destination. The assertions therefore show the paths the window derives:
 * mostly a name of the form Today_folder_rar beside the source, or a folder under the dated
 * ServerPatch folder.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace UploadPatch.Tests
{
    public class ListTests : NewTaskTest
    {
        [Fact]
        public void FullClientIsFoundOnTheShareWithItsRarTargetAndATypedPathReplacesIt()
        {
            MakeDir(Share + @"\_TW\Client\1.2.3.tw");
            string typed = MakeDir(Share + @"\_TW\Client\1.2.3.tw-hotfix");
            // A server index of -1 leaves no server selected in the combo box.
            Pick("TW", "1.2.3", -1);

            Get<CheckBox>("chkFullClient").Checked = true;

            Assert.Equal(new[] { "Full Client" }, Titles());
            // The target sits beside the source and is named Today, then the folder's last name,
            // then _rar; when Today is 0305 it is Client\0305_1.2.3.tw_rar.
            Assert.Equal(new[] { Share + @"\_TW\Client\1.2.3.tw", Share + @"\_TW\Client\" + Today + "_1.2.3.tw_rar" }, Row("Full Client"));

            Get<TextBox>("txtFullClient").Text = typed;

            // The typed path replaces the source, and the target is derived again from the typed
            // folder's last name.
            Assert.Equal(new[] { typed, Share + @"\_TW\Client\" + Today + "_1.2.3.tw-hotfix_rar" }, Row("Full Client"));
        }

        [Fact]
        public void ClientPatchIsFoundOnTheShareWithItsRarTarget()
        {
            MakeDir(Share + @"\_TW\Patch\1.2.3.tw");
            Pick("TW", "1.2.3", -1);

            Get<CheckBox>("chkClientPath").Checked = true;

            Assert.Equal(new[] { Share + @"\_TW\Patch\1.2.3.tw", Share + @"\_TW\Patch\" + Today + "_1.2.3.tw_rar" }, Row("Client Patch"));
        }

        [Fact]
        public void ServerPatchListsEveryServerPartInOneDatedFolder()
        {
            MakeServer();
            Pick("TW", "1.2.3", 1);

            Get<CheckBox>("chkServerPath").Checked = true;

            // Checking the whole server patch gives one row per part, in this order: the binaries,
            // GlobalDB, each of the three fdb files, and the wdb folder as a whole.
            Assert.Equal(new[] { "Binary", "GlobalDB", "data.fdb", "LUAScript.fdb", "model.fdb", "wdb" }, Titles());
            // Version 1.2.3 gives the parent folder 1.2 and the folder name Today_1.2.3; with the
            // whole patch chosen, no suffix is added.
            Assert.Equal(ServerPatch, Form.ServerPatchPath);
            Assert.Equal(new[] { Server, ServerPatch + @"\Binary" }, Row("Binary"));
            // The GlobalDB source is a name, not a path, and its destination is the Database
            // folder.
            Assert.Equal(new[] { "TW_GlobalDB_TS1", ServerPatch + @"\Database" }, Row("GlobalDB"));
            // A single fdb file goes into the fdb folder, while wdb is taken as a whole folder.
            Assert.Equal(new[] { Server + @"\Resource\fdb\LUAScript.fdb", ServerPatch + @"\Resource\fdb" }, Row("LUAScript.fdb"));
            Assert.Equal(new[] { Server + @"\Resource\wdb", ServerPatch + @"\Resource\wdb" }, Row("wdb"));
        }

        [Fact]
        public void ServerPatchFolderNameListsThePartsAndFoldsWholeGroups()
        {
            MakeServer();
            Pick("TW", "1.2.3", 1);

            Get<CheckBox>("chkBinary").Checked = true;
            Node("nodeData").Checked = true;
            // With only Binary and data checked, the folder name gains a bracketed list of the
            // chosen parts, and every destination moves under the renamed folder.
            Assert.Equal(ServerPatch + "(bi,data)", Form.ServerPatchPath);
            Assert.Equal(ServerPatch + @"(bi,data)\Binary", Row("Binary")[1]);

            Get<CheckBox>("chkBinary").Checked = false;
            Node("nodeLUAScript").Checked = true;
            Node("nodeModel").Checked = true;
            // Data is still checked, so LUAScript and model complete all three fdb files, and the
            // list folds into the single group name fdb.
            Assert.Equal(ServerPatch + "(fdb)", Form.ServerPatchPath);

            Node("nodeWdb").Checked = true;
            // Adding wdb completes the resource group, so the name folds again into one entry.
            Assert.Equal(ServerPatch + "(re)", Form.ServerPatchPath);

            Get<CheckBox>("chkServerPath").Checked = true;
            // Checking the whole server patch drops the suffix entirely.
            Assert.Equal(ServerPatch, Form.ServerPatchPath);
            Assert.Equal(ServerPatch + @"\Resource\fdb", Row("data.fdb")[1]);
        }

        [Fact]
        public void DataAndModelComeFromTheChosenSideOrATypedPath()
        {
            MakeServer();
            string clientData = MakeFile(Share + @"\_TW\Patch\1.2.3.tw\fdb\data.fdb");
            string typedModel = MakeFile(Share + @"\_TW\Extra\model.fdb");
            Pick("TW", "1.2.3", 1);

            Node("nodeData").Checked = true;
            Node("nodeModel").Checked = true;
            // Until a side is chosen, data comes from the server's Resource\fdb folder.
            Assert.Equal(Server + @"\Resource\fdb\data.fdb", Row("data.fdb")[0]);

            // Choosing the client side fills the data source box with the file under the client
            // patch's fdb folder; typing into the model box sets that source directly.
            Get<RadioButton>("rdoData_Client").Checked = true;
            Get<TextBox>("txtModelSource").Text = typedModel;

            Assert.Equal(clientData, Get<TextBox>("txtDataSource").Text);
            Assert.Equal(clientData, Row("data.fdb")[0]);
            Assert.Equal(typedModel, Row("model.fdb")[0]);
            // Only the two checked nodes give rows; no other server part is listed.
            Assert.Equal(new[] { "data.fdb", "model.fdb" }, Titles());
        }

        [Fact]
        public void OtherRowsAreNumberedInTurn()
        {
            string[] folders = { MakeDir(Share + @"\Extra\a"), MakeDir(Share + @"\Extra\b"), MakeDir(Share + @"\Extra\c") };

            foreach (string folder in folders)
            {
                Get<TextBox>("txtOther").Text = folder;
                Get<Button>("btnAdd").PerformClick();
            }

            // Each Add numbers every title after the first as other_1, other_2 and so on, and
            // clears the text box.
            Assert.Equal(new[] { "other", "other_1", "other_2" }, Titles());
            // The target is named from the folder's last name, here Today_c_rar in the Extra
            // folder.
            Assert.Equal(new[] { folders[2], Share + @"\Extra\" + Today + "_c_rar" }, Row("other_2"));
            Assert.Equal(string.Empty, Get<TextBox>("txtOther").Text);
        }

        [Fact]
        public void DoubleClickingADestinationEditsIt()
        {
            MakeDir(Share + @"\_TW\Patch\1.2.3.tw");
            Pick("TW", "1.2.3", -1);
            Get<CheckBox>("chkClientPath").Checked = true;
            ListViewItem row = List.Items[0];

            // SubItems[2] is the destination cell, since Row reads the source from 1 and the
            // destination from 2; a double click there shows the txtColumn editor.
            Mouse("OnMouseDoubleClick", row.SubItems[2], MouseButtons.Left);
            TextBox editor = Get<TextBox>("txtColumn");
            Assert.True(editor.Visible);
            editor.Text = @"\\share.example\Out\patch";

            // The cell follows the editor's text as soon as it is set, with no separate commit
            // step.
            Assert.Equal(@"\\share.example\Out\patch", row.SubItems[2].Text);
        }

        [Fact]
        public void RightClickingARowUndoesIt()
        {
            MakeDir(Share + @"\_TW\Client\1.2.3.tw");
            Pick("TW", "1.2.3", -1);
            Get<CheckBox>("chkFullClient").Checked = true;
            foreach (string folder in new[] { MakeDir(Share + @"\Extra\a"), MakeDir(Share + @"\Extra\b") })
            {
                Get<TextBox>("txtOther").Text = folder;
                Get<Button>("btnAdd").PerformClick();
            }

            foreach (string title in new[] { "Full Client", "other" })
            {
                ListViewItem row = List.Items.Cast<ListViewItem>().Single(i => i.Text == title);
                row.Selected = true;
                // Each row is selected before the right click on its first cell removes it.
                Mouse("OnMouseClick", row.SubItems[0], MouseButtons.Right);
            }

            // other_1 keeps its number after other is removed, and removing Full Client also
            // unchecks its box and clears its typed path.
            Assert.Equal(new[] { "other_1" }, Titles());
            Assert.False(Get<CheckBox>("chkFullClient").Checked);
            Assert.Equal(string.Empty, Get<TextBox>("txtFullClient").Text);
        }

        [Fact]
        public void AServerRowLeavesTheFullClientTargetAlone()
        {
            MakeServer();
            MakeDir(Share + @"\_TW\Client\1.2.3.tw");
            Pick("TW", "1.2.3", 1);
            Get<CheckBox>("chkFullClient").Checked = true;

            Get<CheckBox>("chkServerPath").Checked = true;

            // Adding the server rows must not move the Full Client destination into the server
            // patch folder.
            Assert.Equal(Share + @"\_TW\Client\" + Today + "_1.2.3.tw_rar", Row("Full Client")[1]);
            Assert.Equal(ServerPatch + @"\Binary", Row("Binary")[1]);
        }
    }
}
