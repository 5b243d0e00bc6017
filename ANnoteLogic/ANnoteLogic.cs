/*
 * Runs a tabbed note editor. It ties together a tab bar, a panel that holds one HTML editor per
 * tab, and a note tree, and it keeps a list of editors in the same order as the tabs. One editor
 * is current, and every editing command acts on it. Each way of opening a note (picking it in the
 * tree, an open dialog, a path, or a new note, page or blank document) builds an editor, appends
 * it to the list, adds a tab and loads a file into the current editor. When loading ends, the
 * changed flag is cleared, fold toggles are wired and PageReady is raised. Saving writes the
 * current editor and clears its tab's changed mark, and closing a tab or the application first
 * asks about unsaved edits.
 */
namespace ANnoteLogic
{
    using System;
    using System.Collections;
    using System.Drawing;
    using System.IO;
    using System.Text;
    using System.Windows.Forms;
    using AllNoteClass;

    using ANdictControl;
    using EditBar;
    using FileTree;
    using HtmlEditor;

    /// <summary>
    /// 逻辑类
    /// </summary>
    public class ANnoteLogic
    {

        //------界面公开属性--------
        /// <summary>
        /// 是否处于复习状态
        /// </summary>
        public bool IsReviewModel;
        /// <summary>
        /// 是否记录信息
        /// </summary>
        public bool IsRecordInfo;

        //-----界面公共属性------------
        private Color DefaultColor;

        /// <summary>
        /// 笔记目录树
        /// </summary>
        public FileTree fileTree;
        /// <summary>
        /// Settings file in the startup folder. LoadConfig reads the IsRecordInfo, Height and Width
        /// keys from it, and Record writes IsRecordInfo back whenever it is toggled.
        /// </summary>
        private ANconfig config = new ANconfig(Application.StartupPath + @"\noteconf.txt");

        private EditBar editBar;

        /// <summary>
        /// 当前编辑界面
        /// </summary>
        public HtmlEditor htmlEditor;
        /// <summary>
        /// Holds the HtmlEditor instances in tab order, so entry i belongs to tab i. The code marks
        /// tab i by colouring tool strip items i*3 and i*3+1, so tab 2 uses items 6 and 7. Adding
        /// and removing must keep this list and the tabs in step.
        /// </summary>
        private ArrayList editorList = new ArrayList();
        /// <summary>
        /// Stored by the constructor only; nothing in this class reads it.
        /// </summary>
        private ANdictControl ANdict;
        private Panel editPanel;
        /// <summary>
        /// 右键菜单
        /// </summary>
        private ContextMenuStrip mainMenuStrip;

        /// <summary>
        /// 工具栏菜单
        /// </summary>
        private ToolStripButton TopBoldButton;
        private ToolStripButton TopUnderlineButton;
        private ToolStripButton TopStrideButton;

        /// <summary>
        /// 笔记本侧边按钮菜单
        /// </summary>
        private ToolStripButton BoldButton;
        private ToolStripButton ItalicButton;
        private ToolStripButton UnderlineButton;
        private ToolStripButton StrideButton;

        /// <summary>
        /// 保存文件对话框
        /// </summary>
        private SaveFileDialog saveFileDialog = new SaveFileDialog();
        /// <summary>
        /// 打开文件对话框
        /// </summary>
        private OpenFileDialog openFileDialog = new OpenFileDialog();
        /// <summary>
        /// 字体对话框
        /// </summary>
        private FontDialog fontDialog = new FontDialog();
        /// <summary>
        /// 色彩对话框
        /// </summary>
        private ColorDialog colorDialog = new ColorDialog();

        /// <summary>
        /// Parameterless callback type that PageReady uses.
        /// </summary>
        public delegate void dailiReady();

        private dailiReady pageReadyHandler;

        /// <summary>
        /// The accessors lock on this instance while combining or removing handlers. The event is
        /// raised only from htmlEditor_EndLoadpage, once per finished page load.
        /// </summary>
        public event dailiReady PageReady
        {
            add
            {
                lock (this)
                {
                    this.pageReadyHandler += value;
                }
            }
            remove
            {
                lock (this)
                {
                    this.pageReadyHandler -= value;
                }
            }
        }

        /// <summary>
        /// Read from the Height and Width keys by LoadConfig through Convert.ToInt16. A value
        /// outside the Int16 range, or one that is not a whole number, makes the constructor throw.
        /// </summary>
        public int NoteWidth;

        public int NoteHeight;

        /// <summary>
        /// Compared against a fixed string by the constructor, NewBlank, NewNote, both NewPage
        /// overloads and both Open overloads. A mismatch turns each of them into a no-op.
        /// </summary>
        private string PassWord;





        /// <summary>
        /// Receives every control from the host form. Nothing is stored or wired unless the
        /// password matches; otherwise all control fields stay null and no handlers are attached.
        /// </summary>
        public ANnoteLogic(FileTree ft, EditBar eb, ANdictControl ad, Panel ep,
            ContextMenuStrip cms, ToolStripButton topbold, ToolStripButton topunder, ToolStripButton topstride,
            ToolStripButton bold, ToolStripButton italic, ToolStripButton under, ToolStripButton stride, string password)
        {
            this.PassWord = password;
            if (this.PassWord == "YOUR_COMPONENT_PASSWORD")
            {
                this.IsReviewModel = false;
                this.fileTree = ft;
                this.editBar = eb;
                this.ANdict = ad;
                this.editPanel = ep;
                this.mainMenuStrip = cms;
                this.TopBoldButton = topbold;
                this.TopUnderlineButton = topunder;
                this.TopStrideButton = topstride;
                this.BoldButton = bold;
                this.ItalicButton = italic;
                this.UnderlineButton = under;
                this.StrideButton = stride;
                // Both dialogs list .note files first and fall back to all files.
                this.saveFileDialog.Filter = "笔记文件(*.note)|*.note|所有文件(*.*)|*.*";
                this.openFileDialog.Filter = "笔记文件(*.note)|*.note|所有文件(*.*)|*.*";
                // Starts as the same colour SelectionColorRed uses. SelectColor replaces it with
                // the last colour picked, and SelectionColorDefault applies it.
                this.DefaultColor = Color.Firebrick;
                // These three subscriptions drive all tab switching, tab closing and opening from
                // the tree; the methods below rely on them.
                this.editBar.EditSelect += new EditBar.DailiSel(this.editBar_EditSelect);
                this.editBar.EditClose += new EditBar.DailiClo(this.editBar_EditClose);
                this.fileTree.selectPage += new FileTree.dailiSelect(this.fileTree_selectPage);
                // Runs last, after the fields are set, so the record flag and the size are ready
                // before any note opens.
                LoadConfig();
            }

        }

