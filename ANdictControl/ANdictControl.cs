/*
 * Dictionary side panel: Enter in the word box or a click on a suggestion runs Lookup. Lookup
 * shows the definition through ShowWord, records the word in the dict object's history and refills
 * the suggestion list. The back and forward buttons step through that history using ShowWord
 * alone. The combo box swaps the dict object's paths and reloads it. The add button sends the
 * shown word and its definition text to the word book.
 */
using System;
using System.Windows.Forms;
using AllNoteClass;

namespace ANdictControl
{
    /// <summary>
    /// 词典面板：查词、联想词、查询历史、切换词典、加入生词本
    /// </summary>
    public class ANdictControl : UserControl
    {
        private dictionary dict = new dictionary("3352399abc");
        private ComboBox dictBox = new ComboBox();
        private TextBox wordBox = new TextBox();
        private Button backButton = new Button();
        private Button forwardButton = new Button();
        private Button addButton = new Button();
        private ListBox suggestList = new ListBox();
        private TextBox definitionBox = new TextBox();
        private Label messageLabel = new Label();
        /// <summary>
        /// 当前显示的单词
        /// </summary>
        private string shownword;

        public ANdictControl()
        {
            // Must run before the combo box is filled, since the loop below reads dict.dicts and
            // dict.dictpath.
            this.dict.LoadDictInfo(AppDomain.CurrentDomain.BaseDirectory + "\\dicts", AppDomain.CurrentDomain.BaseDirectory + "\\redicts");

            this.definitionBox.Name = "definitionBox";
            this.definitionBox.Multiline = true;
            this.definitionBox.ReadOnly = true;
            this.definitionBox.ScrollBars = ScrollBars.Vertical;
            this.definitionBox.Dock = DockStyle.Fill;
            this.suggestList.Name = "suggestList";
            this.suggestList.Dock = DockStyle.Left;
            this.suggestList.SelectedIndexChanged += new EventHandler(this.suggestList_SelectedIndexChanged);
            this.messageLabel.Name = "messageLabel";
            this.messageLabel.Dock = DockStyle.Bottom;

            FlowLayoutPanel bar = new FlowLayoutPanel();
            bar.Dock = DockStyle.Top;
            bar.AutoSize = true;
            this.backButton.Name = "backButton";
            this.backButton.Text = "后退";
            this.backButton.Click += new EventHandler(this.backButton_Click);
            this.forwardButton.Name = "forwardButton";
            this.forwardButton.Text = "前进";
            this.forwardButton.Click += new EventHandler(this.forwardButton_Click);
            this.wordBox.Name = "wordBox";
            this.wordBox.Width = 160;
            this.wordBox.KeyDown += new KeyEventHandler(this.wordBox_KeyDown);
            this.addButton.Name = "addButton";
            this.addButton.Text = "加入生词本";
            this.addButton.AutoSize = true;
            this.addButton.Click += new EventHandler(this.addButton_Click);
            bar.Controls.AddRange(new Control[] { this.backButton, this.forwardButton, this.wordBox, this.addButton });

            this.dictBox.Name = "dictBox";
            this.dictBox.Dock = DockStyle.Top;
            this.dictBox.DropDownStyle = ComboBoxStyle.DropDownList;
            // The dictionary whose name ends dictpath after a backslash is preselected, e.g.
            // dictpath ...\dicts\en.dict selects "en.dict".
            foreach (string name in this.dict.dicts)
            {
                this.dictBox.Items.Add(name);
                if (this.dict.dictpath.EndsWith("\\" + name))
                {
                    this.dictBox.SelectedItem = name;
                }
            }
            // Subscribed after the preselection so that filling the box does not trigger a reload.
            this.dictBox.SelectedIndexChanged += new EventHandler(this.dictBox_SelectedIndexChanged);

            // WinForms docks from the end of the collection backwards, so dictBox, added last,
            // gets the topmost strip with the button bar under it, and definitionBox, added first,
            // fills what is left.
            this.Controls.AddRange(new Control[] { this.definitionBox, this.suggestList, this.messageLabel, bar, this.dictBox });
        }

        /// <summary>
        /// 查词，显示释义与联想词并记入历史
        /// </summary>
        private void Lookup(string word)
        {
            // Whitespace-only input is ignored, leaving the display and history unchanged.
            if (word.Trim() == "")
            {
                return;
            }
            this.ShowWord(word);
            // History is written only here, so words reached with back and forward are not
            // recorded again.
            this.dict.HistoryWord(word);
            this.suggestList.Items.Clear();
            // The list is read after findword and HistoryWord have run; null entries are skipped.
            foreach (string suggestion in this.dict.searchlist)
            {
                if (suggestion != null)
                {
                    this.suggestList.Items.Add(suggestion);
                }
            }
        }

        /// <summary>
        /// 显示单词及其释义
        /// </summary>
        private void ShowWord(string word)
        {
            this.shownword = word;
            this.wordBox.Text = word;
            this.definitionBox.Text = this.dict.findword(word);
        }

        private void wordBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                this.Lookup(this.wordBox.Text);
            }
        }

        private void suggestList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedIndex is -1 when nothing is selected, as after the list is cleared by the
            // next Lookup, so that case is ignored.
            if (this.suggestList.SelectedIndex != -1)
            {
                this.Lookup((string)this.suggestList.SelectedItem);
            }
        }

        private void backButton_Click(object sender, EventArgs e)
        {
            string word = this.dict.historyprevious();
            if (word != null)
            {
                this.ShowWord(word);
            }
        }

        private void forwardButton_Click(object sender, EventArgs e)
        {
            string word = this.dict.historynext();
            if (word != null)
            {
                this.ShowWord(word);
            }
        }

        /// <summary>
        /// 切换词典
        /// </summary>
        private void dictBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            string name = (string)this.dictBox.SelectedItem;
            // Cuts the last five characters of the name and adds .idx, e.g. "en.dict" gives
            // ...\dicts\en.idx.
            this.dict.idxpath = AppDomain.CurrentDomain.BaseDirectory + "\\dicts\\" + name.Substring(0, name.Length - 5) + ".idx";
            this.dict.dictpath = AppDomain.CurrentDomain.BaseDirectory + "\\dicts\\" + name;
            this.dict.ReloadDict();
        }

        /// <summary>
        /// 把显示的单词和释义加入默认生词本
        /// </summary>
        private void addButton_Click(object sender, EventArgs e)
        {
            if (this.shownword != null)
            {
                // Saves the definition as displayed and shows the string addredict returns.
                this.messageLabel.Text = reciteword.addredict(this.dict.defaultnotepath, this.shownword, this.definitionBox.Text);
            }
        }
    }
}
