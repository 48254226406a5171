/*
 * Builds a patch job in a Windows Forms dialog and runs it on a BackgroundWorker. Ticking a
 * source, typing a path or adding an extra folder adds a row to lvwSourceDir; the row's Tag holds
 * its PatchType and its columns hold title, source, destination and status. Row destinations come
 * from GetDestByTypeSource, which also rebuilds the shared ServerPatchPath from the set of
 * server-side rows and re-points those rows when the name changes. Start copies the rows into
 * DataList and passes the upload option index to the worker. The worker runs Copy_Output and, for
 * the compressing options, one archive step per eligible row, each through RunStep. RunStep hands
 * progress and errors to the UI thread with Invoke, so a failing step waits for the user's Retry
 * or Cancel.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace UploadPatch
{
    public class NewTask : Form
    {
        /// <summary>
        /// Control.Invoke runs these on the UI thread and blocks the worker until they return, so
        /// whatever the handler writes, such as the dialog answer in UIError.result, is visible to
        /// the worker as soon as Invoke returns.
        /// </summary>
        delegate void ProgressChanged(UIProgress info);
        delegate void ProgressError(UIError err);

        /// <summary>
        /// Bound in the constructor to the two UI methods below; RunStep calls them through Invoke
        /// from the worker thread.
        /// </summary>
        ProgressChanged OnChange;
        ProgressError OnError;

        /// <summary>
        /// Shared by every row. It is recomputed each time a destination is worked out, and the
        /// worker reads it for the final archive step. It becomes empty once a destination is
        /// computed while country or version is missing.
        /// </summary>
        public string ServerPatchPath;
        /// <summary>
        /// Snapshot of the list view rows, filled by btnStart_Click; the worker walks this list
        /// rather than the rows themselves.
        /// </summary>
        public List<StructDataInfo> DataList;

        #region Event

        public NewTask()
        {
            InitializeComponent();
            trvResource.ExpandAll();

            //初始化Server路徑
            cmbServer.DataSource = InitializeServerSource();
            cmbServer.DisplayMember = "DataName";
            cmbServer.ValueMember = "DataValue";
            // Binding a data source selects its first entry; -1 clears that, so no server counts
            // as chosen until the user picks one, and the server checks in the handlers rely on
            // this.
            cmbServer.SelectedIndex = -1;

            // Progress reaches the UI through these delegates and Invoke; the designer wires only
            // DoWork and RunWorkerCompleted on the worker.
            OnChange = new ProgressChanged(backgroundWorker1_ProgressChanged);
            OnError = new ProgressError(backgroundWorker1_Error);

            ServerPatchPath = string.Empty;
            DataList = new List<StructDataInfo>();
        }

        /// <summary>
        /// Unticking disables and clears the box and drops the Full Client row. Ticking guesses the
        /// folder from country and version; when either is missing, or the guessed folder does not
        /// exist, it shows a message and leaves the enabled box for a typed path.
        /// </summary>
        private void chkFullClient_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (chkFullClient.Checked == false)
                {
                    txtFullClient.Enabled = false;
                    txtFullClient.Text = string.Empty;

                    DelListViewItem(PatchType.EM_FULL_CLIENT);
                }
                else if (chkFullClient.Checked == true)
                {
                    txtFullClient.Enabled = true;

                    if (cmbCountry.SelectedIndex == -1)
                    {
                        MessageBox.Show("沒選擇國家，自己輸入路徑吧！");
                        return;
                    }
                    else if (string.IsNullOrEmpty(txtVersion.Text))
                    {
                        MessageBox.Show("沒輸入版號，自己輸入路徑吧！");
                        return;
                    }

                    // For country TW and version 1.2.3 the guess is the Client folder named
                    // 1.2.3.tw under _TW on the binaries share; the suffix is the country in lower
                    // case.
                    string path = string.Format("\\\\share.example\\RABinaries\\_{0}\\Client\\{1}.{2}", cmbCountry.SelectedItem.ToString(), txtVersion.Text, cmbCountry.SelectedItem.ToString().ToLower());

                    if (Directory.Exists(path))
                    {
                        // Setting Text runs txtFullClient_TextChanged first, which already adds
                        // the row; the AddListViewItem call below then finds a row with this Tag
                        // and returns without adding a second.
                        txtFullClient.Text = path;
                        AddListViewItem(PatchType.EM_FULL_CLIENT, path, string.Empty);
                    }
                    else
                    {
                        MessageBox.Show("沒找到資料夾，還是自己輸入路徑吧！");
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Same flow as the Full Client handler, but the guess uses the Patch folder and the result
        /// feeds the Client Patch row.
        /// </summary>
        private void chkClientPath_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (chkClientPath.Checked == false)
                {
                    txtClientPath.Enabled = false;
                    txtClientPath.Text = string.Empty;

                    DelListViewItem(PatchType.EM_CLIENT_PATCH);
                }
                else if (chkClientPath.Checked == true)
                {
                    txtClientPath.Enabled = true;

                    if (cmbCountry.SelectedIndex == -1)
                    {
                        MessageBox.Show("沒選擇國家，自己輸入路徑吧！");
                        return;
                    }
                    else if (string.IsNullOrEmpty(txtVersion.Text))
                    {
                        MessageBox.Show("沒輸入版號，自己輸入路徑吧！");
                        return;
                    }

                    string path = string.Format("\\\\share.example\\RABinaries\\_{0}\\Patch\\{1}.{2}", cmbCountry.SelectedItem.ToString(), txtVersion.Text, cmbCountry.SelectedItem.ToString().ToLower());

                    if (Directory.Exists(path))
                    {
                        txtClientPath.Text = path;
                        AddListViewItem(PatchType.EM_CLIENT_PATCH, path, string.Empty);
                    }
                    else
                    {
                        MessageBox.Show("沒找到資料夾，還是自己輸入路徑吧！");
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Keeps the Full Client row in step with a typed path. Once the text names an existing
        /// folder, the row's source and destination are rewritten, or a row is added if there is
        /// none. Text that names no folder leaves any existing row as it was.
        /// </summary>
        private void txtFullClient_TextChanged(object sender, EventArgs e)
        {
            try
            {
                if (Directory.Exists(txtFullClient.Text))
                {
                    if (!ChangeListViewItem(PatchType.EM_FULL_CLIENT, txtFullClient.Text, string.Empty))
                    {
                        // The title count repeats AddListViewItem's own Tag check; either way at
                        // most one Full Client row is added here.
                        int i = 0;

                        foreach (ListViewItem lvi in lvwSourceDir.Items)
                        {
                            if (lvi.Text == "Full Client")
                            {
                                i++;
                            }
                        }

                        if (i == 0)
                        {
                            AddListViewItem(PatchType.EM_FULL_CLIENT, txtFullClient.Text, string.Empty);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Same as the Full Client text handler, for the Client Patch row and its title.
        /// </summary>
        private void txtClientPath_TextChanged(object sender, EventArgs e)
        {
            try
            {
                if (Directory.Exists(txtClientPath.Text))
                {
                    if (!ChangeListViewItem(PatchType.EM_CLIENT_PATCH, txtClientPath.Text, string.Empty))
                    {
                        int i = 0;

                        foreach (ListViewItem lvi in lvwSourceDir.Items)
                        {
                            if (lvi.Text == "Client Patch")
                            {
                                i++;
                            }
                        }

                        if (i == 0)
                        {
                            AddListViewItem(PatchType.EM_CLIENT_PATCH, txtClientPath.Text, string.Empty);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Ticking or unticking drives Binary, GlobalDB and Resource to the same state, and each of
        /// their handlers then adds or removes its own row.
        /// </summary>
        private void chkServerPath_CheckedChanged(object sender, EventArgs e)
        {
            // Read before the children are set: with no server, clearing Binary clears this box.
            bool isChecked = chkServerPath.Checked;

            try
            {
                chkBinary.Checked = chkServerPath.Checked;
                chkGlobalDB.Checked = chkServerPath.Checked;
                chkResource.Checked = chkServerPath.Checked;

                if (cmbServer.SelectedIndex == -1 || cmbCountry.SelectedIndex == -1)
                {
                    if (isChecked) MessageBox.Show("國家或來源Server尚未設定！");
                    // If still ticked, setting Checked here fires this handler again with Checked
                    // false. That second pass clears the children and shows no message.
                    chkServerPath.Checked = false;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// The Binary source is the chosen server's root folder, with a Server subfolder added for
        /// the GS5 entry. If that folder is missing, the box keeps its tick but the row is removed.
        /// </summary>
        private void chkBinary_CheckedChanged(object sender, EventArgs e)
        {
            string path = string.Empty;

            try
            {
                if (chkBinary.Checked == true && cmbServer.SelectedIndex > -1)
                {
                    if (((ComboBoxData)cmbServer.SelectedItem).DataName == "GS5")
                    {
                        path = cmbServer.SelectedValue + "\\Server";
                    }
                    else
                    {
                        path = cmbServer.SelectedValue + "";
                    }

                    if (!Directory.Exists(path))
                    {
                        path = string.Empty;
                        DelListViewItem(PatchType.EM_BINARY);
                    }
                    else
                    {
                        AddListViewItem(PatchType.EM_BINARY, path, string.Empty);
                    }
                }
                else
                {
                    DelListViewItem(PatchType.EM_BINARY);
                    // Reached both when unticked and when ticked with no server. In the second
                    // case, forcing Checked to false re-enters this handler once with false, and
                    // that pass changes nothing more here.
                    chkBinary.Checked = false;

                    // When Binary goes off while GlobalDB and Resource are both off, Server Patch
                    // is cleared as well.
                    if (chkGlobalDB.Checked == false && chkResource.Checked == false) chkServerPath.Checked = false;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// The GlobalDB row has no file or folder to check. Its source is TW_GlobalDB_ followed by
        /// the server's name, for TS1 that is TW_GlobalDB_TS1, and Copy_Output passes that text to
        /// the database backup.
        /// </summary>
        private void chkGlobalDB_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (chkGlobalDB.Checked == true && cmbServer.SelectedIndex > -1)
                {
                    if (cmbServer.SelectedIndex > -1) AddListViewItem(PatchType.EM_GLOBALDB, "TW_GlobalDB_" + ((ComboBoxData)cmbServer.SelectedItem).DataName, string.Empty);
                }
                else
                {
                    DelListViewItem(PatchType.EM_GLOBALDB);
                    chkGlobalDB.Checked = false;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Setting both top tree nodes fires trvResource_AfterCheck for each, which adds or removes
        /// the fdb and wdb rows. Without a server and a country, the box then forces itself off,
        /// and that second pass unticks the nodes again.
        /// </summary>
        private void chkResource_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                trvResource.Nodes["nodeFdb"].Checked = chkResource.Checked;
                trvResource.Nodes["nodeWdb"].Checked = chkResource.Checked;

                if (cmbServer.SelectedIndex == -1 || cmbCountry.SelectedIndex == -1) chkResource.Checked = false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Each node adds or removes its own row by node text, then the parent's tick is brought in
        /// line with its children. Unticking fdb or wdb clears Resource once the other top node is
        /// also off.
        /// </summary>
        private void trvResource_AfterCheck(object sender, TreeViewEventArgs e)
        {
            try
            {
                switch (e.Node.Text)
                {
                    // When fdb is unticked while wdb is off, Resource is cleared first. Each child
                    // is then set to fdb's state, which fires this handler for data, LUAScript and
                    // model in turn, so ticking fdb adds each of those rows whose file exists.
                    case "fdb":
                        if (e.Node.Checked != true)
                        {
                            if (trvResource.Nodes["nodeWdb"].Checked == false) chkResource.Checked = false;
                        }

                        foreach (TreeNode node in e.Node.Nodes)
                        {
                            node.Checked = e.Node.Checked;
                        }

                        break;
                    case "data":
                        txtDataSource.Enabled = e.Node.Checked;

                        if (e.Node.Checked)
                        {
                            if (rdoData_Client.Checked)
                            {
                                // Setting Text fires txtDataSource_TextChanged, which may already
                                // add or update the data.fdb row; the search below keeps a second
                                // row out.
                                txtDataSource.Text = GetFileSource("Client_" + e.Node.Text);
                            }
                            else if (rdoData_Server.Checked)
                            {
                                txtDataSource.Text = GetFileSource("Server_" + e.Node.Text);
                            }

                            if (File.Exists(txtDataSource.Text))
                            {
                                bool isHave = false;

                                foreach (ListViewItem lvi in lvwSourceDir.Items)
                                {
                                    // Matches by containment, so the title data.fdb counts for the
                                    // node text data.
                                    if (lvi.Text.Contains(e.Node.Text))
                                    {
                                        isHave = true;
                                        break;
                                    }
                                }

                                if (!isHave) AddListViewItem(PatchType.EM_DATA_FDB, txtDataSource.Text, string.Empty);
                            }
                            else DelListViewItem(PatchType.EM_DATA_FDB);
                        }
                        else
                        {
                            txtDataSource.Text = string.Empty;
                            DelListViewItem(PatchType.EM_DATA_FDB);
                        }

                        break;
                    case "LUAScript":
                        // LUAScript always comes from the server's resource folder; unlike data
                        // and model it has no Client or Server choice.
                        string strPath = GetFileSource(e.Node.Text);

                        if (e.Node.Checked)
                        {
                            if (File.Exists(strPath))
                            {
                                bool isHave = false;

                                foreach (ListViewItem lvi in lvwSourceDir.Items)
                                {
                                    if (lvi.Text.Contains(e.Node.Text))
                                    {
                                        isHave = true;
                                        break;
                                    }
                                }

                                if (!isHave) AddListViewItem(PatchType.EM_LUASCRIPT_FDB, strPath, string.Empty);
                            }
                            else DelListViewItem(PatchType.EM_LUASCRIPT_FDB);
                        }
                        else DelListViewItem(PatchType.EM_LUASCRIPT_FDB);

                        break;
                    case "model":
                        txtModelSource.Enabled = e.Node.Checked;

                        if (e.Node.Checked)
                        {
                            if (rdoModel_Client.Checked)
                            {
                                txtModelSource.Text = GetFileSource("Client_" + e.Node.Text);
                            }
                            else if (rdoModel_Server.Checked)
                            {
                                txtModelSource.Text = GetFileSource("Server_" + e.Node.Text);
                            }

                            if (File.Exists(txtModelSource.Text))
                            {
                                bool isHave = false;

                                foreach (ListViewItem lvi in lvwSourceDir.Items)
                                {
                                    if (lvi.Text.Contains(e.Node.Text))
                                    {
                                        isHave = true;
                                        break;
                                    }
                                }

                                if (!isHave) AddListViewItem(PatchType.EM_MODEL_FDB, txtModelSource.Text, string.Empty);
                            }
                            else
                            {
                                DelListViewItem(PatchType.EM_MODEL_FDB);
                            }
                        }
                        else
                        {
                            txtModelSource.Text = string.Empty;
                            DelListViewItem(PatchType.EM_MODEL_FDB);
                        }

                        break;
                    case "wdb":
                        // wdb is a folder, so existence is checked with Directory.Exists, and
                        // Copy_Output later copies its whole tree.
                        string path_wdb = GetFileSource(e.Node.Text);

                        if (e.Node.Checked)
                        {
                            if (Directory.Exists(path_wdb))
                            {
                                AddListViewItem(PatchType.EM_WDB, path_wdb, string.Empty);
                            }
                            else
                            {
                                DelListViewItem(PatchType.EM_WDB);
                            }
                        }
                        else
                        {
                            DelListViewItem(PatchType.EM_WDB);
                            if (trvResource.Nodes["nodeFdb"].Checked == false) chkResource.Checked = false;
                        }

                        break;
                }

                // Only the fdb node has children, so this only affects fdb. Unticking the last
                // checked child clears fdb, and ticking the last unchecked one sets it. For
                // example, with data and model ticked, ticking LUAScript sets fdb. Changing fdb
                // fires this handler again for the fdb case.
                if (e.Node.Parent != null)
                {
                    bool isNoneChecked = true;
                    bool isAllChecked = true;

                    foreach (TreeNode node in e.Node.Parent.Nodes)
                    {
                        if (node.Checked == true)
                        {
                            isNoneChecked = false;
                            break;
                        }
                    }

                    foreach (TreeNode node in e.Node.Parent.Nodes)
                    {
                        if (node.Checked != true)
                        {
                            isAllChecked = false;
                            break;
                        }
                    }

                    if (isNoneChecked && e.Node.Parent.Checked == true) e.Node.Parent.Checked = false;
                    if (isAllChecked && e.Node.Parent.Checked == false) e.Node.Parent.Checked = true;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Switching the data source while the data node is ticked re-reads the path for the new
        /// side and rewrites the data.fdb row. CheckedChanged fires for both buttons of a pair, but
        /// only the one becoming checked passes the test.
        /// </summary>
        private void rdoData_Client_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (rdoData_Client.Checked && trvResource.Nodes["nodeFdb"].Nodes["nodeData"].Checked)
                {
                    txtDataSource.Text = GetFileSource("Client_data");
                    ChangeListViewItem(PatchType.EM_DATA_FDB, txtDataSource.Text, string.Empty);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Server half of the data pair; the source then comes from the server's resource folder.
        /// </summary>
        private void rdoData_Server_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (rdoData_Server.Checked && trvResource.Nodes["nodeFdb"].Nodes["nodeData"].Checked)
                {
                    txtDataSource.Text = GetFileSource("Server_data");
                    ChangeListViewItem(PatchType.EM_DATA_FDB, txtDataSource.Text, string.Empty);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Same as the data pair, for model.fdb and the model node.
        /// </summary>
        private void rdoModel_Client_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (rdoModel_Client.Checked && trvResource.Nodes["nodeFdb"].Nodes["nodeModel"].Checked)
                {
                    txtModelSource.Text = GetFileSource("Client_model");
                    ChangeListViewItem(PatchType.EM_MODEL_FDB, txtModelSource.Text, string.Empty);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Server half of the model pair.
        /// </summary>
        private void rdoModel_Server_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (rdoModel_Server.Checked && trvResource.Nodes["nodeFdb"].Nodes["nodeModel"].Checked)
                {
                    txtModelSource.Text = GetFileSource("Server_model");
                    ChangeListViewItem(PatchType.EM_MODEL_FDB, txtModelSource.Text, string.Empty);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// A typed path counts only if the file exists and the path contains data. The data.fdb row
        /// is then updated, or added when there is none. Other text leaves the row alone.
        /// </summary>
        private void txtDataSource_TextChanged(object sender, EventArgs e)
        {
            try
            {
                if (File.Exists(txtDataSource.Text) && txtDataSource.Text.Contains("data"))
                {
                    if (!ChangeListViewItem(PatchType.EM_DATA_FDB, txtDataSource.Text, string.Empty))
                    {
                        int i = 0;

                        foreach (ListViewItem lvi in lvwSourceDir.Items)
                        {
                            if (lvi.Text == "data.fdb")
                            {
                                i++;
                            }
                        }

                        if (i == 0)
                        {
                            AddListViewItem(PatchType.EM_DATA_FDB, txtDataSource.Text, string.Empty);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Same as the data box, for model.fdb and paths containing model.
        /// </summary>
        private void txtModelSource_TextChanged(object sender, EventArgs e)
        {
            try
            {
                if (File.Exists(txtModelSource.Text) && txtModelSource.Text.Contains("model"))
                {
                    if (!ChangeListViewItem(PatchType.EM_MODEL_FDB, txtModelSource.Text, string.Empty))
                    {
                        int i = 0;

                        foreach (ListViewItem lvi in lvwSourceDir.Items)
                        {
                            if (lvi.Text == "model.fdb")
                            {
                                i++;
                            }
                        }

                        if (i == 0)
                        {
                            AddListViewItem(PatchType.EM_MODEL_FDB, txtModelSource.Text, string.Empty);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Right-clicking a row undoes its option through ResetOption. That unticks the matching
        /// control, so the row is removed by the control's own handler.
        /// </summary>
        private void lvwSourceDir_MouseClick(object sender, MouseEventArgs e)
        {
            if (lvwSourceDir.SelectedItems == null) return;

            try
            {
                if (e.Button == MouseButtons.Right)
                {
                    ResetOption(lvwSourceDir.SelectedItems[0].Text);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Only a double-click on sub-item 2, the destination column, opens the inline editor;
        /// source and title cannot be edited this way.
        /// </summary>
        private void lvwSourceDir_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            try
            {
                ListViewItem.ListViewSubItem subItem = this.lvwSourceDir.HitTest(e.X, e.Y).SubItem;
                ListViewItem item = this.lvwSourceDir.HitTest(e.X, e.Y).Item;

                if (subItem != null)
                {
                    if (subItem == item.SubItems[2])
                    {
                        Edit_ListView_Item(subItem);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Add is enabled only while the text names an existing folder or file.
        /// </summary>
        private void txtOther_TextChanged(object sender, EventArgs e)
        {
            if (Directory.Exists(txtOther.Text) || File.Exists(txtOther.Text))
            {
                btnAdd.Enabled = true;
            }
            else
            {
                btnAdd.Enabled = false;
            }
        }

        /// <summary>
        /// Refuses a source already used by any row whose title contains other. Clearing the box
        /// afterwards disables Add again through txtOther_TextChanged.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            try
            {
                foreach (ListViewItem lvi in this.lvwSourceDir.Items)
                {
                    if (lvi.Text.Contains("other"))
                    {
                        if (lvi.SubItems[1].Text == txtOther.Text)
                        {
                            MessageBox.Show("來源已重覆！");
                            return;
                        }
                    }
                }

                AddListViewItem(PatchType.EM_OTHER, txtOther.Text, string.Empty);
                txtOther.Text = string.Empty;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Start needs both an upload option and at least one row. Adding and removing rows
        /// checks this again.
        /// </summary>
        private void cmbUploadOption_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cmbUploadOption.SelectedIndex != -1 && lvwSourceDir.Items.Count != 0)
                btnStart.Enabled = true;
            else
                btnStart.Enabled = false;
        }

        /// <summary>
        /// Copies each row into DataList so the worker does not walk the list view's rows. The Tag
        /// becomes the type, and columns 1 and 2 become source and destination, including any
        /// destination edited by hand.
        /// </summary>
        private void btnStart_Click(object sender, EventArgs e)
        {
            try
            {
                if (DataList != null)
                {
                    DataList.Clear();
                }
                else
                {
                    DataList = new List<StructDataInfo>();
                }

                foreach (ListViewItem lvi in lvwSourceDir.Items)
                {
                    StructDataInfo info = new StructDataInfo();

                    info.Type = (PatchType)lvi.Tag;
                    info.Source = lvi.SubItems[1].Text;
                    info.Dest = lvi.SubItems[2].Text;

                    DataList.Add(info);
                }

                // Start stays disabled until RunWorkerCompleted enables it again; the option index
                // arrives in DoWork as e.Argument.
                btnStart.Enabled = false;
                backgroundWorker1.RunWorkerAsync(cmbUploadOption.SelectedIndex);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        #endregion Event
        #region Background

        /// <summary>
        /// Works on the snapshot. Every option copies and outputs; the second and third also
        /// archive each Full Client, Client Patch and other row to its destination, then the
        /// server-patch folder when the run wrote it. The third option's upload has no target, so
        /// it runs the same steps as the second.
        /// </summary>
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            bool isCompress = (int)e.Argument > 0;
            List<StructDataInfo> archives = new List<StructDataInfo>();

            foreach (StructDataInfo info in DataList)
            {
                // A row with an empty destination is not archived. Examples are a Full Client or
                // other source that was not a folder when its row was made.
                if (isCompress && !string.IsNullOrEmpty(info.Dest) &&
                    (info.Type == PatchType.EM_FULL_CLIENT || info.Type == PatchType.EM_CLIENT_PATCH || info.Type == PatchType.EM_OTHER))
                    archives.Add(info);
            }

            // With two archive rows, steps is 4: copy at 0, archives at 1 and 2, and the server
            // patch at 3. Copy-only runs have a single step.
            int steps = isCompress ? archives.Count + 2 : 1;

            // A cancelled copy ends the run here, so nothing is archived.
            if (!RunStep("複製、輸出", 0, steps, ServerPatchPath, Copy_Output)) return;

            for (int i = 0; i < archives.Count; i++)
            {
                string source = archives[i].Source;
                string dest = archives[i].Dest;
                // The destination splits at its last backslash into a folder and a name for
                // CheckDir_Compress. For D:\out\<MMdd>_pkg_rar the folder is D:\out and the name
                // is <MMdd>_pkg_rar.
                int cut = dest.LastIndexOf('\\');

                if (!RunStep("壓縮 " + GetTitleByENUM(archives[i].Type), i + 1, steps, source, delegate
                {
                    new Compress().CheckDir_Compress(source, dest.Substring(0, cut), dest.Substring(cut + 1));
                })) return;
            }

            // Runs only when the copy actually created the server-patch folder. Its result is
            // ignored because no step follows.
            if (isCompress && Directory.Exists(ServerPatchPath))
                RunStep("壓縮 Server Patch", steps - 1, steps, ServerPatchPath, delegate { new Compress().CheckDir_Compress(ServerPatchPath, "", ""); });
        }

        /// <summary>
        /// Reports the step, then runs it. A step that throws is reported with its path and run
        /// again while the user answers Retry; it returns false once the user cancels.
        /// </summary>
        private bool RunStep(string name, int step, int steps, string path, MethodInvoker work)
        {
            // Invoke waits until the status label and progress bar show this step before the work
            // starts.
            this.Invoke(OnChange, new UIProgress(name, step, steps));

            while (true)
            {
                try
                {
                    work();
                    return true;
                }
                catch (Exception ex)
                {
                    // UIError starts at Cancel, so any answer other than Retry ends the step with
                    // false.
                    UIError err = new UIError(ex, path);
                    this.Invoke(OnError, err);
                    if (err.result != DialogResult.Retry) return false;
                }
            }
        }

        /// <summary>
        /// Also reached after a cancelled step, because DoWork then simply returns and the status
        /// shows the finished text. An exception escaping DoWork shows its message instead.
        /// </summary>
        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            toolStripStatusLabel2.Text = e.Error == null ? "結束" : e.Error.Message;
            toolStripProgressBar1.Value = toolStripProgressBar1.Maximum;
            btnStart.Enabled = true;
        }

        /// <summary>
        /// bytes and maxbytes carry step numbers here, not byte counts. Maximum is set before Value
        /// so that the value stays within range.
        /// </summary>
        private void backgroundWorker1_ProgressChanged(UIProgress info)
        {
            toolStripStatusLabel2.Text = info.name;
            toolStripProgressBar1.Maximum = (int)info.maxbytes;
            toolStripProgressBar1.Value = (int)info.bytes;
        }

        /// <summary>
        /// Runs on the UI thread through Invoke and stores the button pressed, which RunStep reads
        /// once Invoke returns.
        /// </summary>
        private void backgroundWorker1_Error(UIError err)
        {
            err.result = MessageBox.Show(string.Format("{0}\n{1}", err.path, err.msg), "Error", MessageBoxButtons.RetryCancel, MessageBoxIcon.Error);
        }

        #endregion BackGround

        private class UIProgress
        {
            public string name;
            public long bytes;
            public long maxbytes;

            public UIProgress(string name_, long bytes_, long maxbytes_)
            {
                name = name_;
                bytes = bytes_;
                maxbytes = maxbytes_;
            }
        }

        private class UIError
        {
            public string msg;
            public string path;
            public DialogResult result;

            public UIError(System.Exception ex, string path_)
            {
                msg = ex.Message;
                path = path_;
                result = DialogResult.Cancel;
            }
        }

        /// <summary>
        /// The DataName of each entry is what the Binary and resource lookups compare with GS5;
        /// DataValue is the root folder those lookups build on.
        /// </summary>
        public static List<ComboBoxData> InitializeServerSource()
        {
            List<ComboBoxData> List = new List<ComboBoxData>();

            List.Add(new ComboBoxData("GS5", "\\\\live.example\\Dravemex"));
            List.Add(new ComboBoxData("TS1", "\\\\stage1.example\\Dravemex\\TS1_Server"));
            List.Add(new ComboBoxData("TS2", "\\\\stage2.example\\Dravemex\\TS2_Server"));
            List.Add(new ComboBoxData("TS3", "\\\\stage3.example\\Dravemex\\TS3_Server"));
            List.Add(new ComboBoxData("TS4", "\\\\stage4.example\\Dravemex\\TS4_Server"));
            List.Add(new ComboBoxData("TS5", "\\\\stage5.example\\Dravemex\\TS5_Server"));

            return List;
        }

        /// <summary>
        /// Maps a key to a source path. Client_data and Client_model point into the Patch folder
        /// for the chosen country and version on the binaries share. The other keys point into the
        /// server's resource folder, which is ServerResource for GS5 and Resource otherwise. It
        /// returns empty when no server is chosen, the resource folder is missing, a client key has
        /// no country, or the key is unknown.
        /// </summary>
        public string GetFileSource(string Key)
        {
            try
            {
                string path_Source = string.Empty;
                string path_Resource = string.Empty;

                if (cmbServer.SelectedIndex == -1) return string.Empty;

                if (((ComboBoxData)cmbServer.SelectedItem).DataName == "GS5")
                {
                    path_Resource = cmbServer.SelectedValue + "\\ServerResource";
                }
                else
                {
                    path_Resource = cmbServer.SelectedValue + "\\Resource";
                }

                if (!Directory.Exists(path_Resource)) return string.Empty;

                switch (Key)
                {
                    case "Client_data":
                        // For TW and 1.2.3 the path ends in _TW\Patch\1.2.3.tw\fdb\data.fdb.
                        path_Source = cmbCountry.SelectedIndex == -1 ? string.Empty : string.Format("\\\\share.example\\RABinaries\\_{0}\\Patch\\{1}.{2}\\fdb\\data.fdb"
                            , cmbCountry.SelectedItem.ToString(), txtVersion.Text, cmbCountry.SelectedItem.ToString().ToLower());
                        break;
                    case "Server_data":
                        path_Source = path_Resource + "\\fdb\\data.fdb";
                        break;
                    case "Client_model":
                        path_Source = cmbCountry.SelectedIndex == -1 ? string.Empty : string.Format("\\\\share.example\\RABinaries\\_{0}\\Patch\\{1}.{2}\\fdb\\model.fdb"
                            , cmbCountry.SelectedItem.ToString(), txtVersion.Text, cmbCountry.SelectedItem.ToString().ToLower());
                        break;
                    case "Server_model":
                        path_Source = path_Resource + "\\fdb\\model.fdb";
                        break;
                    case "LUAScript":
                        path_Source = path_Resource + "\\fdb\\LUAScript.fdb";
                        break;
                    case "wdb":
                        path_Source = path_Resource + "\\wdb";
                        break;
                }

                return path_Source;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Adds at most one row per type, and returns without change when a row of the type is
        /// present. Other rows are the exception: the first one is titled other, and later ones get
        /// a numbered title through AddListViewItem_OtherName. The destination is computed before
        /// the row is added.
        /// </summary>
        public void AddListViewItem(PatchType type, string path, string status)
        {
            ListViewItem lvi = null;
            int OtherCount = 0;
            string context = GetTitleByENUM(type);

            try
            {
                foreach (ListViewItem _lvi in lvwSourceDir.Items)
                {
                    if ((PatchType)_lvi.Tag == type)
                    {
                        if (type == PatchType.EM_OTHER)
                            OtherCount++;
                        else
                            return;
                    }
                }

                // Example: with other and other_1 present, OtherCount is 2, so the new row is
                // tried as other_2.
                if (OtherCount == 0)
                {
                    lvi = new ListViewItem(new string[] { context, path, GetDestByTypeSource(type, path), status });
                    lvi.Tag = type;
                }
                else
                {
                    string[] list;

                    if (context.Contains("_") && context.Contains("other"))
                    {
                        list = context.Split('_');
                        if (list.Length == 2)
                        {
                            context = list[0];
                            OtherCount += int.Parse(list[1]);
                        }
                    }

                    AddListViewItem_OtherName(context + "_" + OtherCount.ToString(), path, status);
                }

                if (lvi != null) lvwSourceDir.Items.Add(lvi);
                // Rechecks whether Start can be enabled now that the list holds a row.
                cmbUploadOption_SelectedIndexChanged(null, null);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Adds an other row under the given title. When that title is taken, it retries with the
        /// number raised by the count of rows holding it. Example: after other is removed, other_1
        /// and other_2 remain; a new source tries other_2, finds it taken, and lands on other_3.
        /// </summary>
        public void AddListViewItem_OtherName(string title, string path, string status)
        {
            ListViewItem lvi = null;
            int OtherCount = 0;

            try
            {
                if (string.IsNullOrEmpty(path)) return;

                foreach (ListViewItem _lvi in lvwSourceDir.Items)
                {
                    if (_lvi.Text == title)
                    {
                        OtherCount++;
                    }
                }

                if (OtherCount == 0)
                {
                    lvi = new ListViewItem(new string[] { title, path, GetDestByTypeSource(PatchType.EM_OTHER, path), status });
                    lvi.Tag = PatchType.EM_OTHER;
                }
                else
                {
                    string[] list;

                    if (title.Contains("_") && title.Contains("other"))
                    {
                        list = title.Split('_');
                        if (list.Length == 2)
                        {
                            title = list[0];
                            OtherCount += int.Parse(list[1]);
                        }
                    }

                    AddListViewItem_OtherName(title + "_" + OtherCount.ToString(), path, status);
                }

                if (lvi != null) lvwSourceDir.Items.Add(lvi);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Removes the first row whose title matches the type's title, then recomputes destinations
        /// so a removed server row's part leaves the ServerPatchPath name.
        /// </summary>
        public void DelListViewItem(PatchType type)
        {
            try
            {
                string context = GetTitleByENUM(type);

                foreach (ListViewItem lvi in this.lvwSourceDir.Items)
                {
                    if (lvi.Text == context)
                    {
                        this.lvwSourceDir.Items.Remove(lvi);

                        // Called only for its side effect. EM_NONE adds nothing to the name, so
                        // ServerPatchPath is rebuilt from the remaining rows and those rows are
                        // re-pointed.
                        GetDestByTypeSource(PatchType.EM_NONE, "");
                        cmbUploadOption_SelectedIndexChanged(null, null);

                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Rewrites every row of the type with the new source, a recomputed destination and the
        /// status. It returns false when no row has that type, so the caller can add one.
        /// </summary>
        public bool ChangeListViewItem(PatchType type, string path, string status)
        {
            try
            {
                bool isChange = false;

                foreach (ListViewItem lvi in lvwSourceDir.Items)
                {
                    if ((PatchType)lvi.Tag == type)
                    {
                        lvi.SubItems[1].Text = path;
                        // Recomputing also refreshes ServerPatchPath, for example when a folder of
                        // the old name has since been created.
                        lvi.SubItems[2].Text = GetDestByTypeSource(type, path);
                        lvi.SubItems[3].Text = status;
                        isChange = true;
                    }
                }

                return isChange;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// These titles are the first column's text and the keys that DelListViewItem, ResetOption
        /// and the text handlers compare against, so changing one means changing those string
        /// checks too. A type with no case gets an empty title.
        /// </summary>
        public static string GetTitleByENUM(PatchType type)
        {
            string context = string.Empty;

            switch (type)
            {
                case PatchType.EM_FULL_CLIENT:
                    context = "Full Client";
                    break;
                case PatchType.EM_CLIENT_PATCH:
                    context = "Client Patch";
                    break;
                case PatchType.EM_BINARY:
                    context = "Binary";
                    break;
                case PatchType.EM_GLOBALDB:
                    context = "GlobalDB";
                    break;
                case PatchType.EM_DATA_FDB:
                    context = "data.fdb";
                    break;
                case PatchType.EM_LUASCRIPT_FDB:
                    context = "LUAScript.fdb";
                    break;
                case PatchType.EM_MODEL_FDB:
                    context = "model.fdb";
                    break;
                case PatchType.EM_WDB:
                    context = "wdb";
                    break;
                case PatchType.EM_OTHER:
                    context = "other";
                    break;
            }

            return context;
        }

        /// <summary>
        /// Unticking a box or tree node fires its handler, which removes the row. Other rows have
        /// no control, so they are removed here directly.
        /// </summary>
        public void ResetOption(string title)
        {
            switch (title)
            {
                case "Full Client":
                    chkFullClient.Checked = false;
                    txtFullClient.Text = string.Empty;
                    break;
                case "Client Patch":
                    chkClientPath.Checked = false;
                    txtClientPath.Text = string.Empty;
                    break;
                case "Binary":
                    chkBinary.Checked = false;
                    break;
                case "GlobalDB":
                    chkGlobalDB.Checked = false;
                    break;
                case "data.fdb":
                    txtDataSource.Text = string.Empty;
                    rdoData_Server.Checked = true;
                    // The node is unticked last, so its handler clears the box and removes the row
                    // even if switching the radio to Server refilled them. Nodes[0].Nodes[0]
                    // relies on the designer order, data, LUAScript, model under fdb.
                    trvResource.Nodes[0].Nodes[0].Checked = false;
                    break;
                case "LUAScript.fdb":
                    trvResource.Nodes[0].Nodes[1].Checked = false;
                    break;
                case "model.fdb":
                    txtModelSource.Text = string.Empty;
                    rdoModel_Server.Checked = true;
                    trvResource.Nodes[0].Nodes[2].Checked = false;
                    break;
                case "wdb":
                    trvResource.Nodes[1].Checked = false;
                    break;
            }

            if (title.Contains("other"))
            {
                foreach (ListViewItem lvi in lvwSourceDir.Items)
                {
                    if (lvi.Text == title)
                    {
                        lvwSourceDir.Items.Remove(lvi);
                        cmbUploadOption_SelectedIndexChanged(null, null);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Each server-side type owns a fixed slot of the eight-entry name list: bi, db, data, lua,
        /// model and wdb in slots 0 to 5. Slots 6 and 7 are filled only when GetDestByTypeSource
        /// merges groups. Client and other types leave the list untouched.
        /// </summary>
        public void SetServerPatchContext(PatchType type, ref string[] ContextList)
        {
            switch (type)
            {
                case PatchType.EM_BINARY:
                    ContextList[0] = "bi";
                    break;
                case PatchType.EM_GLOBALDB:
                    ContextList[1] = "db";
                    break;
                case PatchType.EM_DATA_FDB:
                    ContextList[2] = "data";
                    break;
                case PatchType.EM_LUASCRIPT_FDB:
                    ContextList[3] = "lua";
                    break;
                case PatchType.EM_MODEL_FDB:
                    ContextList[4] = "model";
                    break;
                case PatchType.EM_WDB:
                    ContextList[5] = "wdb";
                    break;
            }
        }

        /// <summary>
        /// Re-points the destination column of every server-side row at the current
        /// ServerPatchPath. Any other row type keeps its text, because dest is reset to null after
        /// each row and only a set dest is written.
        /// </summary>
        public void UpdateServerPatchDest()
        {
            string dest = null;

            foreach (ListViewItem lvi in lvwSourceDir.Items)
            {
                try
                {
                    // With an empty ServerPatchPath, every destination is left as it was.
                    if (!string.IsNullOrEmpty(ServerPatchPath))
                    {
                        switch ((PatchType)lvi.Tag)
                        {
                            case PatchType.EM_BINARY:
                                dest = string.Format("{0}\\Binary", ServerPatchPath);
                                break;
                            case PatchType.EM_GLOBALDB:
                                dest = string.Format("{0}\\Database", ServerPatchPath);
                                break;
                            case PatchType.EM_DATA_FDB:
                            case PatchType.EM_LUASCRIPT_FDB:
                            case PatchType.EM_MODEL_FDB:
                                dest = string.Format("{0}\\Resource\\fdb", ServerPatchPath);
                                break;
                            case PatchType.EM_WDB:
                                dest = string.Format("{0}\\Resource\\wdb", ServerPatchPath);
                                break;
                        }

                        if (dest != null) lvi.SubItems[2].Text = dest;
                        dest = null;
                    }
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Returns the destination for a row of the given type and source. As a side effect it
        /// rebuilds ServerPatchPath from the listed server-side rows plus this type, and re-points
        /// those rows when the path changes.
        /// </summary>
        public string GetDestByTypeSource(PatchType type, string source)
        {
            string dest = string.Empty;

            string context = string.Empty;
            string patchPath = string.Empty;
            string[] list = new string[8];

            try
            {
                if (cmbCountry.SelectedIndex > -1 && !string.IsNullOrEmpty(txtVersion.Text))
                {
                    //把Server patch 加入
                    foreach (ListViewItem lvi in lvwSourceDir.Items)
                    {
                        SetServerPatchContext((PatchType)lvi.Tag, ref list);
                    }
                    // The row being added is counted here because it is not yet in the list; a
                    // type already present just sets the same slot again.
                    SetServerPatchContext(type, ref list);

                    //如果為data、lua、model則fdb
                    if (list[2] == "data" && list[3] == "lua" && list[4] == "model")
                    {
                        list[6] = "fdb";
                        list[2] = string.Empty;
                        list[3] = string.Empty;
                        list[4] = string.Empty;
                    }

                    //如果為fdbwdb則re
                    if (list[6] == "fdb" && list[5] == "wdb")
                    {
                        list[7] = "re";
                        list[6] = string.Empty;
                        list[5] = string.Empty;
                    }

                    //如果Server只有bidbre，則不加入Server patch名稱
                    if (list[0] == "bi" && list[1] == "db" && list[7] == "re")
                    {
                        // Example: Binary, data.fdb and wdb rows give bi,data,wdb and the suffix
                        // (bi,data,wdb). All six server types merge to fdb, then to re, and
                        // finally to no suffix at all.
                        list = null;
                    }

                    //整理Server patch名稱
                    if (list != null)
                    {
                        foreach (string s in list)
                        {
                            if (!string.IsNullOrEmpty(s))
                            {
                                if (string.IsNullOrEmpty(context))
                                    context = s;
                                else
                                    context = context + "," + s;
                            }
                        }
                    }
                    else
                        context = string.Empty;

                    list = null;

                    //組成Patch Folder路徑
                    if (!string.IsNullOrEmpty(context)) context = string.Format("({0})", context);

                    string _path = @"{0}\_{1}\{2}\{3}_{4}{5}";

                    // Example: country TW and version 1.2.3 give
                    // \\share.example\RABinaries\ServerUpdate\_TW\1.2\<MMdd>_1.2.3(bi,data). The
                    // middle folder drops the last version segment; a version without a dot, such
                    // as 5, is used whole (_TW\5\<MMdd>_5).
                    patchPath = string.Format(_path, "\\\\share.example\\RABinaries\\ServerUpdate", cmbCountry.SelectedItem.ToString(),
                        txtVersion.Text.Contains(".") ? txtVersion.Text.Substring(0, txtVersion.Text.LastIndexOf(".")) : txtVersion.Text,
                        DateTime.Now.ToString("MMdd"), txtVersion.Text, context);

                    context = string.Empty;
                    _path = string.Empty;
                }

                string path = patchPath;
                int i = 1;

                // An existing folder gets -1, -2 and so on appended until a free name is found; if
                // a name ending in (bi) and its -1 both exist, the result ends in (bi)-2. An empty
                // name skips the loop and stays empty.
                while (Directory.Exists(path))
                {
                    path = patchPath + "-" + i.ToString();
                    i++;
                }

                // Only a change re-points the server rows, so a hand-edited destination on a
                // server row lasts until the name changes.
                if (!this.ServerPatchPath.Equals(path))
                {
                    this.ServerPatchPath = path;
                    UpdateServerPatchDest();
                }

                patchPath = string.Empty;
                path = string.Empty;
                // A folder typed with a trailing backslash is named as the folder itself, so its
                // archive goes beside it and not into it.
                source = source.TrimEnd('\\');

                switch (type)
                {
                    // Full Client and other archives go beside the source folder: for D:\out\pkg
                    // the destination is D:\out\<MMdd>_pkg_rar. A source that is not an existing
                    // folder gives an empty destination.
                    case PatchType.EM_FULL_CLIENT:
                        if (!string.IsNullOrEmpty(source) && Directory.Exists(source))
                        {
                            dest = string.Format(@"{0}{1}_{2}_rar", source.Substring(0, source.LastIndexOf(@"\") + 1), DateTime.Now.ToString("MMdd"), source.Substring(source.LastIndexOf(@"\") + 1));
                        }
                        break;
                    case PatchType.EM_CLIENT_PATCH:
                        // Builds the same name as Full Client without checking the folder; here
                        // the format supplies the backslash that the Substring leaves out.
                        dest = string.Format(@"{0}\{1}_{2}_rar", source.Substring(0, source.LastIndexOf(@"\")), DateTime.Now.ToString("MMdd"), source.Substring(source.LastIndexOf(@"\") + 1));
                        break;
                    case PatchType.EM_BINARY:
                        dest = string.Format("{0}\\Binary", ServerPatchPath);
                        break;
                    case PatchType.EM_GLOBALDB:
                        dest = string.Format("{0}\\Database", ServerPatchPath);
                        break;
                    case PatchType.EM_DATA_FDB:
                    case PatchType.EM_LUASCRIPT_FDB:
                    case PatchType.EM_MODEL_FDB:
                        dest = string.Format("{0}\\Resource\\fdb", ServerPatchPath);
                        break;
                    case PatchType.EM_WDB:
                        dest = string.Format("{0}\\Resource\\wdb", ServerPatchPath);
                        break;
                    // A file added as other gets no destination, so the worker neither archives
                    // nor copies it.
                    case PatchType.EM_OTHER:
                        if (!string.IsNullOrEmpty(source) && Directory.Exists(source))
                        {
                            dest = string.Format(@"{0}{1}_{2}_rar", source.Substring(0, source.LastIndexOf(@"\") + 1), DateTime.Now.ToString("MMdd"), source.Substring(source.LastIndexOf(@"\") + 1));
                        }
                        break;
                }

                return dest;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Moves the hidden txtColumn to the cell's bounds shifted down one row height, two pixels
        /// right and two wider. It fills the box with the cell text and tags it with the sub-item;
        /// from then on each keystroke writes into the cell until focus leaves.
        /// </summary>
        public void Edit_ListView_Item(ListViewItem.ListViewSubItem subItem)
        {
            if (lvwSourceDir.SelectedItems == null) return;

            Rectangle rect = subItem.Bounds;
            rect.Y += rect.Height;
            rect.X += 2;
            rect.Width += 2;
            txtColumn.Bounds = rect;
            txtColumn.BringToFront();
            txtColumn.Text = subItem.Text;
            txtColumn.Leave += new EventHandler(tb_Leave);
            txtColumn.TextChanged += new EventHandler(m_tb_TextChanged);
            txtColumn.Visible = true;
            txtColumn.Tag = subItem;
            txtColumn.Select();
        }

        /// <summary>
        /// Unhooking TextChanged stops later typing in the hidden box from reaching the last edited
        /// cell; unhooking Leave keeps the next edit from adding a second handler.
        /// </summary>
        private void tb_Leave(object sender, EventArgs e)
        {
            txtColumn.TextChanged -= new EventHandler(m_tb_TextChanged);
            txtColumn.Leave -= new EventHandler(tb_Leave);
            (sender as TextBox).Visible = false;
        }

        /// <summary>
        /// Runs on every keystroke, so the cell changes as the user types; there is no separate
        /// commit or cancel step.
        /// </summary>
        private void m_tb_TextChanged(object sender, EventArgs e)
        {
            if ((sender as TextBox).Tag is ListViewItem.ListViewSubItem)
            {
                (txtColumn.Tag as ListViewItem.ListViewSubItem).Text = txtColumn.Text;
            }
        }

        /// <summary>
        /// Runs on the worker thread over DataList. Binary copies the top-level .exe and .pdb
        /// files; GlobalDB backs up and copies the backup file; the three fdb types copy their
        /// single file; wdb copies the whole tree. Client and other rows are left to the archive
        /// steps.
        /// </summary>
        public void Copy_Output()
        {
            try
            {
                foreach (StructDataInfo info in DataList)
                {
                    switch (info.Type)
                    {
                        case PatchType.EM_BINARY:
                            CopyTo(info.Source, info.Dest, "*.exe", false);
                            CopyTo(info.Source, info.Dest, "*.pdb", false);
                            break;
                        case PatchType.EM_GLOBALDB:
                            // The database host, login and password come from the DBServer, DBUser and
                            // DBPassword settings in UploadPatch.exe.config.
                            Database_Backup data_Backup = new Database_Backup(ConfigurationManager.AppSettings["DBServer"], ConfigurationManager.AppSettings["DBUser"], ConfigurationManager.AppSettings["DBPassword"]);
                            // The backup call takes the row's source text and the country name,
                            // and returns the path of the file it produced.
                            string filePath = data_Backup.BackupDatabase(info.Source, cmbCountry.SelectedItem.ToString());

                            if (File.Exists(filePath))
                            {
                                if (!Directory.Exists(info.Dest)) Directory.CreateDirectory(info.Dest);
                                // Substring from the last backslash keeps the leading separator,
                                // so the backup keeps its file name inside Dest. File.Copy without
                                // overwrite throws when the file is already there, and RunStep
                                // then offers Retry.
                                File.Copy(filePath, info.Dest + filePath.Substring(filePath.LastIndexOf(@"\")));
                            }

                            break;
                        case PatchType.EM_DATA_FDB:
                        case PatchType.EM_LUASCRIPT_FDB:
                        case PatchType.EM_MODEL_FDB:
                            if (File.Exists(info.Source))
                            {
                                if (!Directory.Exists(info.Dest)) Directory.CreateDirectory(info.Dest);
                                // For data.fdb with Dest P\Resource\fdb, the copy lands at
                                // P\Resource\fdb\data.fdb.
                                File.Copy(info.Source, info.Dest + info.Source.Substring(info.Source.LastIndexOf(@"\")));
                            }

                            break;
                        case PatchType.EM_WDB:
                            CopyTo(info.Source, info.Dest, "*.*", true);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Copies files matching searchPattern from source into target, overwriting existing files.
        /// With accessSubDir it repeats this for each subfolder at the matching path below target.
        /// A missing source copies nothing and returns; a missing target is created. With *.exe and
        /// no recursion, only top-level exe files are copied.
        /// </summary>
        public static void CopyTo(string source, string target, string searchPattern, bool accessSubDir)
        {
            try
            {
                if (!Directory.Exists(source)) return;
                if (!Directory.Exists(target)) Directory.CreateDirectory(target);

                DirectoryInfo dir = new DirectoryInfo(source);

                FileInfo[] sourceFiles = dir.GetFiles(searchPattern);
                foreach (FileInfo file in sourceFiles)
                {
                    file.CopyTo(System.IO.Path.Combine(target, file.Name), true);
                }

                if (accessSubDir)
                {
                    DirectoryInfo[] dirs = dir.GetDirectories();
                    foreach (DirectoryInfo subdir in dirs)
                    {
                        // CreateDirectory returns the folder even when it already exists, so
                        // repeated copies merge into it.
                        DirectoryInfo DestSubdir = Directory.CreateDirectory(Path.Combine(target, subdir.Name));
                        CopyTo(subdir.FullName, DestSubdir.FullName, searchPattern, accessSubDir);
                    }
                }

                dir = null;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Gives the tree nodes the names the handlers look up: nodeFdb, nodeWdb, nodeData and
        /// nodeModel. It also sets the order that ResetOption indexes: fdb then wdb, with data,
        /// LUAScript and model under fdb. Both Data and Model radio pairs start on Server.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("data");
            System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode("LUAScript");
            System.Windows.Forms.TreeNode treeNode3 = new System.Windows.Forms.TreeNode("model");
            System.Windows.Forms.TreeNode treeNode4 = new System.Windows.Forms.TreeNode("fdb", new System.Windows.Forms.TreeNode[] {
            treeNode1,
            treeNode2,
            treeNode3});
            System.Windows.Forms.TreeNode treeNode5 = new System.Windows.Forms.TreeNode("wdb");
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.txtVersion = new System.Windows.Forms.TextBox();
            this.cmbServer = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.cmbCountry = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.rdoModel_Server = new System.Windows.Forms.RadioButton();
            this.rdoModel_Client = new System.Windows.Forms.RadioButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.rdoData_Server = new System.Windows.Forms.RadioButton();
            this.rdoData_Client = new System.Windows.Forms.RadioButton();
            this.chkResource = new System.Windows.Forms.CheckBox();
            this.chkGlobalDB = new System.Windows.Forms.CheckBox();
            this.chkBinary = new System.Windows.Forms.CheckBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.trvResource = new System.Windows.Forms.TreeView();
            this.chkServerPath = new System.Windows.Forms.CheckBox();
            this.txtClientPath = new System.Windows.Forms.TextBox();
            this.txtModelSource = new System.Windows.Forms.TextBox();
            this.chkClientPath = new System.Windows.Forms.CheckBox();
            this.txtDataSource = new System.Windows.Forms.TextBox();
            this.txtFullClient = new System.Windows.Forms.TextBox();
            this.chkFullClient = new System.Windows.Forms.CheckBox();
            this.btnAdd = new System.Windows.Forms.Button();
            this.txtOther = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.txtColumn = new System.Windows.Forms.TextBox();
            this.lvwSourceDir = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel2 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripProgressBar1 = new System.Windows.Forms.ToolStripProgressBar();
            this.cmbUploadOption = new System.Windows.Forms.ComboBox();
            this.btnStart = new System.Windows.Forms.Button();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.txtVersion);
            this.groupBox1.Controls.Add(this.cmbServer);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.cmbCountry);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(742, 93);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "上傳設定";
            // 
            // txtVersion
            // 
            this.txtVersion.Location = new System.Drawing.Point(523, 29);
            this.txtVersion.Name = "txtVersion";
            this.txtVersion.Size = new System.Drawing.Size(100, 22);
            this.txtVersion.TabIndex = 4;
            // 
            // cmbServer
            // 
            this.cmbServer.FormattingEnabled = true;
            this.cmbServer.Location = new System.Drawing.Point(323, 29);
            this.cmbServer.Name = "cmbServer";
            this.cmbServer.Size = new System.Drawing.Size(121, 20);
            this.cmbServer.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("PMingLiU", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.label3.Location = new System.Drawing.Point(473, 32);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(44, 12);
            this.label3.TabIndex = 2;
            this.label3.Text = "版號：";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("PMingLiU", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.label2.Location = new System.Drawing.Point(237, 32);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(80, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "Server來源：";
            // 
            // cmbCountry
            // 
            this.cmbCountry.FormattingEnabled = true;
            this.cmbCountry.Items.AddRange(new object[] {
            "AE",
            "CN",
            "EN",
            "ID",
            "JP",
            "KR",
            "RU",
            "TH",
            "TR",
            "TW",
            "VN"});
            this.cmbCountry.Location = new System.Drawing.Point(82, 29);
            this.cmbCountry.Name = "cmbCountry";
            this.cmbCountry.Size = new System.Drawing.Size(121, 20);
            this.cmbCountry.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("PMingLiU", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.label1.Location = new System.Drawing.Point(6, 32);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(70, 12);
            this.label1.TabIndex = 1;
            this.label1.Text = "國家選擇：";
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox2.Controls.Add(this.panel2);
            this.groupBox2.Controls.Add(this.panel1);
            this.groupBox2.Controls.Add(this.chkResource);
            this.groupBox2.Controls.Add(this.chkGlobalDB);
            this.groupBox2.Controls.Add(this.chkBinary);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.trvResource);
            this.groupBox2.Controls.Add(this.chkServerPath);
            this.groupBox2.Controls.Add(this.txtClientPath);
            this.groupBox2.Controls.Add(this.txtModelSource);
            this.groupBox2.Controls.Add(this.chkClientPath);
            this.groupBox2.Controls.Add(this.txtDataSource);
            this.groupBox2.Controls.Add(this.txtFullClient);
            this.groupBox2.Controls.Add(this.chkFullClient);
            this.groupBox2.Controls.Add(this.btnAdd);
            this.groupBox2.Controls.Add(this.txtOther);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Location = new System.Drawing.Point(12, 111);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(742, 408);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "上傳項目";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.rdoModel_Server);
            this.panel2.Controls.Add(this.rdoModel_Client);
            this.panel2.Location = new System.Drawing.Point(392, 242);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(188, 31);
            this.panel2.TabIndex = 13;
            // 
            // rdoModel_Server
            // 
            this.rdoModel_Server.AutoSize = true;
            this.rdoModel_Server.Checked = true;
            this.rdoModel_Server.Location = new System.Drawing.Point(94, 10);
            this.rdoModel_Server.Name = "rdoModel_Server";
            this.rdoModel_Server.Size = new System.Drawing.Size(53, 16);
            this.rdoModel_Server.TabIndex = 0;
            this.rdoModel_Server.TabStop = true;
            this.rdoModel_Server.Text = "Server";
            this.rdoModel_Server.UseVisualStyleBackColor = true;
            this.rdoModel_Server.CheckedChanged += new System.EventHandler(this.rdoModel_Server_CheckedChanged);
            // 
            // rdoModel_Client
            // 
            this.rdoModel_Client.AutoSize = true;
            this.rdoModel_Client.Location = new System.Drawing.Point(3, 10);
            this.rdoModel_Client.Name = "rdoModel_Client";
            this.rdoModel_Client.Size = new System.Drawing.Size(51, 16);
            this.rdoModel_Client.TabIndex = 0;
            this.rdoModel_Client.TabStop = true;
            this.rdoModel_Client.Text = "Client";
            this.rdoModel_Client.UseVisualStyleBackColor = true;
            this.rdoModel_Client.CheckedChanged += new System.EventHandler(this.rdoModel_Client_CheckedChanged);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.rdoData_Server);
            this.panel1.Controls.Add(this.rdoData_Client);
            this.panel1.Location = new System.Drawing.Point(392, 181);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(188, 31);
            this.panel1.TabIndex = 13;
            // 
            // rdoData_Server
            // 
            this.rdoData_Server.AutoSize = true;
            this.rdoData_Server.Checked = true;
            this.rdoData_Server.Location = new System.Drawing.Point(94, 9);
            this.rdoData_Server.Name = "rdoData_Server";
            this.rdoData_Server.Size = new System.Drawing.Size(53, 16);
            this.rdoData_Server.TabIndex = 0;
            this.rdoData_Server.TabStop = true;
            this.rdoData_Server.Text = "Server";
            this.rdoData_Server.UseVisualStyleBackColor = true;
            this.rdoData_Server.CheckedChanged += new System.EventHandler(this.rdoData_Server_CheckedChanged);
            // 
            // rdoData_Client
            // 
            this.rdoData_Client.AutoSize = true;
            this.rdoData_Client.Location = new System.Drawing.Point(3, 9);
            this.rdoData_Client.Name = "rdoData_Client";
            this.rdoData_Client.Size = new System.Drawing.Size(51, 16);
            this.rdoData_Client.TabIndex = 0;
            this.rdoData_Client.TabStop = true;
            this.rdoData_Client.Text = "Client";
            this.rdoData_Client.UseVisualStyleBackColor = true;
            this.rdoData_Client.CheckedChanged += new System.EventHandler(this.rdoData_Client_CheckedChanged);
            // 
            // chkResource
            // 
            this.chkResource.AutoSize = true;
            this.chkResource.Location = new System.Drawing.Point(19, 181);
            this.chkResource.Name = "chkResource";
            this.chkResource.Size = new System.Drawing.Size(67, 16);
            this.chkResource.TabIndex = 12;
            this.chkResource.Text = "Resource";
            this.chkResource.UseVisualStyleBackColor = true;
            this.chkResource.CheckedChanged += new System.EventHandler(this.chkResource_CheckedChanged);
            // 
            // chkGlobalDB
            // 
            this.chkGlobalDB.AutoSize = true;
            this.chkGlobalDB.Location = new System.Drawing.Point(19, 159);
            this.chkGlobalDB.Name = "chkGlobalDB";
            this.chkGlobalDB.Size = new System.Drawing.Size(71, 16);
            this.chkGlobalDB.TabIndex = 12;
            this.chkGlobalDB.Text = "GlobalDB";
            this.chkGlobalDB.UseVisualStyleBackColor = true;
            this.chkGlobalDB.CheckedChanged += new System.EventHandler(this.chkGlobalDB_CheckedChanged);
            // 
            // chkBinary
            // 
            this.chkBinary.AutoSize = true;
            this.chkBinary.Location = new System.Drawing.Point(19, 137);
            this.chkBinary.Name = "chkBinary";
            this.chkBinary.Size = new System.Drawing.Size(56, 16);
            this.chkBinary.TabIndex = 12;
            this.chkBinary.Text = "Binary";
            this.chkBinary.UseVisualStyleBackColor = true;
            this.chkBinary.CheckedChanged += new System.EventHandler(this.chkBinary_CheckedChanged);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(306, 256);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(80, 12);
            this.label6.TabIndex = 11;
            this.label6.Text = "model.fdb來源:";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(306, 194);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(70, 12);
            this.label5.TabIndex = 11;
            this.label5.Text = "data.fdb來源:";
            // 
            // trvResource
            // 
            this.trvResource.CheckBoxes = true;
            this.trvResource.ItemHeight = 17;
            this.trvResource.Location = new System.Drawing.Point(91, 194);
            this.trvResource.Name = "trvResource";
            treeNode1.Name = "nodeData";
            treeNode1.Text = "data";
            treeNode2.Name = "nodeLUAScript";
            treeNode2.Text = "LUAScript";
            treeNode3.Name = "nodeModel";
            treeNode3.Text = "model";
            treeNode4.Name = "nodeFdb";
            treeNode4.Text = "fdb";
            treeNode5.Name = "nodeWdb";
            treeNode5.Text = "wdb";
            this.trvResource.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode4,
            treeNode5});
            this.trvResource.Size = new System.Drawing.Size(201, 114);
            this.trvResource.TabIndex = 10;
            this.trvResource.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.trvResource_AfterCheck);
            // 
            // chkServerPath
            // 
            this.chkServerPath.AutoSize = true;
            this.chkServerPath.Font = new System.Drawing.Font("PMingLiU", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.chkServerPath.Location = new System.Drawing.Point(7, 115);
            this.chkServerPath.Name = "chkServerPath";
            this.chkServerPath.Size = new System.Drawing.Size(98, 16);
            this.chkServerPath.TabIndex = 8;
            this.chkServerPath.Text = "Server Patch:";
            this.chkServerPath.UseVisualStyleBackColor = true;
            this.chkServerPath.CheckedChanged += new System.EventHandler(this.chkServerPath_CheckedChanged);
            // 
            // txtClientPath
            // 
            this.txtClientPath.Enabled = false;
            this.txtClientPath.Location = new System.Drawing.Point(110, 70);
            this.txtClientPath.Name = "txtClientPath";
            this.txtClientPath.Size = new System.Drawing.Size(406, 22);
            this.txtClientPath.TabIndex = 6;
            this.txtClientPath.TextChanged += new System.EventHandler(this.txtClientPath_TextChanged);
            // 
            // txtModelSource
            // 
            this.txtModelSource.Enabled = false;
            this.txtModelSource.Location = new System.Drawing.Point(298, 276);
            this.txtModelSource.Name = "txtModelSource";
            this.txtModelSource.Size = new System.Drawing.Size(406, 22);
            this.txtModelSource.TabIndex = 6;
            this.txtModelSource.TextChanged += new System.EventHandler(this.txtModelSource_TextChanged);
            // 
            // chkClientPath
            // 
            this.chkClientPath.AutoSize = true;
            this.chkClientPath.Font = new System.Drawing.Font("PMingLiU", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.chkClientPath.Location = new System.Drawing.Point(8, 72);
            this.chkClientPath.Name = "chkClientPath";
            this.chkClientPath.Size = new System.Drawing.Size(96, 16);
            this.chkClientPath.TabIndex = 5;
            this.chkClientPath.Text = "Client Patch:";
            this.chkClientPath.UseVisualStyleBackColor = true;
            this.chkClientPath.CheckedChanged += new System.EventHandler(this.chkClientPath_CheckedChanged);
            // 
            // txtDataSource
            // 
            this.txtDataSource.Enabled = false;
            this.txtDataSource.Location = new System.Drawing.Point(298, 214);
            this.txtDataSource.Name = "txtDataSource";
            this.txtDataSource.Size = new System.Drawing.Size(406, 22);
            this.txtDataSource.TabIndex = 6;
            this.txtDataSource.TextChanged += new System.EventHandler(this.txtDataSource_TextChanged);
            // 
            // txtFullClient
            // 
            this.txtFullClient.Enabled = false;
            this.txtFullClient.Location = new System.Drawing.Point(110, 30);
            this.txtFullClient.Name = "txtFullClient";
            this.txtFullClient.Size = new System.Drawing.Size(406, 22);
            this.txtFullClient.TabIndex = 6;
            this.txtFullClient.TextChanged += new System.EventHandler(this.txtFullClient_TextChanged);
            // 
            // chkFullClient
            // 
            this.chkFullClient.AutoSize = true;
            this.chkFullClient.Font = new System.Drawing.Font("PMingLiU", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.chkFullClient.Location = new System.Drawing.Point(8, 32);
            this.chkFullClient.Name = "chkFullClient";
            this.chkFullClient.Size = new System.Drawing.Size(88, 16);
            this.chkFullClient.TabIndex = 5;
            this.chkFullClient.Text = "Full Client:";
            this.chkFullClient.UseVisualStyleBackColor = true;
            this.chkFullClient.CheckedChanged += new System.EventHandler(this.chkFullClient_CheckedChanged);
            // 
            // btnAdd
            // 
            this.btnAdd.Enabled = false;
            this.btnAdd.Location = new System.Drawing.Point(664, 362);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(72, 23);
            this.btnAdd.TabIndex = 4;
            this.btnAdd.Text = "加入";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // txtOther
            // 
            this.txtOther.Location = new System.Drawing.Point(56, 362);
            this.txtOther.Name = "txtOther";
            this.txtOther.Size = new System.Drawing.Size(602, 22);
            this.txtOther.TabIndex = 3;
            this.txtOther.TextChanged += new System.EventHandler(this.txtOther_TextChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("PMingLiU", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.label4.Location = new System.Drawing.Point(6, 366);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(44, 12);
            this.label4.TabIndex = 0;
            this.label4.Text = "其它：";
            // 
            // groupBox3
            // 
            this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox3.Controls.Add(this.txtColumn);
            this.groupBox3.Controls.Add(this.lvwSourceDir);
            this.groupBox3.Location = new System.Drawing.Point(12, 525);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(742, 204);
            this.groupBox3.TabIndex = 2;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "準備上傳的資料";
            // 
            // txtColumn
            // 
            this.txtColumn.Location = new System.Drawing.Point(405, 43);
            this.txtColumn.Name = "txtColumn";
            this.txtColumn.Size = new System.Drawing.Size(100, 22);
            this.txtColumn.TabIndex = 1;
            this.txtColumn.Visible = false;
            // 
            // lvwSourceDir
            // 
            this.lvwSourceDir.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4});
            this.lvwSourceDir.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvwSourceDir.FullRowSelect = true;
            this.lvwSourceDir.GridLines = true;
            this.lvwSourceDir.Location = new System.Drawing.Point(3, 18);
            this.lvwSourceDir.Name = "lvwSourceDir";
            this.lvwSourceDir.Size = new System.Drawing.Size(736, 183);
            this.lvwSourceDir.TabIndex = 0;
            this.lvwSourceDir.UseCompatibleStateImageBehavior = false;
            this.lvwSourceDir.View = System.Windows.Forms.View.Details;
            this.lvwSourceDir.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lvwSourceDir_MouseDoubleClick);
            this.lvwSourceDir.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lvwSourceDir_MouseClick);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "項目";
            this.columnHeader1.Width = 85;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "來源目錄或檔名";
            this.columnHeader2.Width = 308;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "目標目錄";
            this.columnHeader3.Width = 260;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "狀態";
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1,
            this.toolStripStatusLabel2,
            this.toolStripProgressBar1});
            this.statusStrip1.Location = new System.Drawing.Point(0, 784);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(766, 22);
            this.statusStrip1.TabIndex = 3;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(44, 17);
            this.toolStripStatusLabel1.Text = "狀態：";
            // 
            // toolStripStatusLabel2
            // 
            this.toolStripStatusLabel2.AutoSize = false;
            this.toolStripStatusLabel2.Name = "toolStripStatusLabel2";
            this.toolStripStatusLabel2.Size = new System.Drawing.Size(100, 17);
            this.toolStripStatusLabel2.Text = "默宰羊";
            // 
            // toolStripProgressBar1
            // 
            this.toolStripProgressBar1.Name = "toolStripProgressBar1";
            this.toolStripProgressBar1.Size = new System.Drawing.Size(100, 16);
            // 
            // cmbUploadOption
            // 
            this.cmbUploadOption.FormattingEnabled = true;
            this.cmbUploadOption.Items.AddRange(new object[] {
            "複製、輸出",
            "複製、輸出、壓縮",
            "複製、輸出、壓縮後上傳"});
            this.cmbUploadOption.Location = new System.Drawing.Point(15, 747);
            this.cmbUploadOption.Name = "cmbUploadOption";
            this.cmbUploadOption.Size = new System.Drawing.Size(173, 20);
            this.cmbUploadOption.TabIndex = 4;
            this.cmbUploadOption.SelectedIndexChanged += new System.EventHandler(this.cmbUploadOption_SelectedIndexChanged);
            // 
            // btnStart
            // 
            this.btnStart.Enabled = false;
            this.btnStart.Location = new System.Drawing.Point(194, 745);
            this.btnStart.Name = "btnStart";
            this.btnStart.Size = new System.Drawing.Size(75, 23);
            this.btnStart.TabIndex = 5;
            this.btnStart.Text = "開始";
            this.btnStart.UseVisualStyleBackColor = true;
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            // 
            // NewTask
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(766, 806);
            this.Controls.Add(this.btnStart);
            this.Controls.Add(this.cmbUploadOption);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Name = "NewTask";
            this.Text = "新任務";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ComboBox cmbServer;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cmbCountry;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.TextBox txtOther;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtVersion;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtFullClient;
        private System.Windows.Forms.CheckBox chkFullClient;
        private System.Windows.Forms.CheckBox chkServerPath;
        private System.Windows.Forms.TextBox txtClientPath;
        private System.Windows.Forms.CheckBox chkClientPath;
        private System.Windows.Forms.TreeView trvResource;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox txtModelSource;
        private System.Windows.Forms.TextBox txtDataSource;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel2;
        private System.Windows.Forms.ListView lvwSourceDir;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ToolStripProgressBar toolStripProgressBar1;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        /// <summary>
        /// The item index is the upload option: 0 copies only, and 1 and 2 also compress.
        /// </summary>
        private System.Windows.Forms.ComboBox cmbUploadOption;
        private System.Windows.Forms.Button btnStart;
        private System.Windows.Forms.CheckBox chkResource;
        private System.Windows.Forms.CheckBox chkGlobalDB;
        private System.Windows.Forms.CheckBox chkBinary;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.RadioButton rdoModel_Server;
        private System.Windows.Forms.RadioButton rdoModel_Client;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.RadioButton rdoData_Server;
        private System.Windows.Forms.RadioButton rdoData_Client;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        /// <summary>
        /// Hidden editor that Edit_ListView_Item shows over a destination cell.
        /// </summary>
        private System.Windows.Forms.TextBox txtColumn;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
    }
}