        /// <summary>
        /// IsRecordInfo decides whether Save and SaveAs call filerecorder after each write.
        /// </summary>
        private void LoadConfig()
        {
            this.IsRecordInfo = config.GetIsConfig("IsRecordInfo");
            this.NoteHeight = Convert.ToInt16(config.GetConfig("Height"));
            this.NoteWidth = Convert.ToInt16(config.GetConfig("Width"));
        }



        /// <summary>
        /// Handler for a close request from the tab bar. It sets editBar.AllowClose to tell the bar
        /// whether to remove the tab. When the tab goes, it also removes the editor at the same
        /// index, so editorList stays parallel to the tabs.
        /// </summary>
        private void editBar_EditClose()
        {
            // The closing tab's editor is looked up by the tab bar's selected index. This only
            // works while editorList keeps the same order as the tabs.
            this.htmlEditor = (HtmlEditor)this.editorList[this.editBar.SelectIndex];
            // An unchanged editor skips the prompt and is closed at once in the else branch.
            if (this.htmlEditor.Changed)
            {
                DialogResult result = MessageBox.Show("文件已被修改，是否保存", "是否保存？", MessageBoxButtons.YesNoCancel);

                if (result == DialogResult.Yes)
                {
                    // AllowClose tells the tab bar whether to remove the tab. Save runs first so
                    // the file is written before its editor is disposed; a save that did not
                    // happen, such as a cancelled Save As, keeps the tab and the editor.
                    this.Save();
                    this.editBar.AllowClose = !this.htmlEditor.Changed;
                    if (this.editBar.AllowClose)
                    {
                        // The entry is removed by SelectIndex before the editor is disposed, so
                        // the index must still point at the closing tab.
                        this.editorList.RemoveAt(this.editBar.SelectIndex);
                        this.htmlEditor.Dispose();
                    }
                }
                if (result == DialogResult.No)
                {
                    this.editBar.AllowClose = true;
                    this.editorList.RemoveAt(this.editBar.SelectIndex);
                    this.htmlEditor.Dispose();
                }
                // Cancel keeps both the tab and the editor, with its unsaved edits intact.
                if (result == DialogResult.Cancel)
                {
                    this.editBar.AllowClose = false;
                }
            }
            else
            {
                this.editBar.AllowClose = true;
                this.editorList.RemoveAt(this.editBar.SelectIndex);
                this.htmlEditor.Dispose();
            }
            // With no editors left, the current editor is cleared, so every null-guarded command
            // below does nothing until a new tab opens.
            if (this.editorList.Count==0)
            {
                this.htmlEditor = null;
            }
        }

        /// <summary>
        /// Handler for tab selection. It hides every control in the edit panel, then shows only the
        /// editor whose list index equals the selected tab index.
        /// </summary>
        private void editBar_EditSelect()
        {
            for (int i = 0; i < this.editPanel.Controls.Count; i++)
            {
                this.editPanel.Controls[i].Visible = false;
            }
            // An empty list means no editor exists to show, so the panel is left blank.
            if (this.editorList.Count != 0)
            {
                this.htmlEditor = (HtmlEditor)this.editorList[this.editBar.SelectIndex];
                this.htmlEditor.BackColor = Color.White;
                this.htmlEditor.ContextMenuStrip = this.mainMenuStrip;
                // With Dock set to Fill, the panel's layout decides the editor's bounds, so the
                // Location and Size set below have no visible effect while it is docked.
                this.htmlEditor.Dock = DockStyle.Fill;
                this.htmlEditor.IsContextMenuEnabled = false;
                this.htmlEditor.Location = new Point(0, 128);
                this.htmlEditor.Name = "htmlEditor";
                this.htmlEditor.Size = new Size(420, 236);
                this.htmlEditor.TabIndex = 0;
                // Handlers are attached only the first time, when the editor is not yet in the
                // panel, so an editor selected repeatedly runs each handler once.
                if (!this.editPanel.Controls.Contains(this.htmlEditor))
                {
                    this.htmlEditor.EndLoadpage += new HtmlEditor.dailiEnd(this.htmlEditor_EndLoadpage);
                    this.htmlEditor.OnChange += new HtmlEditor.dailiOnChange(this.htmlEditor_OnChange);
                    this.htmlEditor.UpdateUI += new EventHandler(this.htmlEditor_UpdateUI);
                    this.htmlEditor.Disposed += new EventHandler(this.htmlEditor_Disposed);
                    this.htmlEditor.EndBlankPage += new HtmlEditor.dailiBlank(this.htmlEditor_EndBlankPage);
                }
                this.htmlEditor.Visible = true;
                // Runs on every selection, including for an editor already in the panel; the
                // Contains check above is what keeps handlers from being attached twice.
                this.editPanel.Controls.Add(this.htmlEditor);
            }
        }

        /// <summary>
        /// Attached in editBar_EditSelect. Clearing Changed means a freshly blanked page does not
        /// count as an unsaved edit.
        /// </summary>
        private void htmlEditor_EndBlankPage()
        {
            this.htmlEditor.Changed = false;
        }

        /// <summary>
        /// 新建空白文档
        /// </summary>
        public void NewBlank()
        {
            // Same password gate as the other creation methods; on a mismatch nothing is created.
            if (PassWord == "YOUR_COMPONENT_PASSWORD")
            {
                // The item must be in editorList before editBar.Add. The selection handler
                // indexes this list by the tab index, and the next line uses this.htmlEditor as
                // the new editor.
                HtmlEditor item = new HtmlEditor("YOUR_COMPONENT_PASSWORD");
                this.editorList.Add(item);
                this.editBar.Add("空白文档");
                // Acts on whatever is current after editBar.Add. Its Changed flag is then reset by
                // the EndBlankPage handler.
                this.htmlEditor.BlankPage();
            }

        }

