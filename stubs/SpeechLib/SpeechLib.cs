// 替身（stand-in）：SAPI（Windows 语音引擎）的 COM 互操作 SpeechLib 的简单替代品。
// 这里没有 SAPI，也不发声：Speak 把文本排入队列，由调用方线程上的 WinForms 计时器
// 每跳一次为一个词引发 Word 事件（词在文本中的位置与长度），读完引发 EndStream。
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace SpeechLib
{
    /// <summary>
    /// 朗读标志。
    /// </summary>
    public enum SpeechVoiceSpeakFlags
    {
        SVSFlagsAsync = 1,
        SVSFPurgeBeforeSpeak = 2
    }

    public delegate void dailiEndStream(int StreamNumber, object StreamPosition);

    public delegate void dailiWord(int StreamNumber, object StreamPosition, int CharacterPosition, int Length);

    /// <summary>
    /// 语音对象的替身：按队列逐词报告朗读进度。
    /// </summary>
    public class SpVoiceClass
    {
        /// <summary>
        /// Only stored; unlike SAPI, where they set speed and loudness, they change nothing here,
        /// not even the tick pace.
        /// </summary>
        public int Rate;
        public int Volume = 100;
        public event dailiEndStream EndStream;
        public event dailiWord Word;

        /// <summary>
        /// 待读的流：流号及其各词。
        /// </summary>
        private Queue<KeyValuePair<int, Queue<Match>>> streams = new Queue<KeyValuePair<int, Queue<Match>>>();
        private int streamnumber;
        private Timer timer = new Timer();

        public SpVoiceClass()
        {
            this.timer.Interval = 10;
            this.timer.Tick += new System.EventHandler(this.timer_Tick);
        }

        /// <summary>
        /// 排入文本；带清除标志时先丢弃排队和正在读的内容。返回流号。
        /// </summary>
        public int Speak(string Text, SpeechVoiceSpeakFlags Flags)
        {
            // Returns at once whatever the flags, unlike SAPI, which blocks until done when
            // SVSFlagsAsync is absent.
            if ((Flags & SpeechVoiceSpeakFlags.SVSFPurgeBeforeSpeak) != 0)
            {
                this.streams.Clear();
            }
            if (Text != null)
            {
                this.streamnumber++;
                Queue<Match> words = new Queue<Match>();
                foreach (Match word in Regex.Matches(Text, @"\S+"))
                {
                    words.Enqueue(word);
                }
                this.streams.Enqueue(new KeyValuePair<int, Queue<Match>>(this.streamnumber, words));
                this.timer.Start();
            }
            return this.streamnumber;
        }

        /// <summary>
        /// 每跳读一个词；流读完时出队并引发 EndStream。
        /// </summary>
        private void timer_Tick(object sender, System.EventArgs e)
        {
            if (this.streams.Count == 0)
            {
                this.timer.Stop();
                return;
            }
            KeyValuePair<int, Queue<Match>> stream = this.streams.Peek();
            if (stream.Value.Count != 0)
            {
                Match word = stream.Value.Dequeue();
                if (this.Word != null)
                {
                    // StreamPosition carries the character index, unlike SAPI's audio stream
                    // offset.
                    this.Word(stream.Key, word.Index, word.Index, word.Length);
                }
            }
            else
            {
                this.streams.Dequeue();
                if (this.EndStream != null)
                {
                    this.EndStream(stream.Key, 0);
                }
            }
        }
    }
}
