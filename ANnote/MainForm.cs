/*
 * Main window that builds every control, hands them to one ANnoteLogic instance, and routes each
 * menu item, context menu item and format button to one of its commands. The constructor creates
 * the format buttons first because the logic object receives them. It then creates the logic and
 * hooks its PageReady event to the title. Only after that does it build the menu, which reads
 * logic state at once. On Load the startup arguments choose between a note window, a file opened
 * in the standard window, or no file at all, and closing the form hands its FormClosing arguments
 * to AppExit.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.VisualBasic;

namespace ANnote
{
    /// <summary>
    /// 主窗口：建好各控件，交给ANnoteLogic
    /// </summary>
    public class MainForm : Form
    {
        internal ANnoteLogic.ANnoteLogic logic;
        internal FileTree.FileTree fileTree = new FileTree.FileTree();
        internal EditBar.EditBar editBar = new EditBar.EditBar();
        internal Panel editPanel = new Panel();
        /// <summary>
        /// The dictionary panel builds and loads its own dictionary here, during field
        /// initialization, before the constructor body runs.
        /// </summary>
        internal ANdictControl.ANdictControl ANdict = new ANdictControl.ANdictControl();
        internal MenuStrip menuStrip = new MenuStrip();
        /// <summary>
        /// 启动参数
        /// </summary>
        private string[] args;

        public MainForm(string[] args)
        {
            this.args = args;
            this.Text = "ANnote";
            this.Size = new Size(1000, 700);

            ContextMenuStrip contextMenu = new ContextMenuStrip();
            // These lambdas read this.logic when clicked, not when built, so they can be created
            // before logic is assigned below.
            contextMenu.Items.Add("剪切", null, (s, e) => this.logic.Cut());
            contextMenu.Items.Add("复制", null, (s, e) => this.logic.Copy());
            contextMenu.Items.Add("粘贴", null, (s, e) => this.logic.Paste());
            contextMenu.Items.Add("全选", null, (s, e) => this.logic.SelectAll());
            contextMenu.Items.Add("删除", null, (s, e) => this.logic.DeleteSelection());

            ToolStrip topStrip = new ToolStrip();
            // The top strip has bold, underline and strikethrough only; the side strip adds
            // italic. Both sets call the same logic commands, and every button is also passed to
            // ANnoteLogic.
            ToolStripButton topBold = this.Button(topStrip, "B", "粗体", (c) => this.logic.SelectionBold(c));
            ToolStripButton topUnderline = this.Button(topStrip, "U", "下划线", (c) => this.logic.SelectionUnderline(c));
            ToolStripButton topStride = this.Button(topStrip, "S", "删除线", (c) => this.logic.SelectionStridethrough(c));
            ToolStrip sideStrip = new ToolStrip();
            sideStrip.Dock = DockStyle.Left;
            ToolStripButton bold = this.Button(sideStrip, "B", "粗体", (c) => this.logic.SelectionBold(c));
            ToolStripButton italic = this.Button(sideStrip, "I", "斜体", (c) => this.logic.SelectionItalic(c));
            ToolStripButton underline = this.Button(sideStrip, "U", "下划线", (c) => this.logic.SelectionUnderline(c));
            ToolStripButton stride = this.Button(sideStrip, "S", "删除线", (c) => this.logic.SelectionStridethrough(c));

            this.logic = new ANnoteLogic.ANnoteLogic(this.fileTree, this.editBar, this.ANdict, this.editPanel, contextMenu,
                topBold, topUnderline, topStride, bold, italic, underline, stride, "YOUR_COMPONENT_PASSWORD");
            this.logic.PageReady += new ANnoteLogic.ANnoteLogic.dailiReady(this.logic_PageReady);
            // AppExit receives the FormClosingEventArgs, including its Cancel flag.
            this.FormClosing += (s, e) => this.logic.AppExit(e);
            this.Load += new EventHandler(this.MainForm_Load);
            // Runs after logic is created because BuildMenu reads logic.IsRecordInfo at once to
            // set a check mark.
            this.BuildMenu();

            Panel center = new Panel();
            center.Dock = DockStyle.Fill;
            this.editPanel.Dock = DockStyle.Fill;
            this.editBar.Dock = DockStyle.Top;
            // Added after editPanel, so editBar docks at the top of center and the panel fills
            // below it.
            center.Controls.AddRange(new Control[] { this.editPanel, this.editBar });
            this.fileTree.Dock = DockStyle.Left;
            this.fileTree.Width = 200;
            this.ANdict.Dock = DockStyle.Right;
            this.ANdict.Width = 300;
            // WinForms docks from the end of the collection backwards: menuStrip goes topmost with
            // topStrip under it, then ANdict on the right, sideStrip on the far left with fileTree
            // inside it, and center, added first, fills the rest.
            this.Controls.AddRange(new Control[] { center, this.fileTree, sideStrip, this.ANdict, topStrip, this.menuStrip });
            this.MainMenuStrip = this.menuStrip;
        }

        /// <summary>
        /// 格式按钮：点击时把选中状态交给对应的命令
        /// </summary>
        private ToolStripButton Button(ToolStrip strip, string text, string tip, Action<bool> command)
        {
            ToolStripButton button = new ToolStripButton(text);
            button.ToolTipText = tip;
            // CheckOnClick flips Checked before Click is raised, so the command receives the new
            // state, e.g. true right after the button is turned on.
            button.CheckOnClick = true;
            button.Click += (s, e) => command(button.Checked);
            strip.Items.Add(button);
            // Returned so the constructor can also hand the button to ANnoteLogic.
            return button;
        }

        /// <summary>
        /// 菜单：ANnoteLogic的每个公开命令一项
        /// </summary>
        private void BuildMenu()
        {
            ToolStripMenuItem file = new ToolStripMenuItem("文件");
            file.DropDownItems.Add("新建空白文档", null, (s, e) => this.logic.NewBlank());
            file.DropDownItems.Add("新建便签", null, (s, e) => this.logic.NewNote());
            file.DropDownItems.Add("新建页面", null, (s, e) => this.logic.NewPage());
            file.DropDownItems.Add("打开", null, (s, e) => this.logic.Open());
            file.DropDownItems.Add("保存", null, (s, e) => this.logic.Save());
            file.DropDownItems.Add("另存为", null, (s, e) => this.logic.SaveAs());
            file.DropDownItems.Add("打印", null, (s, e) => this.logic.Print());
            file.DropDownItems.Add("打印预览", null, (s, e) => this.logic.Printpreview());
            ToolStripMenuItem record = new ToolStripMenuItem("记录文件信息");
            record.Checked = this.logic.IsRecordInfo;
            // After Record runs, the check mark is re-read from IsRecordInfo instead of being
            // toggled here, so it matches the logic's state after the click.
            record.Click += (s, e) =>
            {
                this.logic.Record();
                record.Checked = this.logic.IsRecordInfo;
            };
            ToolStripMenuItem review = new ToolStripMenuItem("复习模式");
            // This item toggles itself and pushes its new Checked value into IsReviewModel; unlike
            // the record item it starts unchecked and is not read back from the logic.
            review.CheckOnClick = true;
            review.Click += (s, e) => this.logic.IsReviewModel = review.Checked;
            file.DropDownItems.AddRange(new ToolStripItem[] { record, review });
            // Exit goes through Close, so the FormClosing handler and AppExit still run.
            file.DropDownItems.Add("退出", null, (s, e) => this.Close());

            ToolStripMenuItem edit = new ToolStripMenuItem("编辑");
            edit.DropDownItems.Add("撤销", null, (s, e) => this.logic.Undo());
            edit.DropDownItems.Add("重做", null, (s, e) => this.logic.Redo());
            edit.DropDownItems.Add("剪切", null, (s, e) => this.logic.Cut());
            edit.DropDownItems.Add("复制", null, (s, e) => this.logic.Copy());
            edit.DropDownItems.Add("粘贴", null, (s, e) => this.logic.Paste());
            edit.DropDownItems.Add("全选", null, (s, e) => this.logic.SelectAll());
            edit.DropDownItems.Add("删除", null, (s, e) => this.logic.DeleteSelection());
            edit.DropDownItems.Add("清除格式", null, (s, e) => this.logic.ClearFormat());

            ToolStripMenuItem format = new ToolStripMenuItem("格式");
            format.DropDownItems.Add("字体", null, (s, e) => this.logic.SelectionFont());
            ToolStripMenuItem color = new ToolStripMenuItem("颜色");
            color.DropDownItems.Add("红色", null, (s, e) => this.logic.SelectionColorRed());
            color.DropDownItems.Add("黄色", null, (s, e) => this.logic.SelectionColorYellow());
            color.DropDownItems.Add("蓝色", null, (s, e) => this.logic.SelectionColorBlue());
            color.DropDownItems.Add("绿色", null, (s, e) => this.logic.SelectionColorGreen());
            color.DropDownItems.Add("黑色", null, (s, e) => this.logic.SelectionColorBlack());
            color.DropDownItems.Add("默认色", null, (s, e) => this.logic.SelectionColorDefault());
            color.DropDownItems.Add("调色板", null, (s, e) => this.logic.SelectColor());
            format.DropDownItems.Add(color);
            format.DropDownItems.Add("背景颜色", null, (s, e) => this.logic.BackgroundColor());
            format.DropDownItems.Add("左对齐", null, (s, e) => this.logic.AlignmentLeft());
            format.DropDownItems.Add("居中对齐", null, (s, e) => this.logic.AlignmentCenter());
            format.DropDownItems.Add("右对齐", null, (s, e) => this.logic.AlignmentRight());
            format.DropDownItems.Add("上标", null, (s, e) => this.logic.Superscript());
            format.DropDownItems.Add("下标", null, (s, e) => this.logic.Subscript());
            format.DropDownItems.Add("折叠", null, (s, e) => this.logic.SelectionFold());

            ToolStripMenuItem insert = new ToolStripMenuItem("插入");
            // Tables go through the form's own InsertTable, which asks for the sizes first.
            insert.DropDownItems.Add("表格", null, (s, e) => this.InsertTable());
            insert.DropDownItems.Add("图片", null, (s, e) => this.logic.InserPhoto());
            insert.DropDownItems.Add("时间", null, (s, e) => this.logic.InsertTime());
            insert.DropDownItems.Add("日期", null, (s, e) => this.logic.InsertDate());
            insert.DropDownItems.Add("日期时间", null, (s, e) => this.logic.InsertDateTime());
            ToolStripMenuItem mark = new ToolStripMenuItem("岛标");
            mark.DropDownItems.Add("待办事务", null, (s, e) => this.logic.MarkWork());
            mark.DropDownItems.Add("重要", null, (s, e) => this.logic.MarkImportant());
            mark.DropDownItems.Add("问题", null, (s, e) => this.logic.MarkQuestion());
            mark.DropDownItems.Add("联系人", null, (s, e) => this.logic.MarkLinkman());
            mark.DropDownItems.Add("电话", null, (s, e) => this.logic.MarkPhone());
            mark.DropDownItems.Add("地址", null, (s, e) => this.logic.MarkAddress());
            insert.DropDownItems.Add(mark);

            ToolStripMenuItem view = new ToolStripMenuItem("视图");
            view.DropDownItems.Add("放大", null, (s, e) => this.logic.Enlarge());
            view.DropDownItems.Add("原始大小", null, (s, e) => this.logic.Origin());
            view.DropDownItems.Add("缩小", null, (s, e) => this.logic.Lessen());

            this.menuStrip.Items.AddRange(new ToolStripItem[] { file, edit, format, insert, view });
        }

        /// <summary>
        /// 询问行数和列数后插入表格
        /// </summary>
        private void InsertTable()
        {
            int row;
            int cell;
            // Each InputBox starts at 2, and cancelling returns an empty string, which fails to
            // parse. The column box is shown only if the row count parsed, so any non-number stops
            // the insert.
            if (int.TryParse(Interaction.InputBox("行数", "插入表格", "2"), out row) && int.TryParse(Interaction.InputBox("列数", "插入表格", "2"), out cell))
            {
                this.logic.InsertTable(row, cell);
            }
        }

        /// <summary>
        /// 按启动参数打开文件或便签；便签窗口只显示便签
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e)
        {
            // With arguments {"-note", "a.note"} the window takes the logic's note size, the tree
            // and dictionary are hidden, and NoteForm gets "a.note". With only "-note" it gets an
            // empty string.
            if (this.args.Length > 0 && this.args[0] == "-note")
            {
                this.Size = new Size(this.logic.NoteWidth, this.logic.NoteHeight);
                this.fileTree.Visible = false;
                this.ANdict.Visible = false;
                this.logic.NoteForm(this.args.Length > 1 ? this.args[1] : "");
            }
            else if (this.args.Length > 0)
            {
                this.logic.StandardForm(this.args[0]);
            }
        }

        /// <summary>
        /// 页面加载完成后在标题显示文件名
        /// </summary>
        private void logic_PageReady()
        {
            // E.g. openingfilepath ...\note\book\page.note gives the title "ANnote - page.note".
            this.Text = "ANnote - " + new FileInfo(this.logic.htmlEditor.openingfilepath).Name;
        }
    }
}