        /// <summary>
        /// In review mode the tree's page is loaded into the current editor instead of a new tab;
        /// with no editor open it opens in a new tab.
        /// </summary>
        private void fileTree_selectPage()
        {
            if (!this.IsReviewModel || this.htmlEditor == null)
            {
                // The tree stays disabled until this selection is dealt with. It is re-enabled by
                // the already-open branch, the non-.note branch and the missing-file branch below,
                // or, for a new editor, by htmlEditor_EndLoadpage once the page has loaded.
                this.fileTree.Enabled = false;
                FileInfo fi = new FileInfo(this.fileTree.EditingFullname);
                if (fi.Exists)
                {
                    // The comparison is ordinal and case-sensitive, so a file ending in .NOTE or
                    // .Note is ignored and only the tree is re-enabled.
                    if (fi.Extension == ".note")
                    {
                        bool flag = false;
                        // An already-open file is switched to instead of being opened twice. On a
                        // match, the tab's two items are highlighted, the tab is selected, only
                        // that editor is shown, and it becomes current. The loop does not stop at
                        // the first match, so if a path appears twice the last one wins.
                        for (int i = 0; i < this.editorList.Count; i++)
                        {
                            HtmlEditor item = (HtmlEditor)this.editorList[i];
                            if (this.fileTree.EditingFullname == item.openingfilepath)
                            {
                                this.editBar.ClearBackcolor();
                                this.editBar.toolStrip.Items[i * 3].BackColor = Color.LightSkyBlue;
                                this.editBar.toolStrip.Items[(i * 3) + 1].BackColor = Color.LightSkyBlue;
                                this.editBar.SelectIndex = i;
                                for (int j = 0; j < this.editPanel.Controls.Count; j++)
                                {
                                    this.editPanel.Controls[j].Visible = false;
                                }
                                item.Visible = true;
                                this.htmlEditor = item;
                                flag = true;
                                this.fileTree.Enabled = true;
                            }
                        }
                        // Same sequence as NewBlank: list entry first, then the tab, then loading
                        // into the current editor.
                        if (!flag)
                        {
                            HtmlEditor item = new HtmlEditor("YOUR_COMPONENT_PASSWORD");
                            this.editorList.Add(item);
                            this.editBar.Add(fi.Name);
                            this.htmlEditor.loadpage(this.fileTree.EditingFullname);
                            // openingfile and openingfilepath are what Save uses to write back to
                            // the same file instead of calling SaveAs.
                            this.htmlEditor.openingfilepath = this.fileTree.EditingFullname;
                            this.htmlEditor.openingfile = true;
                        }
                    }
                    else
                    {
                        this.fileTree.Enabled = true;
                    }
                }
                else
                {
                    MessageBox.Show("找不到文件" + fi.FullName);
                    this.fileTree.Enabled = true;
                }
            }
            else
            {
                // No tab is created here, and the file replaces whatever the current editor holds,
                // once unsaved edits are saved or given up.
                if (this.htmlEditor.Changed)
                {
                    DialogResult result = MessageBox.Show("文件已被修改，是否保存", "是否保存？", MessageBoxButtons.YesNoCancel);
                    if (result == DialogResult.Yes)
                    {
                        this.Save();
                    }
                    // Returns when the user cancels, or chose Yes but the editor is still changed
                    // because the save did not happen, for example a declined or cancelled Save
                    // As. The editor's content is then kept and the tree's choice is not loaded.
                    // Choosing No falls through and discards the edits.
                    if (result == DialogResult.Cancel || (result == DialogResult.Yes && this.htmlEditor.Changed))
                    {
                        return;
                    }
                }
                // Unlike the branch above, the tree is not disabled here and no duplicate check
                // runs, so the same file may be open in another tab as well.
                this.htmlEditor.loadpage(this.fileTree.EditingFullname);
                this.htmlEditor.openingfilepath = this.fileTree.EditingFullname;
                this.htmlEditor.openingfile = true;
            }

        }

