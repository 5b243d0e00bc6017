/*
 * Looks up words in a StarDict-style .idx file and reads their definitions from the matching .dict
 * file. When no side file ending in "ANidx" exists yet, the constructor scans the .idx once and
 * writes that file, which holds the word count and the end offset of every headword. GetIndexInfo
 * binary-searches the headwords through those stored offsets. It then reads the definition offset
 * and size that follow the matched word. GetExplain uses those two values to read the .dict text,
 * and GetNext walks forward from the index of the last match. Both streams stay open until Dispose
 * closes them.
 */
using System;
using System.Text;
using System.IO;
using System.Collections;

namespace AllNoteClass
{
    /// <summary>
    /// 词典类实现，该类方法充当查词和添加词典两类方法的接口。
    /// </summary>
    public class StarDictDll
    {

        /// <summary>
        /// 词库文件ANidx流。
        /// </summary>
        private FileStream ANidx;
        /// <summary>
        /// 词库文件idx流。
        /// </summary>
        private FileStream Idx;
        /// <summary>
        /// 词库单词列表。
        /// </summary>
        private ArrayList wordlist = new ArrayList();
        /// <summary>
        /// 词库单词结尾位置列表。
        /// </summary>
        private ArrayList poslist = new ArrayList();
        /// <summary>
        /// 词库单词数量。
        /// </summary>
        private int count;
        /// <summary>
        /// 折半查找时记录当前位置。
        /// </summary>
        private int CurrentIndex;
        /// <summary>
        /// 词典密匙。
        /// </summary>
        private string PassWord;

        /// <summary>
        /// 词典类的构造函数。
        /// </summary>
        public StarDictDll(string password, string path)
        {
            //验证密码当前类的密匙，由构造函数初始化后存入
            PassWord = password;
            //计算ANidx文件路径
            string ANidxpath = path.Substring(0, path.Length - 3) + "ANidx";
            //如果文件不不存在
            if (!File.Exists(ANidxpath))
            {
                //读取文件词库信息读取的是idx文件
                LoadIdx(path);
                //保存ANidx文件
                SaveNewIdx(ANidxpath);
            }
            //打开文件流
            Idx = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);
            // Both streams stay open for the object's lifetime; Dispose closes them.
            ANidx = new FileStream(ANidxpath, FileMode.Open, FileAccess.Read, FileShare.Read);
            //读取词库单词数量
            ANidx.Seek(0, SeekOrigin.Begin);
            // The side file's path replaces the last three characters of path, so "en.idx" becomes
            // "en.ANidx". Its first four bytes hold the word count written by SaveNewIdx, in the
            // byte order BitConverter uses. This count bounds the binary search and the wrap in
            // GetNext.
            byte[] intbyte = new byte[4];
            ANidx.Read(intbyte, 0, 4);
            count = BitConverter.ToInt32(intbyte, 0);
        }
        
        /// <summary>
        /// 加载词典文件。
        /// </summary>
        public void LoadIdx(string path) //读取idx文件
        {
            wordlist.Clear();
            poslist.Clear();
            StreamReader sr;
            //尝试直接读
            sr = new StreamReader(path, Encoding.ASCII);
            // Decoding as ASCII turns each byte into exactly one char, with non-ASCII bytes
            // becoming '?'. Char positions in strTemp therefore equal byte offsets in the file,
            // which lets IndexOf find each zero byte that ends a headword.
            String strTemp = sr.ReadToEnd();
            sr.Close();
            FileStream stream1 = new FileStream(path, FileMode.Open);
            int pos = 0;//字符串末尾定位
            int pos1 = 0;//结尾字符定位
            while (true)//找到索引列表的词库，并获取词库结尾在词游里的索引编号
            {
                // pos is the first byte of the current headword and pos1 is the zero byte that
                // ends it. When no zero byte is left, every entry has been collected.
                pos1 = strTemp.IndexOf("\0", pos);
                if (pos1 == -1)
                    break;
                stream1.Seek(pos, SeekOrigin.Begin);
                // Only the raw bytes between pos and pos1 are decoded as UTF-8, so multi-byte
                // headwords come back intact even though strTemp shows them as '?'.
                byte[] abyte = new byte[pos1 - pos];
                stream1.Read(abyte, 0, pos1 - pos);
                string word = Encoding.UTF8.GetString(abyte);
                wordlist.Add(word);//表格存放词库
                // The stored value is the offset of the terminating zero byte, and the next
                // headword begins 9 bytes after it.
                poslist.Add(pos1);//表格存放位置
                // Skips the zero byte plus the 4-byte offset and 4-byte size of this entry.
                // Example: a first word "ab" at 0 gives pos1 = 2, so the next word starts at 11.
                pos = pos1 + 9;
            }
            strTemp = "";
            stream1.Close();
        }

