/*
 * Drives the main note window through its logic object, menus, tab bar and file tree. Each test
 * builds a notes folder with TestData.MakeNotes and shows a MainForm with optional start
 * arguments. Tabs are read from the edit bar's tool strip, three items per tab, and editors from
 * the edit panel. The checks tie one HtmlEditor to each open page and also cover review mode, the
 * record-info setting in noteconf.txt and the -note argument.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ANnote;
using Xunit;

public class ANnoteTests
{
    /// <summary>
    /// Shown so the handle exists and Load has run before the test acts.
    /// </summary>
    static MainForm Window(params string[] args)
    {
        MainForm form = new MainForm(args);
        form.Show();
        return form;
    }

    static ToolStripMenuItem Menu(MainForm form, string top, string text)
    {
        ToolStripMenuItem menu = (ToolStripMenuItem)form.menuStrip.Items.Cast<ToolStripItem>().First(i => i.Text == top);
        return (ToolStripMenuItem)menu.DropDownItems.Cast<ToolStripItem>().First(i => i.Text == text);
    }

    static string[] Tabs(MainForm form)
    {
        // Keeps items 0, 3, 6 and so on, the name button that leads each tab's three items.
        return form.editBar.toolStrip.Items.Cast<ToolStripItem>().Where((item, i) => i % 3 == 0).Select(item => item.Text).ToArray();
    }

    [Fact]
    public void NewNoteIsNumberedPastTheNotesOfTheDayAndOpens()
    {
        string notes = TestData.MakeNotes();
        // Month and day are not zero-padded; with _1 already taken for today, the new note must
        // take _2.
        string day = "便签" + DateTime.Now.Year + "-" + DateTime.Now.Month + "-" + DateTime.Now.Day + "_";
        Directory.CreateDirectory(Path.Combine(notes, "便签"));
        File.WriteAllText(Path.Combine(notes, "便签", day + "1.note"), "");
        MainForm form = Window();
        form.logic.NewNote();
        string path = Path.Combine(notes, "便签", day + "2.note");
        Assert.Equal("<html><body></body></html>", File.ReadAllText(path, Encoding.UTF8));
        Assert.Equal(path, form.logic.htmlEditor.openingfilepath.Replace('\\', '/'));
        // The tab shows the first eight characters of the name plus "..".
        Assert.Equal(new[] { (day + "2.note").Substring(0, 8) + ".." }, Tabs(form));
        Assert.Same(form.logic.htmlEditor, Assert.Single(form.editPanel.Controls.Cast<Control>()));
    }

    [Fact]
    public void NewPageMakesAPageThroughTheTreeAndOpensIt()
    {
        string notes = TestData.MakeNotes();
        MainForm form = Window();
        // The tree makes the page in the notes root as 新建 plus the date, with an empty HTML body.
        form.logic.NewPage();
        string path = Path.Combine(notes, "新建" + DateTime.Now.Year + "-" + DateTime.Now.Month + "-" + DateTime.Now.Day + ".note");
        Assert.Equal("<html><body></body></html>", File.ReadAllText(path, Encoding.UTF8));
        Assert.Equal(path, form.logic.htmlEditor.openingfilepath);
        Assert.Single(Tabs(form));
    }

    [Fact]
    public void OpeningAnOpenFileSelectsItsTabAndEditor()
    {
        string notes = TestData.MakeNotes();
        string a = Path.Combine(notes, "book", "a.note");
        string top = Path.Combine(notes, "top.note");
        MainForm form = Window();
        form.logic.Open(a);
        HtmlEditor.HtmlEditor first = form.logic.htmlEditor;
        form.logic.Open(top);
        // Reopening a.note adds no tab: its tab and editor come back, and only that editor stays
        // visible.
        form.logic.Open(a);
        Assert.Equal(new[] { "a.note", "top.note" }, Tabs(form));
        Assert.Equal(0, form.editBar.SelectIndex);
        Assert.Same(first, form.logic.htmlEditor);
        Assert.Equal(a, form.logic.htmlEditor.openingfilepath);
        Assert.Equal(new[] { true, false }, form.editPanel.Controls.Cast<Control>().Select(c => c.Visible).ToArray());

        // Items 3 and 0 are the second and first tab names. After switching away and back, the
        // private field behind EndLoadpage must still hold a single handler, so reselecting a tab
        // does not subscribe again.
        TestData.Click(form.editBar.toolStrip, form.editBar.toolStrip.Items[3]);
        TestData.Click(form.editBar.toolStrip, form.editBar.toolStrip.Items[0]);
        Delegate loaded = (Delegate)typeof(HtmlEditor.HtmlEditor).GetField("EndLoadpage", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(first);
        Assert.Single(loaded.GetInvocationList());
        form.logic.AppExit(new FormClosingEventArgs(CloseReason.UserClosing, false));
        Assert.Same(first, form.logic.htmlEditor);
        Assert.Equal(0, form.editBar.SelectIndex);
    }

    [Fact]
    public void AClickInTheTreeOpensThePageOrInReviewModeLoadsItInPlace()
    {
        string notes = TestData.MakeNotes();
        MainForm form = Window();
        TreeNodeCollection nodes = ((TreeView)form.fileTree.Controls[0]).Nodes;
        // nodes[0] is the book and its Nodes[1] is a.note; clicking a page that is already open
        // only reselects its tab.
        TestData.Click(form.fileTree, nodes[0].Nodes[1]);
        Assert.Equal(new[] { "a.note" }, Tabs(form));
        HtmlEditor.HtmlEditor first = form.logic.htmlEditor;
        Assert.Equal(Path.Combine(notes, "book", "a.note"), first.openingfilepath);
        form.logic.Open(Path.Combine(notes, "top.note"));
        TestData.Click(form.fileTree, nodes[0].Nodes[1]);
        Assert.Equal(new[] { "a.note", "top.note" }, Tabs(form));
        Assert.Same(first, form.logic.htmlEditor);

        // In review mode a click loads the page into the current editor instead of touching the
        // tabs.
        Menu(form, "文件", "复习模式").PerformClick();
        Assert.True(form.logic.IsReviewModel);
        TestData.Click(form.fileTree, nodes[1]);
        Assert.Equal(new[] { "a.note", "top.note" }, Tabs(form));
        Assert.Same(first, form.logic.htmlEditor);
        Assert.Equal(Path.Combine(notes, "top.note"), first.openingfilepath);
    }

    [Fact]
    public void ClosingUnchangedTabsRemovesTheirEditors()
    {
        string notes = TestData.MakeNotes();
        MainForm form = Window();
        form.logic.Open(Path.Combine(notes, "book", "a.note"));
        HtmlEditor.HtmlEditor first = form.logic.htmlEditor;
        form.logic.Open(Path.Combine(notes, "top.note"));
        HtmlEditor.HtmlEditor second = form.logic.htmlEditor;
        // Items 4 and 1 close the second and first tab; each close disposes that tab's editor, and
        // after the last one no editor is current.
        TestData.Click(form.editBar.toolStrip, form.editBar.toolStrip.Items[4]);
        Assert.Equal(new[] { "a.note" }, Tabs(form));
        Assert.True(second.IsDisposed);
        Assert.Same(first, form.logic.htmlEditor);
        TestData.Click(form.editBar.toolStrip, form.editBar.toolStrip.Items[1]);
        Assert.Empty(Tabs(form));
        Assert.True(first.IsDisposed);
        Assert.Null(form.logic.htmlEditor);

        // InsertTable must not throw without an editor, and in review mode with no editor a tree
        // click opens a tab.
        form.logic.InsertTable(2, 2);
        form.logic.IsReviewModel = true;
        TestData.Click(form.fileTree, ((TreeView)form.fileTree.Controls[0]).Nodes[1]);
        Assert.Equal(new[] { "top.note" }, Tabs(form));
        Assert.Equal(Path.Combine(notes, "top.note"), form.logic.htmlEditor.openingfilepath);
    }

    [Fact]
    public void RecordFlipsAndKeepsIsRecordInfo()
    {
        MainForm form = Window();
        // Reads noteconf.txt afresh on each call, so the check sees the saved value.
        Func<bool> saved = () => new AllNoteClass.ANconfig(Path.Combine(TestData.Base, "noteconf.txt")).GetIsConfig("IsRecordInfo");
        ToolStripMenuItem record = Menu(form, "文件", "记录文件信息");
        Assert.False(record.Checked);
        record.PerformClick();
        Assert.True(form.logic.IsRecordInfo && record.Checked);
        Assert.True(saved());
        record.PerformClick();
        Assert.False(form.logic.IsRecordInfo || record.Checked);
        Assert.False(saved());
    }

    [Fact]
    public void StartArgumentsOpenAFileOrANote()
    {
        string notes = TestData.MakeNotes();
        string top = Path.Combine(notes, "top.note");
        MainForm form = Window(top);
        Assert.Equal(new[] { "top.note" }, Tabs(form));
        Assert.Equal(top, form.logic.htmlEditor.openingfilepath);

        // -note opens a window of the note size with a new note whose name starts with 便签.
        MainForm note = Window("-note");
        Assert.Equal(new System.Drawing.Size(form.logic.NoteWidth, form.logic.NoteHeight), note.Size);
        Assert.StartsWith("便签", Path.GetFileName(note.logic.htmlEditor.openingfilepath.Replace('\\', '/')));
    }
}