        private void htmlEditor_Disposed(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Raised by the editor when its selection state changes. It copies bold, underline and
        /// strikethrough onto both button rows. Italic goes only to the side buttons, since the top
        /// row has no italic button.
        /// </summary>
        private void htmlEditor_UpdateUI(object sender, EventArgs e)
        {
            this.TopBoldButton.Checked = this.htmlEditor.SelectionBold;
            this.TopUnderlineButton.Checked = this.htmlEditor.SelectionUnderline;
            this.TopStrideButton.Checked = this.htmlEditor.StrikeThrough;
            this.BoldButton.Checked = this.htmlEditor.SelectionBold;
            this.ItalicButton.Checked = this.htmlEditor.SelectionItalic;
            this.UnderlineButton.Checked = this.htmlEditor.SelectionUnderline;
            this.StrideButton.Checked = this.htmlEditor.StrikeThrough;
        }

        /// <summary>
        /// Attached to each editor but updates the current one, then marks the tab as changed
        /// through editBar.Change.
        /// </summary>
        private void htmlEditor_OnChange()
        {
            this.htmlEditor.Changed = true;
            this.editBar.Change();
        }

        /// <summary>
        /// 文件在加载完成之后设为未修改状态
        /// </summary>
        public void htmlEditor_EndLoadpage()
        {
            // Releases the tree that fileTree_selectPage disabled while the load was pending.
            this.fileTree.Enabled = true;
            // Loading a file counts as no change, so a freshly opened note does not prompt on
            // close.
            this.htmlEditor.Changed = false;
            this.editBar.NoChange();
            // Needs the loaded document, because fold images exist only in the page's DOM and
            // their handlers have to be attached again after each load.
            this.InitFold();
            // Invoked directly, without a null check. At least one PageReady subscriber must exist
            // before any page finishes loading, or this call throws NullReferenceException.
            this.pageReadyHandler();
        }



        /// <summary>
        /// 新建当天便签
        /// </summary>
        public void NewNote()
        {
            if (PassWord == "YOUR_COMPONENT_PASSWORD")
            {
                // Builds the date part of the name with no zero padding, so the seventh day of
                // March gives a stem ending in -3-7_.
                string filename = DateTime.Now.Year.ToString() + "-" + DateTime.Now.Month.ToString() +
                    "-" + DateTime.Now.Day.ToString() + "_";
                string filemodel = "<html><body></body></html>";
                //存储文件名路径
                string notefilepath = Application.StartupPath + "\\note\\便签" + "\\";
                // Creates the note folder under the startup folder on first use.
                if (!Directory.Exists(notefilepath))
                {
                    Directory.CreateDirectory(notefilepath);
                }
                // Counts up from 1 to the first free number. If notes 1 and 2 already exist for
                // today, i ends at 3.
                int i = 1;
                while (File.Exists(notefilepath+"便签"+filename+i.ToString()+".note"))
                {
                    i++;
                }
                // FileMode.Create writes the minimal HTML page. Encoding.UTF8 puts a byte order
                // mark before it. Closing the writer also closes the stream, so the second Close
                // has no further effect.
                FileStream stream = new FileStream(notefilepath + "便签" + filename + i.ToString() + ".note", FileMode.Create);
                StreamWriter writer = new StreamWriter(stream, Encoding.UTF8);
                writer.Write(filemodel);
                writer.Close();
                stream.Close();

                HtmlEditor item = new HtmlEditor("YOUR_COMPONENT_PASSWORD");
                this.editorList.Add(item);
                FileInfo fi = new FileInfo(notefilepath + "便签" + filename +i.ToString()+".note");
                this.editBar.Add(fi.Name);
                this.htmlEditor.loadpage(notefilepath + "便签" + filename + i.ToString() + ".note");
                // The new note is on disk, so later Saves write back to it directly instead of
                // showing Save As.
                this.htmlEditor.openingfile = true;
                this.htmlEditor.openingfilepath = notefilepath + "便签" + filename + i.ToString() + ".note";
            }

        }

        /// <summary>
        /// 新建页面(正常窗口状态下)
        /// </summary>
        public void NewPage()
        {
            if (PassWord == "YOUR_COMPONENT_PASSWORD")
            {
                // Makes the tab bar visible in case the host hid it.
                this.editBar.Visible = true;
                // The tree page name is a prefix plus the unpadded year-month-day.
                string bookname = "新建" + DateTime.Now.Year.ToString() + "-" + DateTime.Now.Month.ToString() +
                    "-" + DateTime.Now.Day.ToString();
                // Creates the page in the tree. The lines after it take the new page's path from
                // fileTree.EditingFullname.
                this.fileTree.AddPage(bookname);
                HtmlEditor item = new HtmlEditor("YOUR_COMPONENT_PASSWORD");
                this.editorList.Add(item);
                FileInfo fi = new FileInfo(this.fileTree.EditingFullname);
                this.editBar.Add(fi.Name);
                this.htmlEditor.loadpage(this.fileTree.EditingFullname);
                this.htmlEditor.openingfile = true;
                this.htmlEditor.openingfilepath = this.fileTree.EditingFullname;
            }
        }

        /// <summary>
        /// 新建页面(新窗口状态下)
        /// </summary>
        /// <param name="savepath"></param>
        public void NewPage(string savepath)
        {
            if (PassWord == "YOUR_COMPONENT_PASSWORD")
            {
                this.editBar.Visible = true;
                string bookname = "新建" + DateTime.Now.Year.ToString() + "-" + DateTime.Now.Month.ToString() +
                    "-" + DateTime.Now.Day.ToString();
                // Same as the overload above, but savepath is passed on to the tree so it decides
                // where the page is created.
                this.fileTree.AddPage(bookname, savepath);
                HtmlEditor item = new HtmlEditor("YOUR_COMPONENT_PASSWORD");
                this.editorList.Add(item);
                FileInfo fi = new FileInfo(this.fileTree.EditingFullname);
                this.editBar.Add(fi.Name);
                this.htmlEditor.loadpage(this.fileTree.EditingFullname);
                this.htmlEditor.openingfile = true;
                this.htmlEditor.openingfilepath = this.fileTree.EditingFullname;
            }
        }

        /// <summary>
        /// 打开标准格式文件
        /// </summary>
        /// <param name="filepath">文件路径</param>
        public void StandardForm(string filepath)
        {
            // No password check and no duplicate check here. An empty path is skipped, but a null
            // one passes the test and makes the FileInfo constructor throw ArgumentNullException.
            if (filepath != "")
            {
                HtmlEditor item = new HtmlEditor("YOUR_COMPONENT_PASSWORD");
                this.editorList.Add(item);
                FileInfo fi = new FileInfo(filepath);
                this.editBar.Add(fi.Name);
                this.htmlEditor.loadpage(filepath);
                this.htmlEditor.openingfile = true;
                this.htmlEditor.openingfilepath = filepath;
            }
        }

        /// <summary>
        /// 启动时创建新的便签
        /// </summary>
        /// <param name="filepath"></param>
        public void NoteForm(string filepath)
        {
            // A non-empty path opens that file in a new tab; an empty one falls back to NewNote
            // and today's numbered note.
            if (filepath != "")
            {
                HtmlEditor item = new HtmlEditor("YOUR_COMPONENT_PASSWORD");
                this.editorList.Add(item);
                FileInfo fi = new FileInfo(filepath);
                this.editBar.Add(fi.Name);
                this.htmlEditor.loadpage(filepath);
                this.htmlEditor.openingfile = true;
                this.htmlEditor.openingfilepath = filepath;
            }
            else
            {
                NewNote();
            }
        }

        /// <summary>
        /// 打开文件(指定路径)
        /// </summary>
        /// <param name="filepath"></param>
        public void Open(string filepath)
        {
            if (PassWord == "YOUR_COMPONENT_PASSWORD")
            {
                bool flag = false;
                // Same switch-to-existing-tab logic as fileTree_selectPage. Paths are compared as
                // plain strings, so the same file reached through a differently written path opens
                // a second tab.
                for (int i = 0; i < this.editorList.Count; i++)
                {
                    HtmlEditor item = (HtmlEditor)this.editorList[i];
                    if (filepath == item.openingfilepath)
                    {
                        this.editBar.ClearBackcolor();
                        this.editBar.toolStrip.Items[i * 3].BackColor = Color.LightSkyBlue;
                        this.editBar.toolStrip.Items[(i * 3) + 1].BackColor = Color.LightSkyBlue;
                        this.editBar.SelectIndex = i;
                        for (int j = 0; j < this.editPanel.Controls.Count; j++)
                        {
                            this.editPanel.Controls[j].Visible = false;
                        }
                        item.Visible = true;
                        this.htmlEditor = item;
                        flag = true;
                        this.fileTree.Enabled = true;
                    }
                }
                // Neither existence nor extension is checked before loading, unlike the tree path.
                if (!flag)
                {
                    HtmlEditor item = new HtmlEditor("YOUR_COMPONENT_PASSWORD");
                    this.editorList.Add(item);
                    FileInfo fi = new FileInfo(filepath);
                    this.editBar.Add(fi.Name);
                    this.htmlEditor.loadpage(filepath);
                    this.htmlEditor.openingfile = true;
                    this.htmlEditor.openingfilepath = filepath;
                }
            }
        }

        /// <summary>
        /// 打开文件
        /// </summary>
        public void Open()
        {
            if (PassWord == "YOUR_COMPONENT_PASSWORD")
            {
                // Cancelling the dialog leaves every tab and editor unchanged.
                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    bool flag = false;
                    for (int i = 0; i < this.editorList.Count; i++)
                    {
                        HtmlEditor item = (HtmlEditor)this.editorList[i];
                        // Only exact string equality with an open editor's path counts as already
                        // open.
                        if (this.openFileDialog.FileName == item.openingfilepath)
                        {
                            this.editBar.ClearBackcolor();
                            this.editBar.toolStrip.Items[i * 3].BackColor = Color.LightSkyBlue;
                            this.editBar.toolStrip.Items[(i * 3) + 1].BackColor = Color.LightSkyBlue;
                            this.editBar.SelectIndex = i;
                            for (int j = 0; j < this.editPanel.Controls.Count; j++)
                            {
                                this.editPanel.Controls[j].Visible = false;
                            }
                            item.Visible = true;
                            this.htmlEditor = item;
                            flag = true;
                            this.fileTree.Enabled = true;
                        }
                    }
                    if (!flag)
                    {
                        HtmlEditor item = new HtmlEditor("YOUR_COMPONENT_PASSWORD");
                        this.editorList.Add(item);
                        FileInfo fi = new FileInfo(openFileDialog.FileName);
                        this.editBar.Add(fi.Name);
                        this.htmlEditor.loadpage(openFileDialog.FileName);
                        this.htmlEditor.openingfile = true;
                        this.htmlEditor.openingfilepath = openFileDialog.FileName;
                    }
                }
            }

        }

