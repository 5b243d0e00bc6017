/*
 * Tree view of the note folder beside the executable: subfolders are notebooks and .note files are
 * pages, and each node's Tag holds its full path. Clicking a page stores its path in
 * EditingFullname and raises selectPage. AddPage creates a new page file in a folder picked from
 * the current selection, adds its node and also updates EditingFullname, so readers of that field
 * see the last clicked or created page.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace FileTree
{
    /// <summary>
    /// 笔记目录树：note文件夹下的笔记本（文件夹）与页（.note文件）
    /// </summary>
    public class FileTree : UserControl
    {
        public delegate void dailiSelect();
        /// <summary>
        /// 选中页时引发
        /// </summary>
        public event dailiSelect selectPage;
        /// <summary>
        /// 选中或新建的页的完整路径
        /// </summary>
        public string EditingFullname;
        /// <summary>
        /// 目录树
        /// </summary>
        private TreeView treeView = new TreeView();
        /// <summary>
        /// 笔记文件夹
        /// </summary>
        private string notepath = Path.Combine(Application.StartupPath, "note");

        public FileTree()
        {
            // Creates the folder when it is missing, so the first scan below has a directory to
            // read.
            Directory.CreateDirectory(this.notepath);
            this.treeView.Dock = DockStyle.Fill;
            this.treeView.HideSelection = false;
            this.treeView.NodeMouseClick += new TreeNodeMouseClickEventHandler(this.treeView_NodeMouseClick);
            this.Controls.Add(this.treeView);
            this.LoadNodes(this.treeView.Nodes, new DirectoryInfo(this.notepath));
        }

        /// <summary>
        /// 把文件夹里的笔记本和页加为节点，节点的Tag是完整路径
        /// </summary>
        private void LoadNodes(TreeNodeCollection nodes, DirectoryInfo directory)
        {
            DirectoryInfo[] books = directory.GetDirectories();
            // Notebooks are listed before pages, each group sorted by ordinal name comparison, so
            // "B" comes before "a".
            Array.Sort(books, (a, b) => string.CompareOrdinal(a.Name, b.Name));
            foreach (DirectoryInfo book in books)
            {
                TreeNode node = nodes.Add(book.Name);
                node.Tag = book.FullName;
                this.LoadNodes(node.Nodes, book);
            }
            FileInfo[] pages = directory.GetFiles("*.note");
            Array.Sort(pages, (a, b) => string.CompareOrdinal(a.Name, b.Name));
            foreach (FileInfo page in pages)
            {
                nodes.Add(page.Name).Tag = page.FullName;
            }
        }

        /// <summary>
        /// 点击页（包括已选中的页）时引发selectPage，点击笔记本不引发
        /// </summary>
        private void treeView_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Selects the clicked node explicitly, since a right click alone does not change the
            // TreeView selection that AddPage relies on.
            this.treeView.SelectedNode = e.Node;
            // Only a page's Tag names an existing file; notebook nodes fail this test and raise
            // nothing.
            if (File.Exists((string)e.Node.Tag))
            {
                this.EditingFullname = (string)e.Node.Tag;
                if (this.selectPage != null)
                {
                    this.selectPage();
                }
            }
        }

        /// <summary>
        /// 在选中的笔记本（未选中时为note文件夹）里新建页
        /// </summary>
        public void AddPage(string bookname)
        {
            string savepath = this.notepath;
            TreeNode node = this.treeView.SelectedNode;
            if (node != null)
            {
                // A selected notebook is used as it is; for a selected page its containing folder
                // is used.
                savepath = Directory.Exists((string)node.Tag) ? (string)node.Tag : Path.GetDirectoryName((string)node.Tag);
            }
            this.AddPage(bookname, savepath);
        }

        /// <summary>
        /// 在savepath里新建页，名称已有时像便签一样编号
        /// </summary>
        public void AddPage(string bookname, string savepath)
        {
            string filename = Path.Combine(savepath, bookname + ".note");
            int i = 1;
            // Names are tried in order, e.g. with page.note and page_1.note present the new file
            // is page_2.note.
            while (File.Exists(filename))
            {
                filename = Path.Combine(savepath, bookname + "_" + i.ToString() + ".note");
                i++;
            }
            File.WriteAllText(filename, "<html><body></body></html>", Encoding.UTF8);
            this.EditingFullname = new FileInfo(filename).FullName;
            string folder = new DirectoryInfo(savepath).FullName;
            // Both sides are full paths from DirectoryInfo, like the Tags, so they compare in the
            // same form; when no node matches, the file exists on disk but gets no node.
            TreeNodeCollection nodes = folder == new DirectoryInfo(this.notepath).FullName ? this.treeView.Nodes : this.FindNodes(this.treeView.Nodes, folder);
            if (nodes != null)
            {
                // The new node is appended at the end, not sorted; it is not selected and
                // selectPage is not raised.
                nodes.Add(Path.GetFileName(filename)).Tag = this.EditingFullname;
            }
        }

        /// <summary>
        /// 找到路径为path的笔记本节点的子节点集合
        /// </summary>
        private TreeNodeCollection FindNodes(TreeNodeCollection nodes, string path)
        {
            // Depth-first search that compares every node's Tag, pages included, with path and
            // returns the first match's children, or null when none matches.
            foreach (TreeNode node in nodes)
            {
                if ((string)node.Tag == path)
                {
                    return node.Nodes;
                }
                TreeNodeCollection found = this.FindNodes(node.Nodes, path);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }
}
