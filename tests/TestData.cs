/*
 * Prepares data and helpers for the tests: small StarDict-style dictionaries, a scratch note
 * folder beside the test binaries, simulated clicks, and a message pump with a timeout. Folders
 * are rebuilt on every call, so each test starts from known files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;

/// <summary>
/// 测试数据：在测试程序旁生成小型 StarDict 词典与笔记目录。
/// </summary>
static class TestData
{
    /// <summary>
    /// All generated folders are placed under the directory that holds the test assembly.
    /// </summary>
    public static readonly string Base = AppDomain.CurrentDomain.BaseDirectory;

    /// <summary>
    /// 生成 name.idx 与 name.dict，词条按给出的顺序，释义为 "释义:" + 单词。
    /// </summary>
    public static string WriteDict(string folder, string name, params string[] words)
    {
        Directory.CreateDirectory(folder);
        MemoryStream idx = new MemoryStream();
        MemoryStream dict = new MemoryStream();
        foreach (string word in words)
        {
            // Each definition is UTF-8 "释义:" plus the word; for "a" that is 6 + 1 + 1 = 8 bytes.
            byte[] text = Encoding.UTF8.GetBytes("释义:" + word);
            byte[] key = Encoding.UTF8.GetBytes(word);
            idx.Write(key, 0, key.Length);
            idx.WriteByte(0);
            // After the NUL-terminated key, each idx entry stores the definition's offset in the
            // dict data, then its length. With words "a" and "b", the entries hold (0, 8) and (8,
            // 8).
            foreach (int value in new[] { (int)dict.Length, text.Length })
            {
                byte[] bytes = BitConverter.GetBytes(value);
                // BitConverter follows host byte order; reversing it gives big-endian on a
                // little-endian host.
                Array.Reverse(bytes);
                idx.Write(bytes, 0, 4);
            }
            dict.Write(text, 0, text.Length);
        }
        string path = Path.Combine(folder, name);
        // Removes any .ANidx file from an earlier run so that it does not remain beside the newly
        // written idx.
        File.Delete(path + ".ANidx");
        File.WriteAllBytes(path + ".idx", idx.ToArray());
        File.WriteAllBytes(path + ".dict", dict.ToArray());
        return path;
    }

    /// <summary>
    /// 新建一个空目录。
    /// </summary>
    public static string NewFolder(string name)
    {
        string path = Path.Combine(Base, name);
        if (Directory.Exists(path))
        {
            // Deletes the folder recursively, so files from earlier runs do not carry over.
            Directory.Delete(path, true);
        }
        Directory.CreateDirectory(path);
        return path;
    }

    /// <summary>
    /// 在测试程序旁建 note 文件夹：book/a.note、book/inner/、top.note。
    /// </summary>
    public static string MakeNotes()
    {
        string notes = TestData.NewFolder("note");
        Directory.CreateDirectory(Path.Combine(notes, "book", "inner"));
        File.WriteAllText(Path.Combine(notes, "book", "a.note"), "<html><body>a</body></html>");
        File.WriteAllText(Path.Combine(notes, "top.note"), "<html><body>top</body></html>");
        return notes;
    }

    /// <summary>
    /// 像鼠标点击那样由工具栏引发 ItemClicked。
    /// </summary>
    public static void Click(ToolStrip strip, ToolStripItem item)
    {
        // OnItemClicked is protected, so reflection is used to raise ItemClicked as a real click
        // would.
        typeof(ToolStrip).GetMethod("OnItemClicked", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
            .Invoke(strip, new object[] { new ToolStripItemClickedEventArgs(item) });
    }

    /// <summary>
    /// 像鼠标点击那样由目录树引发 NodeMouseClick。
    /// </summary>
    public static void Click(FileTree.FileTree tree, TreeNode node)
    {
        // The event goes to the FileTree's first child control, which must be a TreeView for the
        // call to succeed.
        typeof(TreeView).GetMethod("OnNodeMouseClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
            .Invoke(tree.Controls[0], new object[] { new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 1, 0, 0) });
    }

    /// <summary>
    /// 处理消息，直到条件成立或超时。
    /// </summary>
    public static void Pump(System.Func<bool> done)
    {
        // Pump returns quietly after ten seconds even if the condition never holds; the caller's
        // assertions then report the failure.
        System.DateTime end = System.DateTime.Now.AddSeconds(10);
        while (!done() && System.DateTime.Now < end)
        {
            Application.DoEvents();
            System.Threading.Thread.Sleep(2);
        }
    }
}