        /// <summary>
        /// 保存文件
        /// </summary>
        public void Save()
        {
            // With no current editor there is nothing to save. Callers such as editBar_EditClose
            // and fileTree_selectPage then read Changed afterwards to find out whether the save
            // happened.
            if (this.htmlEditor != null)
            {
                // openingfile is false for blank documents, which have no file yet, so they always
                // go through Save As.
                if (this.htmlEditor.openingfile)
                {
                    //文件存到，正常的更新情况
                    if (File.Exists(htmlEditor.openingfilepath))
                    {
                        htmlEditor.save(htmlEditor.openingfilepath);
                        // When recording is on, filerecorder receives the saved file's FileInfo
                        // after each successful write.
                        if (this.IsRecordInfo)
                        {
                            filerecorder recordfile = new filerecorder();
                            FileInfo fileinfo = new FileInfo(htmlEditor.openingfilepath);
                            recordfile.fileinfocreate(fileinfo);
                        }
                        this.htmlEditor.Changed = false;
                        this.editBar.NoChange();
                    }
                    else//文件存到丢失了，比如移动文件夹之后的文件丢失.或者删除文件之后的文件丢失
                    {
                        // The editor's file has gone from disk. OK moves to Save As; Cancel leaves
                        // Changed set, so callers treat the save as not done.
                        DialogResult result = MessageBox.Show("编辑中文件丢失,是否另存为?", "文件丢失!", MessageBoxButtons.OKCancel);

                        if (result == DialogResult.OK)
                        {
                            this.SaveAs();
                        }                     
                    }
                   
                }
                else//新建编辑的文章，加载的文章，book，note路径下的文件，其他路径下的文章
                {
                    this.SaveAs();
                }
            }
        }

        /// <summary>
        /// 另存为
        /// </summary>
        public void SaveAs()
        {
            if (this.htmlEditor != null)
            {
                // Cancelling the dialog leaves the path, the Changed flag and the tab name as they
                // were.
                if (this.saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    // The path is updated before writing, so later Saves go to the new file
                    // without another dialog.
                    this.htmlEditor.openingfile = true;
                    this.htmlEditor.openingfilepath = this.saveFileDialog.FileName;
                    this.htmlEditor.save(this.htmlEditor.openingfilepath);
                    if (this.IsRecordInfo)
                    {
                        filerecorder recordfile = new filerecorder();
                        FileInfo fileinfo = new FileInfo(this.saveFileDialog.FileName);
                        recordfile.fileinfocreate(fileinfo);
                    }
                    this.htmlEditor.Changed = false;
                    this.editBar.NoChange();
                    FileInfo fi = new FileInfo(this.saveFileDialog.FileName); 
                    // Renames the tab after the chosen file, since the editor may have started as
                    // a blank document or a different file.
                    this.editBar.ChangenName(fi.Name);
                }
            }
        }

        /// <summary>
        /// 剪切
        /// </summary>
        public void Cut()
        {
            // Like the other editor commands down to Subscript, this does nothing when no editor
            // is current, that is, before any tab opens or after the last one closes.
            if (this.htmlEditor != null)
            {
                this.htmlEditor.Cut();
            }
        }

        /// <summary>
        /// 复制
        /// </summary>
        public void Copy()
        {
            if (this.htmlEditor != null)
            {
                this.htmlEditor.Copy();
            }
        }

        /// <summary>
        /// 粘贴
        /// </summary>
        public void Paste()
        {
            if(this.htmlEditor != null)
            {
                this.htmlEditor.Paste();
            }
        }

        /// <summary>
        /// 全选
        /// </summary>
        public void SelectAll()
        {
            if (this.htmlEditor != null)
            {
                this.htmlEditor.SelectAll();
            }
        }

        /// <summary>
        /// 删除
        /// </summary>
        public void DeleteSelection()
        {
            if (this.htmlEditor != null)
            {
                this.htmlEditor.DeleteSelection();
            }
        }

        /// <summary>
        /// 清除格式
        /// </summary>
        public void ClearFormat()
        {
            if (this.htmlEditor != null)
            {
                this.htmlEditor.ClearSelectionFormatting();
            }
        }

        /// <summary>
        /// 重做
        /// </summary>
        public void Redo()
        {
            if (this.htmlEditor != null)
            {
                this.htmlEditor.Redo();
            }
        }

        /// <summary>
        /// 撤销
        /// </summary>
        public void Undo()
        {
            if (this.htmlEditor != null)
            {
                this.htmlEditor.Undo();
            }
        }