        /// <summary>
        /// 保存词典文件。
        /// </summary>
        public void SaveNewIdx(string path)
        {
            // Layout: a 4-byte count, zero padding up to byte 200, then one 4-byte end offset per
            // headword. Entry i therefore sits at 200 + 4*i, which is where LocationIdx looks for
            // it.
            FileStream stream = new FileStream(path, FileMode.Create);
            int intc = poslist.Count;
            byte[] intn = BitConverter.GetBytes(intc);//前4字节写入词库大小               
            stream.Write(intn, 0, 4);
            byte b = 0;//前200位置用于记录词库索引的分界
            for (int i = 0; i < 196; i++)
            {
                stream.WriteByte(b);
            }
            for (int i = 0; i < intc; i++)
            {
                byte[] bytepos = BitConverter.GetBytes((int)poslist[i]);
                stream.Write(bytepos, 0, 4);
            }
            // After this point lookups read offsets from the ANidx file, not from these lists.
            wordlist.Clear();
            poslist.Clear();
            stream.Close();
        }

        /// <summary>
        /// 获取已经保存的词库分界。
        /// </summary>
        public int LocationIdx(int i)
        {
            // Returns the zero-byte offset ending headword i. Example: i = 3 reads bytes 212–215.
            ANidx.Seek(i * 4 + 200, SeekOrigin.Begin);
            byte[] bytepos = new byte[4];
            ANidx.Read(bytepos, 0, 4);
            int pos = BitConverter.ToInt32(bytepos, 0);
            return pos;
        }

