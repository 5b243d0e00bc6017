/*
 * Editable HTML page hosted in a WebBrowser. Each load, blank or from a file, ends in
 * DocumentCompleted, which makes the body editable, defines the page script functions, hooks key,
 * mouse and context-menu events, and records the body HTML. The loadingblank flag set by BlankPage
 * or loadpage decides whether EndBlankPage or EndLoadpage follows. Editing goes through Command,
 * which runs ExecCommand on the selection and then CheckChange, raising OnChange when the body
 * HTML differs from the last recorded copy. Toggle properties read selection state with
 * queryCommandState through Eval, and save writes the page back without the contentEditable
 * attribute.
 */
using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace HtmlEditor
{
    /// <summary>
    /// HTML编辑控件，在WebBrowser上编辑页面
    /// </summary>
    public class HtmlEditor : UserControl
    {
        /// <summary>
        /// 页面里供朗读使用的脚本函数：取选区起点、设置选区、查找文本、插入HTML。
        /// 用eval挂在window上，不写进文档，所以保存时不会带出。
        /// </summary>
        private const string PageScript =
            "window.getSelectionStart=function(){var r=document.selection.createRange();var b=document.body.createTextRange();b.setEndPoint('EndToStart',r);return b.text.length;};" +
            "window.setSelection=function(start,length){var r=document.body.createTextRange();r.collapse(true);r.moveStart('character',start);r.moveEnd('character',length);r.select();};" +
            "window.findString=function(text,flags){var r=document.selection.createRange();r.collapse(false);var found=r.findText(text,1000000,flags);if(found){r.select();}return found;};" +
            "window.insertHtml=function(html){document.selection.createRange().pasteHTML(html);};";

        /// <summary>
        /// 页面浏览器
        /// </summary>
        public WebBrowser _webBrowser;
        /// <summary>
        /// 是否已修改
        /// </summary>
        public bool Changed;
        /// <summary>
        /// 是否打开了文件
        /// </summary>
        public bool openingfile;
        /// <summary>
        /// 打开的文件路径
        /// </summary>
        public string openingfilepath;

        public delegate void dailiEnd();
        public delegate void dailiBlank();
        public delegate void dailiOnChange();
        /// <summary>
        /// loadpage打开的页面加载完成
        /// </summary>
        public event dailiEnd EndLoadpage;
        /// <summary>
        /// BlankPage的空白页加载完成
        /// </summary>
        public event dailiBlank EndBlankPage;
        /// <summary>
        /// 用户修改了内容
        /// </summary>
        public event dailiOnChange OnChange;
        /// <summary>
        /// 选区移动
        /// </summary>
        public event EventHandler UpdateUI;

        /// <summary>
        /// 正在加载的是否空白页
        /// </summary>
        private bool loadingblank;
        /// <summary>
        /// 上次检查时的内容，用来判断是否修改
        /// </summary>
        private string lasthtml;
        /// <summary>
        /// 缩放百分比
        /// </summary>
        private int zoom = 100;

        public HtmlEditor(string password)
        {
            // Only an argument equal to this string creates the browser; with any other value
            // _webBrowser is left null.
            if (password == "YOUR_COMPONENT_PASSWORD")
            {
                this._webBrowser = new WebBrowser();
                this._webBrowser.Dock = DockStyle.Fill;
                this._webBrowser.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(this._webBrowser_DocumentCompleted);
                this.Controls.Add(this._webBrowser);
            }
        }

        /// <summary>
        /// 浏览器自带的右键菜单是否可用；不可用时显示控件的ContextMenuStrip
        /// </summary>
        public bool IsContextMenuEnabled
        {
            get { return this._webBrowser.IsWebBrowserContextMenuEnabled; }
            set { this._webBrowser.IsWebBrowserContextMenuEnabled = value; }
        }

        /// <summary>
        /// 页面加载完成：可编辑，定义脚本函数，挂接文档事件
        /// </summary>
        private void _webBrowser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            HtmlDocument document = this._webBrowser.Document;
            // Set on every completed load, since new document text replaces the previous body and
            // its attribute.
            document.Body.SetAttribute("contentEditable", "true");
            // The functions must be defined before InsertHtml is used, because it calls insertHtml
            // by name.
            document.InvokeScript("eval", new object[] { PageScript });
            document.Body.KeyUp += new HtmlElementEventHandler(this.Document_SelectionMoved);
            document.MouseUp += new HtmlElementEventHandler(this.Document_SelectionMoved);
            document.ContextMenuShowing += new HtmlElementEventHandler(this.Document_ContextMenuShowing);
            // Recording the loaded HTML here means the load itself is not reported as a change by
            // the next CheckChange.
            this.lasthtml = document.Body.InnerHtml;
            // loadingblank is set just before the load starts; e.g. BlankPage sets it true, so
            // this completion raises EndBlankPage and not EndLoadpage.
            if (this.loadingblank)
            {
                if (this.EndBlankPage != null)
                {
                    this.EndBlankPage();
                }
            }
            else if (this.EndLoadpage != null)
            {
                this.EndLoadpage();
            }
        }

        private void Document_SelectionMoved(object sender, HtmlElementEventArgs e)
        {
            // Checked on every key and mouse release, so a typed change is reported through
            // OnChange at the next key release.
            this.CheckChange();
            if (this.UpdateUI != null)
            {
                this.UpdateUI(this, EventArgs.Empty);
            }
        }

        private void Document_ContextMenuShowing(object sender, HtmlElementEventArgs e)
        {
            // The browser menu is suppressed and the control's own ContextMenuStrip shown at the
            // cursor only when the browser menu is disabled and a strip has been assigned;
            // otherwise the browser's menu appears.
            if (!this.IsContextMenuEnabled && this.ContextMenuStrip != null)
            {
                e.ReturnValue = false;
                this.ContextMenuStrip.Show(Cursor.Position);
            }
        }

        /// <summary>
        /// 内容与上次不同时引发OnChange
        /// </summary>
        private void CheckChange()
        {
            string html = this._webBrowser.Document.Body.InnerHtml;
            // Compares the whole body HTML as a string, so formatting-only edits count, and going
            // from A to B and back to A raises OnChange twice.
            if (html != this.lasthtml)
            {
                this.lasthtml = html;
                if (this.OnChange != null)
                {
                    this.OnChange();
                }
            }
        }

        /// <summary>
        /// 对选区执行编辑命令
        /// </summary>
        private void Command(string command, object value)
        {
            this._webBrowser.Document.ExecCommand(command, false, value);
            // Every command, including Copy and SelectAll, is followed by a check, which raises
            // OnChange only when the HTML actually differs.
            this.CheckChange();
        }

        /// <summary>
        /// 选区的命令状态
        /// </summary>
        private bool State(string command)
        {
            // Builds a script such as document.queryCommandState('Bold') and casts its result to
            // bool.
            return (bool)this.Eval("document.queryCommandState('" + command + "')");
        }

        private object Eval(string script)
        {
            return this._webBrowser.Document.InvokeScript("eval", new object[] { script });
        }

        /// <summary>
        /// 状态与要求不同时切换
        /// </summary>
        private void SetState(string command, bool value)
        {
            // Commands like Bold toggle, so the command runs only when the current state differs
            // from the wanted one; setting SelectionBold to true on bold text does nothing.
            if (this.State(command) != value)
            {
                this.Command(command, null);
            }
        }

        /// <summary>
        /// 新建空白页
        /// </summary>
        public void BlankPage()
        {
            this.loadingblank = true;
            // The flag is set before DocumentText so the DocumentCompleted that follows sees it.
            this._webBrowser.DocumentText = "<html><body></body></html>";
        }

        /// <summary>
        /// 加载文件
        /// </summary>
        public void loadpage(string path)
        {
            this.loadingblank = false;
            // Reads the file as UTF-8, matching save.
            this._webBrowser.DocumentText = File.ReadAllText(path, Encoding.UTF8);
        }

        /// <summary>
        /// 以UTF-8保存文档的HTML
        /// </summary>
        public void save(string path)
        {
            // OuterHtml of the html element, which still contains the body's contentEditable
            // attribute added on load.
            string html = this._webBrowser.Document.GetElementsByTagName("html")[0].OuterHtml;
            // Removes that attribute with its leading whitespace, quoted or not and in any case,
            // e.g. ` contenteditable="true"` or ` contentEditable=true`.
            html = Regex.Replace(html, "\\s+contentEditable=\"?true\"?", "", RegexOptions.IgnoreCase);
            File.WriteAllText(path, html, Encoding.UTF8);
        }

        public void Cut()
        {
            this.Command("Cut", null);
        }

        public void Copy()
        {
            this.Command("Copy", null);
        }

        public void Paste()
        {
            this.Command("Paste", null);
        }

        public void SelectAll()
        {
            this.Command("SelectAll", null);
        }

        public void DeleteSelection()
        {
            this.Command("Delete", null);
        }

        public void ClearSelectionFormatting()
        {
            this.Command("RemoveFormat", null);
        }

        public void Undo()
        {
            this.Command("Undo", null);
        }

        public void Redo()
        {
            this.Command("Redo", null);
        }

        public bool SelectionBold
        {
            get { return this.State("Bold"); }
            set { this.SetState("Bold", value); }
        }

        public bool SelectionItalic
        {
            get { return this.State("Italic"); }
            set { this.SetState("Italic", value); }
        }

        public bool SelectionUnderline
        {
            get { return this.State("Underline"); }
            set { this.SetState("Underline", value); }
        }

        public bool StrikeThrough
        {
            get { return this.State("StrikeThrough"); }
            set { this.SetState("StrikeThrough", value); }
        }

        public bool SelectionSuperscript
        {
            get { return this.State("Superscript"); }
            set { this.SetState("Superscript", value); }
        }

        public bool SelectionSubscript
        {
            get { return this.State("Subscript"); }
            set { this.SetState("Subscript", value); }
        }

        /// <summary>
        /// 字号（磅），换成HTML的1到7号
        /// </summary>
        public int SelectionFontSize
        {
            set
            {
                int[] points = { 8, 10, 12, 14, 18, 24 };
                int size = 1;
                // Picks the first HTML size whose point threshold is at least the value: 8 or less
                // gives 1, 11 gives 3 (above 8 and 10, not above 12), 18 gives 5, anything above
                // 24 gives 7.
                while (size <= points.Length && value > points[size - 1])
                {
                    size++;
                }
                this.Command("FontSize", size);
            }
        }

        public string SelectionFontName
        {
            set { this.Command("FontName", value); }
        }

        public Color SelectionForeColor
        {
            // ColorTranslator.ToHtml gives a string such as #FF8000, or a name for named colors.
            set { this.Command("ForeColor", ColorTranslator.ToHtml(value)); }
        }

        public HorizontalAlignment SelectionAlignment
        {
            // The enum name completes the command: Left, Center and Right give JustifyLeft,
            // JustifyCenter and JustifyRight.
            set { this.Command("Justify" + value.ToString(), null); }
        }

        public string SelectedText
        {
            get { return this.Eval("document.selection.createRange().text").ToString(); }
        }

        public string SelectedHTML
        {
            get { return this.Eval("document.selection.createRange().htmlText").ToString(); }
        }

        /// <summary>
        /// 在选区插入HTML；asText为true时作为纯文本插入
        /// </summary>
        public void InsertHtml(string html, bool asText)
        {
            if (asText)
            {
                // Encoding turns markup into literal text, e.g. <b> becomes &lt;b&gt; and shows on
                // the page as the characters <b>.
                html = WebUtility.HtmlEncode(html);
            }
            // Calls the insertHtml function defined by PageScript, which pastes at the current
            // selection.
            this._webBrowser.Document.InvokeScript("insertHtml", new object[] { html });
            this.CheckChange();
        }

        /// <summary>
        /// 选择图片并插入
        /// </summary>
        public void InsertImage()
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = "图片文件|*.png;*.jpg;*.jpeg;*.gif;*.bmp|所有文件(*.*)|*.*";
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                // The image is inserted with the chosen file's path as its source.
                this.Command("InsertImage", dialog.FileName);
            }
        }

        /// <summary>
        /// 选区背景色
        /// </summary>
        public void BackgroundColor(Color color)
        {
            this.Command("BackColor", ColorTranslator.ToHtml(color));
        }

        public void print()
        {
            this._webBrowser.Print();
        }

        public void printpreview()
        {
            this._webBrowser.ShowPrintPreviewDialog();
        }

        public void zoombig()
        {
            // Each step is 10 percentage points; zoomsmall stops at 10 percent, while zoombig adds
            // 10 each time.
            this.Zoom(this.zoom + 10);
        }

        public void zoomsmall()
        {
            this.Zoom(Math.Max(10, this.zoom - 10));
        }

        public void zoomorigin()
        {
            this.Zoom(100);
        }

        /// <summary>
        /// 按百分比缩放页面（浏览器的光学缩放，不改动文档）
        /// </summary>
        private void Zoom(int percent)
        {
            // The percentage is stored before the browser call so the next zoombig or zoomsmall
            // steps from it.
            this.zoom = percent;
            object browser = this._webBrowser.ActiveXInstance;
            // 63: OLECMDID_OPTICAL_ZOOM, 2: OLECMDEXECOPT_DONTPROMPTUSER
            browser.GetType().InvokeMember("ExecWB", BindingFlags.InvokeMethod, null, browser, new object[] { 63, 2, percent, null });
        }
    }
}