        /// <summary>
        /// 加粗
        /// </summary>
        public void SelectionBold(bool check)
        {
            if (this.htmlEditor != null)
            {
                this.htmlEditor.SelectionBold = check;
            }
        }

        /// <summary>
        /// 斜体
        /// </summary>
        public void SelectionItalic(bool check)
        {
            if (this.htmlEditor != null)
            {
                this.htmlEditor.SelectionItalic = check;
            }
        }

        /// <summary>
        /// 下划线
        /// </summary>
        public void SelectionUnderline(bool check)
        {
            if (this.htmlEditor != null)
            {
                this.htmlEditor.SelectionUnderline = check;
            }
        }

        /// <summary>
        /// 删除线
        /// </summary>
        public void SelectionStridethrough(bool check)
        {
            if (this.htmlEditor != null)
            {
                this.htmlEditor.StrikeThrough = check;
            }
        }

        /// <summary>
        /// 字体设置
        /// </summary>
        public void SelectionFont()
        {
            if (this.htmlEditor != null)
            {
                if (this.fontDialog.ShowDialog() == DialogResult.OK)
                {
                    // FontDialog sizes are floats in points. Convert.ToInt16 rounds half to even,
                    // so 10.5 becomes 10 and 11.5 becomes 12.
                    this.htmlEditor.SelectionFontSize = Convert.ToInt16(this.fontDialog.Font.Size);
                    this.htmlEditor.SelectionFontName = this.fontDialog.Font.Name;
                    // Bold, italic and underline are set both ways, so a dialog choice without a
                    // style also clears that style on the selection.
                    if (this.fontDialog.Font.Bold)
                    {
                        this.htmlEditor.SelectionBold = true;
                    }
                    else
                    {
                        this.htmlEditor.SelectionBold = false;
                    }
                    if (this.fontDialog.Font.Italic)
                    {
                        this.htmlEditor.SelectionItalic = true;
                    }
                    else
                    {
                        this.htmlEditor.SelectionItalic = false;
                    }
                    if (this.fontDialog.Font.Underline)
                    {
                        this.htmlEditor.SelectionUnderline = true;
                    }
                    else
                    {
                        this.htmlEditor.SelectionUnderline = false;
                    }
                }
            }
        }

        /// <summary>
        /// 颜色设置-红色
        /// </summary>
        public void SelectionColorRed()
        {
            if (this.htmlEditor != null)
            {
                this.htmlEditor.SelectionForeColor = Color.Firebrick;
            }
        }

        /// <summary>
        /// 颜色设置-黄色
        /// </summary>
        public void SelectionColorYellow()
        {
            if (this.htmlEditor != null)
            {
                this.htmlEditor.SelectionForeColor = Color.Gold;
            }
        }

        /// <summary>
        /// 颜色设置-蓝色
        /// </summary>
        public void SelectionColorBlue()
        {
            if (this.htmlEditor != null)
            {
                this.htmlEditor.SelectionForeColor = Color.DodgerBlue;
            }
        }

        /// <summary>
        /// 颜色设置-绿色
        /// </summary>
        public void SelectionColorGreen()
        {
            if (this.htmlEditor != null)
            {
                this.htmlEditor.SelectionForeColor = Color.DarkGreen;
            }
        }

        /// <summary>
        /// 颜色设置-黑色
        /// </summary>
        public void SelectionColorBlack()
        {
            if (this.htmlEditor != null)
            {
                this.htmlEditor.SelectionForeColor = Color.Black;
            }
        }

        /// <summary>
        /// 颜色设置-默认色
        /// </summary>
        public void SelectionColorDefault()
        {
            if (this.htmlEditor != null)
            {
                this.htmlEditor.SelectionForeColor = this.DefaultColor;
            }
        }

        /// <summary>
        /// 颜色设置-调色板
        /// </summary>
        public void SelectColor()
        {
            if (this.htmlEditor != null)
            {
                if (this.colorDialog.ShowDialog() == DialogResult.OK)
                {
                    this.htmlEditor.SelectionForeColor = this.colorDialog.Color;
                    // The picked colour also becomes the default colour. colorDialog is shared
                    // with BackgroundColor, so either dialog opens on the colour chosen last in
                    // the other.
                    this.DefaultColor = this.colorDialog.Color;
                }
            }
        }

        /// <summary>
        /// 初始化双击切换
        /// </summary>
        private void InitFold()
        {
            // Every fold image carries a tag attribute holding the id of the cell it collapses. A
            // visible value of hide shrinks that cell to zoom 0.01, and any other value shows it
            // at zoom 1.
            int count = this.htmlEditor._webBrowser.Document.All.GetElementsByName("fold").Count;
            for (int i = 0; i < count; i++)
            {
                // The collection is queried again on each pass; only its i-th element is used.
                HtmlElement elem = this.htmlEditor._webBrowser.Document.All.GetElementsByName("fold")[i];
                elem.DoubleClick += new HtmlElementEventHandler(this.fold_DoubleClick);
                if (elem.GetAttribute("visible") == "hide")
                {
                    // Assumes the tag names an existing element. A fold image whose target cell is
                    // missing makes GetElementById return null and this line throw.
                    this.htmlEditor._webBrowser.Document.GetElementById(elem.GetAttribute("tag")).Style = "zoom:0.01";
                }
                else
                {
                    this.htmlEditor._webBrowser.Document.GetElementById(elem.GetAttribute("tag")).Style = "zoom:1";
                }
            }
        }

        /// <summary>
        ///双击切换
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void fold_DoubleClick(object sender, HtmlElementEventArgs e)
        {
            // Toggles the target cell between zoom 1 and 0.01 and records the new state in the
            // image's visible attribute, which InitFold reads after the next load. The icon shows
            // fold.png while open and expand.png while collapsed, both as absolute paths under the
            // startup folder.
            HtmlElement fold = (HtmlElement)sender;
            if (fold.GetAttribute("visible") == "hide")
            {
                this.htmlEditor._webBrowser.Document.GetElementById(fold.GetAttribute("tag")).Style = "zoom:1";
                fold.SetAttribute("visible", "show");
                fold.SetAttribute("src", Application.StartupPath + @"\pic\mark\fold.png");
            }
            else
            {
                this.htmlEditor._webBrowser.Document.GetElementById(fold.GetAttribute("tag")).Style = "zoom:0.01";
                fold.SetAttribute("visible", "hide");
                fold.SetAttribute("src", Application.StartupPath + @"\pic\mark\expand.png");
            }
        }