        /// <summary>
        /// 获取位置及大小。
        /// </summary>
        public void GetIndexInfo(string inputword, string idxpath, ref int intstart, ref int intlength)
        {
            // A binary search over indexes 0..count-1. Headword mid starts at 0 when mid is 0,
            // otherwise 9 bytes after the end of headword mid-1, and it ends at LocationIdx(mid).
            int low = 0;
            int high = count - 1;
            int mid = 0;  // 当前查找的位置
            int pos = 0;
            //折半查找，搞清此时文件指针需要跳往的绝对位置，Idx.Seek(LocationIdx(mid) + 1, SeekOrigin.Begin);
            while (low <= high)
            {
                mid = (high + low) / 2;
                if (mid == 0)
                {
                    pos = 0;
                }
                else
                {
                    pos = LocationIdx(mid - 1) + 9;
                }
                Idx.Seek(pos, SeekOrigin.Begin);
                // The headword length is its end offset minus its start, so the zero byte itself
                // is not read.
                byte[] sort = new byte[LocationIdx(mid) - pos];
                Idx.Read(sort, 0, LocationIdx(mid) - pos);
                string word = Encoding.UTF8.GetString(sort);
                // The .idx file is sorted as StarDict sorts it: case-insensitively first, then by
                // the exact characters, so the binary search compares in the same order.
                int num = string.CompareOrdinal(inputword.ToLowerInvariant(), word.ToLowerInvariant());
                // Words that differ only in case compare equal in the first pass; the exact
                // ordinal comparison then decides their order.
                if (0 == num)
                {
                    num = string.CompareOrdinal(inputword, word);
                }
                if (0 == num)
                {
                    //move右移1字节
                    CurrentIndex = mid;
                    // Skips the zero byte, then reads the 4-byte offset and the 4-byte size. The
                    // byte reversal turns these stored high-byte-first values into the order
                    // BitConverter.ToInt32 reads on a little-endian machine.
                    Idx.Seek(LocationIdx(mid) + 1, SeekOrigin.Begin);
                    byte[] byte1 = new byte[4];
                    Idx.Read(byte1, 0, 4);
                    byte[] byte2 = new byte[4];
                    byte2[0] = byte1[3];
                    byte2[1] = byte1[2];
                    byte2[2] = byte1[1];
                    byte2[3] = byte1[0];
                    byte[] byte3 = new byte[4];
                    Idx.Read(byte3, 0, 4);
                    byte[] byte4 = new byte[4];
                    byte4[0] = byte3[3];
                    byte4[1] = byte3[2];
                    byte4[2] = byte3[1];
                    byte4[3] = byte3[0];
                    intstart = BitConverter.ToInt32(byte2, 0);
                    intlength = BitConverter.ToInt32(byte4, 0);
                    return;
                }
                else if (0 > num)
                {
                    // A negative num means the input sorts before this headword, so the search
                    // continues in the lower half.
                    high = mid - 1;
                }
                else
                {
                    low = mid + 1;
                }
            }

            //防止折半查找错过某个，则增加了人为环节，最不济的情况也会找到
            try
            {
                // Once the loop ends without a match, the two entries after the last mid are
                // compared with the culture-aware string.Compare. Any exception here, such as
                // reading past the last entry, is swallowed, and intstart and intlength keep the
                // values the caller passed in.
                pos = LocationIdx(mid) + 9;
                Idx.Seek(pos, SeekOrigin.Begin);
                byte[] sort1 = new byte[LocationIdx(mid + 1) - pos];
                Idx.Read(sort1, 0, LocationIdx(mid + 1) - pos);
                string word1 = Encoding.UTF8.GetString(sort1);
                int num1 = string.Compare(word1, inputword);
                if (0 == num1)
                {
                    // Recording the matched index lets the following GetNext calls continue from
                    // this word.
                    CurrentIndex = mid + 1;
                    Idx.Seek(LocationIdx(mid + 1) + 1, SeekOrigin.Begin);
                    byte[] byte1 = new byte[4];
                    Idx.Read(byte1, 0, 4);
                    byte[] byte2 = new byte[4];
                    byte2[0] = byte1[3];
                    byte2[1] = byte1[2];
                    byte2[2] = byte1[1];
                    byte2[3] = byte1[0];
                    byte[] byte3 = new byte[4];
                    Idx.Read(byte3, 0, 4);
                    byte[] byte4 = new byte[4];
                    byte4[0] = byte3[3];
                    byte4[1] = byte3[2];
                    byte4[2] = byte3[1];
                    byte4[3] = byte3[0];
                    intstart = BitConverter.ToInt32(byte2, 0);
                    intlength = BitConverter.ToInt32(byte4, 0);
                    return;
                }
                else
                {
                    pos = LocationIdx(mid + 1) + 9;
                    Idx.Seek(pos, SeekOrigin.Begin);
                    byte[] sort2 = new byte[LocationIdx(mid + 2) - pos];
                    Idx.Read(sort2, 0, LocationIdx(mid + 2) - pos);
                    string word2 = Encoding.UTF8.GetString(sort2);
                    int num2 = string.Compare(word2, inputword);
                    if (0 == num2)
                    {
                        CurrentIndex = mid + 2;
                        Idx.Seek(LocationIdx(mid + 2) + 1, SeekOrigin.Begin);
                        byte[] byte1 = new byte[4];
                        Idx.Read(byte1, 0, 4);
                        byte[] byte2 = new byte[4];
                        byte2[0] = byte1[3];
                        byte2[1] = byte1[2];
                        byte2[2] = byte1[1];
                        byte2[3] = byte1[0];
                        byte[] byte3 = new byte[4];
                        Idx.Read(byte3, 0, 4);
                        byte[] byte4 = new byte[4];
                        byte4[0] = byte3[3];
                        byte4[1] = byte3[2];
                        byte4[2] = byte3[1];
                        byte4[3] = byte3[0];
                        intstart = BitConverter.ToInt32(byte2, 0);
                        intlength = BitConverter.ToInt32(byte4, 0);
                        return;
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// 查词方法。
        /// </summary>
        public string GetExplain(string inputword, string idxpath, string dictpath)
        {
            // Both values start at 0, so a length still 0 after the lookup marks the word as not
            // found.
            int intstart = 0;
            int intlength = 0;
            GetIndexInfo(inputword, idxpath, ref intstart, ref intlength);
            if (intlength != 0)
            {
                //阅读文件
                FileStream stream = new FileStream(dictpath, FileMode.Open);
                // The .dict file is read as plain bytes at the indexed offset, and the stream is
                // opened anew for each lookup.
                stream.Seek(intstart, SeekOrigin.Begin);
                byte[] stringByte = new byte[intlength];
                stream.Read(stringByte, 0, intlength);
                string strtemp = Encoding.GetEncoding("utf-8").GetString(stringByte);
                stream.Close();
                return strtemp;
            }
            // dictionary.findword compares against this exact text to decide whether to retry in
            // lower case.
            return "找不到这个词";
        }

        /// <summary>
        /// 获取下一个单词。
        /// </summary>
        public string GetNext(string path)
        {
            // Steps to the next headword and wraps to the first one after the last. Example: with
            // count 5 and CurrentIndex 4, the index becomes 0 and pos = -9, so reading starts at
            // byte 0.
            CurrentIndex = CurrentIndex + 1;
            int pos;
            if (CurrentIndex == count)
            {
                CurrentIndex = 0;
                pos = -9;
            }
            else
            {
                pos = LocationIdx(CurrentIndex - 1);
            }
            Idx.Seek(pos + 9, SeekOrigin.Begin);
            // The headword spans from 9 bytes past the previous end offset up to its own end
            // offset.
            byte[] sort1 = new byte[LocationIdx(CurrentIndex) - (pos + 9)];
            Idx.Read(sort1, 0, LocationIdx(CurrentIndex) - (pos + 9));
            string word1 = Encoding.UTF8.GetString(sort1);
            return word1;
        }

        /// <summary>
        /// 释放资源的接口，关闭两个文件流。
        /// </summary>
        public void Dispose() //终止
        {
            // After this call, the object cannot look anything up again; dictionary replaces it
            // with a new instance.
            Idx.Close();
            ANidx.Close();
        }
    }
}
