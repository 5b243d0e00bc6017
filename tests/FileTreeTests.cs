/*
 * Checks the page tree built from the notes folder of TestData.MakeNotes. Book folders and .note
 * pages become nodes, and a page click raises selectPage with the page's full path. AddPage
 * creates a page file in the right folder without raising selectPage.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Xunit;

public class FileTreeTests
{
    [Fact]
    public void TheTreeShowsBooksAndPagesAndAPageClickSelectsIt()
    {
        string notes = TestData.MakeNotes();
        FileTree.FileTree tree = new FileTree.FileTree();
        TreeNodeCollection nodes = ((TreeView)tree.Controls[0]).Nodes;
        Assert.Equal(new[] { "book", "top.note" }, new[] { nodes[0].Text, nodes[1].Text });
        Assert.Equal(new[] { "inner", "a.note" }, new[] { nodes[0].Nodes[0].Text, nodes[0].Nodes[1].Text });

        List<string> chosen = new List<string>();
        tree.selectPage += delegate { chosen.Add(tree.EditingFullname); };
        // A folder click raises nothing; each page click raises selectPage, even when repeated.
        TestData.Click(tree, nodes[0]);
        Assert.Empty(chosen);
        TestData.Click(tree, nodes[0].Nodes[1]);
        TestData.Click(tree, nodes[0].Nodes[1]);
        string a = Path.Combine(notes, "book", "a.note");
        Assert.Equal(new[] { a, a }, chosen);
    }

    [Fact]
    public void AddPageNumbersATakenNameInTheChosenBook()
    {
        string notes = TestData.MakeNotes();
        FileTree.FileTree tree = new FileTree.FileTree();
        bool raised = false;
        tree.selectPage += delegate { raised = true; };
        TreeNodeCollection nodes = ((TreeView)tree.Controls[0]).Nodes;
        // With nothing chosen the page goes in the notes root; after a.note is clicked it goes in
        // a.note's folder, and a taken name gets _1.
        tree.AddPage("new");
        Assert.Equal(Path.Combine(notes, "new.note"), tree.EditingFullname);
        TestData.Click(tree, nodes[0].Nodes[1]);
        raised = false;
        tree.AddPage("page");
        Assert.Equal(Path.Combine(notes, "book", "page.note"), tree.EditingFullname);
        tree.AddPage("page");
        Assert.Equal(Path.Combine(notes, "book", "page_1.note"), tree.EditingFullname);
        Assert.Equal("<html><body></body></html>", File.ReadAllText(tree.EditingFullname, Encoding.UTF8));
        // book now holds inner, a.note, page.note and page_1.note.
        Assert.Equal(4, nodes[0].Nodes.Count);
        // An explicit folder overrides the chosen one and adds the node under inner.
        tree.AddPage("elsewhere", Path.Combine(notes, "book", "inner"));
        Assert.Equal(Path.Combine(notes, "book", "inner", "elsewhere.note"), tree.EditingFullname);
        Assert.True(File.Exists(tree.EditingFullname));
        Assert.Equal("elsewhere.note", nodes[0].Nodes[0].Nodes[0].Text);
        Assert.False(raised);
    }
}