        /// <summary>
        /// 折叠
        /// </summary>
        public void SelectionFold()
        {
            if (this.htmlEditor != null)
            {
                string SelectionHtml = this.htmlEditor.SelectedHTML;
                // Empty and null selections both count as nothing selected, and only a message is
                // shown.
                if (SelectionHtml != "" && SelectionHtml != null)
                {
                    // The selection is deleted first, and its HTML is put back inside the second
                    // cell of the fold table, so the text moves rather than being copied.
                    this.htmlEditor.DeleteSelection();
                    //以下代码用于实现双击折叠
                    string foldid = DateTime.Now.ToString("yyyyMMddHHmmssfff");

                    // Fixed at one row and two cells, so the loops build exactly one row: the fold
                    // image in the first cell and the removed HTML in the second.
                    int row = 1; int cell = 2;
                    string rowhtml = null;
                    string html = null;
                    for (int i = 1; i <= cell; i++)
                    {
                        if (i == 1)
                        {
                            rowhtml += "<td><IMG alt='' hspace=0 src='" + Application.StartupPath + @"\pic\mark\fold.png' visible=show name=fold id=click" + foldid + " tag=" + foldid + " align=baseline border=0></td>";
                        }
                        else
                        {
                            rowhtml += "<td id=" + foldid + ">" + SelectionHtml + "</td>";
                        }

                    }
                    for (int i = 1; i <= row; i++)
                    {
                        html += "<tr>" + rowhtml + "</tr>";
                    }
                    this.htmlEditor.InsertHtml("<table border='1' >" + html + "</table>",false);
                    // InitFold runs only when a page loads, so a fold made while editing gets its
                    // double-click handler here, found through its click-prefixed id.
                    this.htmlEditor._webBrowser.Document.GetElementById("click" + foldid).DoubleClick += new HtmlElementEventHandler(this.fold_DoubleClick);
                }
                else
                {
                    MessageBox.Show("未选择");
                }
            }
        }

        /// <summary>
        /// 插入表格
        /// </summary>
        /// <param name="row"></param>
        /// <param name="cell"></param>
        public void InsertTable(int row, int cell)
        {
            // The row HTML is built once and repeated. row 2 and cell 3 give two tr elements with
            // three empty td each. With zero or negative counts the loops do not run, null joins
            // as an empty string, and an empty bordered table is inserted.
            string rowhtml = null;
            string html = null;
            for (int i = 1; i <= cell; i++)
            {
                rowhtml += "<td></td>";
            }
            for (int i = 1; i <= row; i++)
            {
                html += "<tr>" + rowhtml + "</tr>";
            }
            if (this.htmlEditor != null)
            {
                this.htmlEditor.InsertHtml("<table border='1'>" + html + "</table>",false);
            }
        }

        /// <summary>
        /// 岛标-待办事务
        /// </summary>
        public void MarkWork()
        {
            if (this.htmlEditor != null)
            {
                // Inserts a small icon from the startup folder's pic\mark directory, with a name
                // attribute per kind. The src is an absolute local path, so the note refers to
                // icons where the application is installed.
                this.htmlEditor.InsertHtml("<IMG alt='' hspace=0 src='" + Application.StartupPath + @"\pic\mark\dbsw.png' name=dbswMark  align=baseline border=0>",false);
            }
        }

        /// <summary>
        /// 岛标-重要
        /// </summary>
        public void MarkImportant()
        {
            if (this.htmlEditor != null)
            {
                this.htmlEditor.InsertHtml("<IMG alt='' hspace=0 src='" + Application.StartupPath + @"\pic\mark\zy.png' name=zyMark  align=baseline border=0>",false);
            }
        }

        /// <summary>
        /// 岛标-问题
        /// </summary>
        public void MarkQuestion()
        {
            if (this.htmlEditor != null)
            {
                this.htmlEditor.InsertHtml("<IMG alt='' hspace=0 src='" + Application.StartupPath + @"\pic\mark\wt.png' name=wtMark  align=baseline border=0>",false);
            }
        }

        /// <summary>
        /// 岛标-联系人
        /// </summary>
        public void MarkLinkman()
        {
            if (this.htmlEditor != null)
            {
                this.htmlEditor.InsertHtml("<IMG alt='' hspace=0 src='" + Application.StartupPath + @"\pic\mark\lxr.png' name=lxrMark  align=baseline border=0>",false);
            }
        }

        /// <summary>
        /// 岛标-电话
        /// </summary>
        public void MarkPhone()
        {
            if (this.htmlEditor != null)
            {
                this.htmlEditor.InsertHtml("<IMG alt='' hspace=0 src='" + Application.StartupPath + @"\pic\mark\dh.png' name=dhMark  align=baseline border=0>",false);
            }
        }

        /// <summary>
        /// 岛标-地址
        /// </summary>
        public void MarkAddress()
        {
            if (this.htmlEditor != null)
            {
                this.htmlEditor.InsertHtml("<IMG alt='' hspace=0 src='" + Application.StartupPath + @"\pic\mark\dz.png' name=dzMark  align=baseline border=0>",false);
            }
        }

        /// <summary>
        /// 记录文件信息
        /// </summary>
        public void Record()
        {
            // Toggles the flag and writes it to the config file at once, so the choice survives a
            // restart through LoadConfig.
            if (this.IsRecordInfo)
            {  
                 this.IsRecordInfo= false;
                this.config.SetConfig("IsRecordInfo", "false");
                
            }
            else
            {
                this.IsRecordInfo = true;
                this.config.SetConfig("IsRecordInfo", "true");
            }
        }

        /// <summary>
        /// 打印
        /// </summary>
        public void Print()
        {
            if (this.htmlEditor != null)
            {
                this.htmlEditor.print();
            }
        }

        /// <summary>
        /// 打印预览
        /// </summary>
        public void Printpreview()
        {
            if (this.htmlEditor != null)
            {
                this.htmlEditor.printpreview();
            }
        }

        /// <summary>
        /// 放大
        /// </summary>
        public void Enlarge()
        {
            if (this.htmlEditor != null)
            {
                this.htmlEditor.zoombig();
            }
        }

        /// <summary>
        /// 恢复原始大小
        /// </summary>
        public void Origin()
        {
            if (this.htmlEditor != null)
            {
                this.htmlEditor.zoomorigin();
            }
        }

