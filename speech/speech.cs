/*
 * Reads text aloud through a SpeechLib voice and highlights each spoken word, with one class for a
 * RichTextBox and one for a WebBrowser page. Each entry method (read, readcycle or recite) first
 * purges any speech in progress. It then stores the control and the range to speak, and queues
 * that range asynchronously. The Word event maps each word's offset back into the control to move
 * the selection. The EndStream event either re-speaks the stored range when looping is on, or
 * raises reciteend in recite mode. stop clears both mode flags so neither follow-up runs.
 */
namespace speech
{
    #region speechdevelop
    /// <summary>
    /// Inherits the voice directly, so Speak, EndStream and Word come from the base class and a
    /// caller can still set voice properties on this object.
    /// </summary>
    public class speechdevelop : SpeechLib.SpVoiceClass
    {
        #region 变量
        /// <summary>
        /// Start offset and length of the range last queued. The Word handler adds its offsets to
        /// positionstart, and a loop re-selects this exact range.
        /// </summary>
        int positionstart, positionlength;
        public delegate void daili();
        /// <summary>
        /// Raised only from EndStream while recite mode is set, so listeners learn that a full
        /// recitation has finished.
        /// </summary>
        public event daili reciteend;
        public bool cycle = false;//是否连播
        bool isreading = false;//状态
        /// <summary>
        /// Set by each entry method; both event handlers read and move its selection, so one of
        /// those methods must run before speech events arrive.
        /// </summary>
        System.Windows.Forms.RichTextBox text;
        bool isrecite = false;
        #endregion
        /// <summary>
        /// 挂接朗读结束与逐词事件
        /// </summary>
        public speechdevelop()
        {
            // Both handlers depend on fields that the entry methods set. They are wired once here,
            // for the object's lifetime.
            this.EndStream += this.speech_EndStream;
            this.Word += this.speech_Word;
        }
        #region 事件
        void speech_EndStream(int StreamNumber, object StreamPosition)
        {
            // Looping needs the public cycle flag and an active read, and never happens while
            // reciting. stop clears isreading to end it.
            if (cycle && isreading && !isrecite)
            {
                base.Speak(null, SpeechLib.SpeechVoiceSpeakFlags.SVSFPurgeBeforeSpeak);
                text.SelectionStart = positionstart;
                text.SelectionLength = positionlength;
                base.Speak(text.SelectedText, SpeechLib.SpeechVoiceSpeakFlags.SVSFlagsAsync);
            }
            // Recite mode ends in this notification rather than a loop, because the looping branch
            // above excludes it.
            if (isrecite)
            {
                // Copying the event to a local before the null check keeps a concurrent
                // unsubscribe from nulling it between the check and the call.
                daili handler = reciteend;
                if (handler != null)
                {
                    handler();
                }
            }
        }
        void speech_Word(int StreamNumber, object StreamPosition, int CharacterPosition, int Length)
        {
            // CharacterPosition is relative to the string that was spoken, not to the whole box.
            // With positionstart 10 and a word at 5 of length 3, characters 15 to 17 are selected.
            text.SelectionStart = positionstart + CharacterPosition;
            text.SelectionLength = Length;
            text.Focus();
        }
        #endregion
        /// <summary>
        /// 从here读
        /// </summary>
        /// <param name="gztext">被读内容</param>
        public void read(System.Windows.Forms.RichTextBox gztext)
        {
            isrecite = false;
            isreading = true;
            text = gztext;
            // Speaking null with the purge flag discards queued and current speech, so the new
            // range does not play after the old one.
            base.Speak(null, SpeechLib.SpeechVoiceSpeakFlags.SVSFPurgeBeforeSpeak);
            // Selects from the caret to the end. With TextLength 100 and the caret at 40, the
            // selection becomes start 40, length 60.
            text.Select(text.SelectionStart, text.TextLength - text.SelectionStart);
            positionstart = text.SelectionStart;
            positionlength = text.TextLength - text.SelectionStart;
            // An empty selection, such as a caret at the very end, queues nothing. No EndStream
            // then follows from this call.
            if (text.SelectedText != "")
            {
                base.Speak(text.SelectedText, SpeechLib.SpeechVoiceSpeakFlags.SVSFlagsAsync);
            }
        }
        /// <summary>
        /// 单独的从这读
        /// </summary>
        public void readcycle(System.Windows.Forms.RichTextBox gztext)
        {
            isreading = true;
            isrecite = false;
            text = gztext;
            base.Speak(null, SpeechLib.SpeechVoiceSpeakFlags.SVSFPurgeBeforeSpeak);
            // Unlike read, the user's own selection is kept as is, so looping repeats only that
            // highlighted span.
            positionstart = text.SelectionStart;
            positionlength = text.SelectionLength;
            if (text.SelectedText != "")
            {
                base.Speak(text.SelectedText, SpeechLib.SpeechVoiceSpeakFlags.SVSFlagsAsync);
            }
        }
        /// <summary>
        /// 背诵
        /// </summary>
        /// <param name="gztext">被读内容</param>
        public void recite(System.Windows.Forms.RichTextBox gztext)
        {
            isreading = true;
            isrecite = true;
            text = gztext;
            base.Speak(null, SpeechLib.SpeechVoiceSpeakFlags.SVSFPurgeBeforeSpeak);
            // Always selects the whole text from 0, so positionstart is 0 and positionlength
            // equals TextLength.
            text.Select(0, text.TextLength);
            positionstart = text.SelectionStart;
            positionlength = text.TextLength - text.SelectionStart;
            if (text.SelectedText != "")
            {
                base.Speak(text.SelectedText, SpeechLib.SpeechVoiceSpeakFlags.SVSFlagsAsync);
            }
        }
        /// <summary>
        /// Clearing isreading stops the EndStream loop, and clearing isrecite suppresses reciteend,
        /// for any stream end that still fires.
        /// </summary>
        public void stop()
        {
            isreading = false;
            isrecite = false;
            base.Speak(null, SpeechLib.SpeechVoiceSpeakFlags.SVSFPurgeBeforeSpeak);
        }
    }
    #endregion
    #region htmlspeech
    /// <summary>
    /// Mirrors the RichTextBox class, but reads and sets the selection through script functions and
    /// properties of the loaded page.
    /// </summary>
    public class htmlspeech : SpeechLib.SpVoiceClass
    {
        #region 变量
        int positionstart, positionlength;
        public delegate void daili();
        public event daili reciteend;
        public bool cycle = false;//是否连播
        bool isreading = false;//状态
        /// <summary>
        /// Public, unlike the RichTextBox variant, so the html helper members below can be called
        /// against whatever page it holds.
        /// </summary>
        public System.Windows.Forms.WebBrowser text;
        bool isrecite = false;//获取背诵状态
        #endregion
        /// <summary>
        /// 挂接朗读结束与逐词事件
        /// </summary>
        public htmlspeech()
        {
            this.EndStream += this.speech_EndStream;
            this.Word += this.speech_Word;
        }
        #region 事件
        void speech_EndStream(int StreamNumber, object StreamPosition)
        {
            if (cycle && isreading && !isrecite)
            {
                base.Speak(null, SpeechLib.SpeechVoiceSpeakFlags.SVSFPurgeBeforeSpeak);
                htmlSelect(positionstart, positionlength);
                base.Speak(htmlSelectedText, SpeechLib.SpeechVoiceSpeakFlags.SVSFlagsAsync);
            }
            if (isrecite)
            {
                daili handler = reciteend;
                if (handler != null)
                {
                    handler();
                }
            }
        }
        void speech_Word(int StreamNumber, object StreamPosition, int CharacterPosition, int Length)
        {
            // The word is cut from the body's InnerText at the same offset arithmetic as the
            // RichTextBox version. It is then located by text search instead of by setting an
            // offset.
            string word = text.Document.Body.InnerText.Substring(positionstart + CharacterPosition, Length);
            // The search begins at the current selection, so each find advances to the next
            // occurrence of the word. It is case-insensitive and not limited to whole words.
            htmlFindString(word);
            htmlFocus();
        }
        #endregion
        /// <summary>
        /// 从here读
        /// </summary>
        /// <param name="gztext">被读内容</param>
        public void read(System.Windows.Forms.WebBrowser gztext)
        {
            isrecite = false;
            isreading = true;
            text = gztext;
            base.Speak(null, SpeechLib.SpeechVoiceSpeakFlags.SVSFPurgeBeforeSpeak);//停止
            // Same caret-to-end range as the RichTextBox read, here set through the page's
            // setSelection script.
            htmlSelect(htmlSelectionStart, htmlTextLength - htmlSelectionStart);
            positionstart = htmlSelectionStart;
            positionlength = htmlTextLength - htmlSelectionStart;
            if (htmlSelectedText != "")
            {
                base.Speak(htmlSelectedText, SpeechLib.SpeechVoiceSpeakFlags.SVSFlagsAsync);
            }
        }
        /// <summary>
        /// 单独的从这读
        /// </summary>
        public void readcycle(System.Windows.Forms.WebBrowser gztext)
        {
            isreading = true;
            isrecite = false;
            text = gztext;
            base.Speak(null, SpeechLib.SpeechVoiceSpeakFlags.SVSFPurgeBeforeSpeak);
            positionstart = htmlSelectionStart;
            // Derived from the selected text's length, so each access runs another script call on
            // the page.
            positionlength = htmlSelectionLength;
            if (htmlSelectedText != "")
            {
                base.Speak(htmlSelectedText, SpeechLib.SpeechVoiceSpeakFlags.SVSFlagsAsync);
            }
        }
        /// <summary>
        /// 背诵
        /// </summary>
        /// <param name="gztext">被读内容</param>
        public void recite(System.Windows.Forms.WebBrowser gztext)
        {
            isreading = true;
            isrecite = true;
            text = gztext;
            base.Speak(null, SpeechLib.SpeechVoiceSpeakFlags.SVSFPurgeBeforeSpeak);
            // Selects the entire body text; positionstart is then whatever getSelectionStart
            // reports for that selection.
            htmlSelect(0, htmlTextLength);
            positionstart = htmlSelectionStart;
            positionlength = htmlTextLength - htmlSelectionStart;
            if (htmlSelectedText != "")
            {
                base.Speak(htmlSelectedText, SpeechLib.SpeechVoiceSpeakFlags.SVSFlagsAsync);
            }
        }
        public void stop()
        {
            isreading = false;
            isrecite = false;
            base.Speak(null, SpeechLib.SpeechVoiceSpeakFlags.SVSFPurgeBeforeSpeak);
        }
        #region***********************HTML方法大全***********************************
        /// <summary>
        /// 获取鼠标在文档中所选择的文本的开始字符索引
        /// </summary>
        public int htmlSelectionStart
        {
            // Calls the page's getSelectionStart function and casts its result to int.
            get { return (int)text.Document.InvokeScript("getSelectionStart", null); }
        }
        /// <summary>
        /// 获取鼠标在文档中所选择的文本所占的字符数。
        /// </summary>
        public int htmlSelectionLength
        {
            get { return htmlSelectedText.Length; }
        }
        /// <summary>
        /// 获取鼠标在文档中所选择的文本
        /// </summary>
        public string htmlSelectedText
        {
            // Evaluates document.selection.createRange().text inside the page and converts the
            // result to a string.
            get { return text.Document.InvokeScript("eval", new object[] { "document.selection.createRange().text" }).ToString(); }
        }
        /// <summary>
        /// 获取整个文档中文本的字符数
        /// </summary>
        public int htmlTextLength
        {
            // Counts characters of the body's InnerText, the same string speech_Word slices words
            // from.
            get { return text.Document.Body.InnerText.Length; }
        }
        /// <summary>
        /// 文档获得焦点
        /// </summary>
        public void htmlFocus()
        {
            text.Document.Focus();
        }
        /// <summary>
        /// 设置文档选择区
        /// </summary>
        /// <param name="start">开始位置</param>
        /// <param name="lenght">要设置的"被选择文本"的长度</param>
        public void htmlSelect(int start, int lenght)
        {
            // Passes both values straight to the page's setSelection script function.
            text.Document.InvokeScript("setSelection", new object[] { start, lenght });
        }
        /// <summary>
        /// 在文档中查找给定字符串的出现位置，搜索将从当前选择点立即开始
        /// </summary>
        /// <param name="searchtext">要搜索的字符串值</param>
        /// <returns>如果指定字符串出现在文档中，则为 true；否则为 false</returns>
        public bool htmlFindString(string searchtext)
        {
            return htmlFindString(searchtext, true, false);
        }
        /// <summary>
        /// 在文档中查找给定字符串的出现位置，搜索将从当前选择点立即开始
        /// </summary>
        /// <param name="searchtext">要搜索的字符串值</param>
        /// <param name="caseInsensitive">指定区分大小写的搜索，可选。如果为真，则为不区分大小写的搜索。如果为 false，则为区分大小写的搜索。</param>
        /// <param name="wholeWords">指定匹配整个单词的搜索，可选。如果为 true，则只有整个单词可以匹配搜索字符串；否则为 false。</param>
        /// <returns>如果指定字符串出现在文档中，则为 true；否则为 false</returns>
        public bool htmlFindString(string searchtext, bool caseInsensitive, bool wholeWords)
        {
            int c = 0;
            // Builds a flag value for the page's findString. caseInsensitive adds 4 and wholeWords
            // adds 2, so both true gives 6 and both false gives 0.
            if (caseInsensitive != false) c |= 4;
            if (wholeWords != false) c |= 2;
            // The script's result is cast to bool, which is the value returned.
            return (bool)text.Document.InvokeScript("findString", new object[] { searchtext, c });
        }
        #endregion
    }
    #endregion
}