        /// <summary>
        /// 缩小
        /// </summary>
        public void Lessen()
        {
            if (this.htmlEditor != null)
            {
                this.htmlEditor.zoomsmall();
            }
        }

        /// <summary>
        /// 插入图片-对话框
        /// </summary>
        public void InserPhoto()
        {
            if (this.htmlEditor != null)
            {
                this.htmlEditor.InsertImage();
            }
        }

        /// <summary>
        /// 插入图片－指定文件路径
        /// </summary>
        /// <param name="image">图片文件路径</param>
        public void InserPhoto(string image)
        {
            if (this.htmlEditor != null)
            {
                this.htmlEditor.InsertHtml(image,false);
            }
        }

        /// <summary>
        /// 背景颜色
        /// </summary>
        public void BackgroundColor()
        {
            if (this.htmlEditor != null)
            {
                if (this.colorDialog.ShowDialog() == DialogResult.OK)
                {
                    this.htmlEditor.BackgroundColor(this.colorDialog.Color);
                }
            }
        }

        /// <summary>
        /// 插入时间
        /// </summary>
        public void InsertTime()
        {
            if (this.htmlEditor != null)
            {
                // Parts are not zero-padded, so five past nine and three seconds appears as 9:5:3.
                this.htmlEditor.InsertHtml("<p>" + DateTime.Now.Hour + ":" + DateTime.Now.Minute + ":" + DateTime.Now.Second + "</p>",false);
            }
        }

        /// <summary>
        /// 插入日期
        /// </summary>
        public void InsertDate()
        {
            if (this.htmlEditor != null)
            {
                // Same unpadded style: year-month-day without leading zeros.
                this.htmlEditor.InsertHtml("<p>" + DateTime.Now.Year + "-" + DateTime.Now.Month + "-" + DateTime.Now.Day + "</p>",false);
            }
        }

        /// <summary>
        /// 插入日期时间
        /// </summary>
        public void InsertDateTime()
        {
            if (this.htmlEditor != null)
            {
                // Date and time joined by three spaces, both unpadded.
                this.htmlEditor.InsertHtml("<p>" + DateTime.Now.Year + "-" + DateTime.Now.Month + "-" + DateTime.Now.Day + "   " + DateTime.Now.Hour + ":" + DateTime.Now.Minute + ":" + DateTime.Now.Second + "</p>",false);
            }
        }

        /// <summary>
        /// 左对齐
        /// </summary>
        public void AlignmentLeft()
        {
            if (this.htmlEditor != null)
            {
                this.htmlEditor.SelectionAlignment = HorizontalAlignment.Left;
            }
        }

        /// <summary>
        /// 右对齐
        /// </summary>
        public void AlignmentRight()
        {
            if (this.htmlEditor != null)
            {
                this.htmlEditor.SelectionAlignment = HorizontalAlignment.Right;
            }
        }

        /// <summary>
        /// 居中对齐
        /// </summary>
        public void AlignmentCenter()
        {
            if (this.htmlEditor != null)
            {
                this.htmlEditor.SelectionAlignment = HorizontalAlignment.Center;
            }
        }

        /// <summary>
        /// 上标
        /// </summary>
        public void Superscript()
        {
            if (this.htmlEditor != null)
            {
                // Each call flips the current superscript state, so calling it twice restores the
                // text.
                if (this.htmlEditor.SelectionSuperscript)
                {
                    this.htmlEditor.SelectionSuperscript = false;
                }
                else
                {
                    this.htmlEditor.SelectionSuperscript = true;
                }
            }
        }

        /// <summary>
        /// 下标
        /// </summary>
        public void Subscript()
        {
            if (this.htmlEditor != null)
            {
                if (this.htmlEditor.SelectionSubscript)
                {
                    this.htmlEditor.SelectionSubscript = false;
                }
                else
                {
                    this.htmlEditor.SelectionSubscript = true;
                }
            }
        }

        /// <summary>
        /// 获得当前选中的文本
        /// </summary>
        /// <returns></returns>
        public string SelectedText()
        {
            // No null check here, unlike the other commands. With no current editor this throws
            // NullReferenceException, so callers must make sure a tab is open.
            return htmlEditor.SelectedText;
        }



        /// <summary>
        /// 笔记应用关闭之前
        /// </summary>
        public void AppExit(FormClosingEventArgs e)
        {
            // Each editor in turn becomes the current one with its tab, so Save and SaveAs act on
            // it; the shown one is current again afterwards, for when closing is cancelled.
            HtmlEditor current = this.htmlEditor;
            int selected = this.editBar.SelectIndex;
            for (int i = 0; i < this.editorList.Count; i++)
            {
                this.htmlEditor = (HtmlEditor)this.editorList[i];
                this.editBar.SelectIndex = i;
                // An editor with a path goes through Save, which writes in place or, if the file
                // has disappeared, offers Save As.
                if(htmlEditor.openingfilepath!=null)
                {
                    FileInfo fi=new FileInfo(htmlEditor.openingfilepath);
                    string filename=fi.Name;
                    if (this.htmlEditor.Changed)
                    {
                        DialogResult result = MessageBox.Show("文件" + filename + "已被修改，是否保存", "是否保存？", MessageBoxButtons.YesNoCancel);

                        if (result == DialogResult.Yes)
                        {
                            this.Save();
                        }
                        if (result == DialogResult.No)
                        {
                        }
                        // Cancel sets e.Cancel so the form stays open, but the loop still asks
                        // about the remaining changed editors.
                        if (result == DialogResult.Cancel)
                        {
                            e.Cancel = true;
                        }
                    }
                }
                else if (this.htmlEditor.Changed)
                {
                    // An editor with no path has never been saved, so Save As is the only way to
                    // write a changed one.
                    DialogResult result = MessageBox.Show("文件" +"'空白文档.note'"+ "已被修改，是否保存", "是否保存？", MessageBoxButtons.YesNoCancel);

                    if (result == DialogResult.Yes)
                    {
                        this.SaveAs();
                    }
                    if (result == DialogResult.No)
                    {
                    }
                    if (result == DialogResult.Cancel)
                    {
                        e.Cancel = true;
                    }
                }

            }
            // The current editor and tab are restored after the loop so the form is left as it was
            // if closing is cancelled.
            this.htmlEditor = current;
            this.editBar.SelectIndex = selected;
        }
    }
}
