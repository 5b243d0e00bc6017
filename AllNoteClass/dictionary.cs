/*
 * Gives the UI layer one dictionary object. It reads the current .idx, .dict and notebook paths
 * from dictconf.txt and opens a StarDictDll on first lookup. It trims and looks up words, fills 60
 * following headwords as suggestions and keeps a ten-slot history that can be browsed backward and
 * forward. ReloadDict and LoadDictInfo act only when the stored password equals a fixed value.
 * idxpath and dictpath are set only by LoadDictInfo, so findword reports a missing dictionary
 * until it has run.
 */
using System;
using System.Text;
using System.IO;
using System.Collections;

namespace AllNoteClass
{
    /// <summary>
    /// 字典类，实现了词典查询，维护词典及单词本列表，记录单词查询历史记录等。（免费版）
    /// </summary>
    public class dictionary
    {
        /// <summary>
        /// 词典编程接口的实现对象。
        /// </summary>
        public StarDictDll dict;
        /// <summary>
        /// 存储查询历史的数组。
        /// </summary>
        public string[] wordhistory = new string[10];
        /// <summary>
        /// 当前已加载的词典索引文件路径。
        /// </summary>
        public string idxpath;
        /// <summary>
        /// 当前已加载的词典文件路径。
        /// </summary>
        public string dictpath;
        /// <summary>
        /// 当前指示的查询历史记录序号。
        /// </summary>
        public int wordhistoryindex;
        /// <summary>
        /// 当前类的密匙。
        /// </summary>
        private string PassWord;
        /// <summary>
        /// 词典词汇联想缓存的列表。
        /// </summary>
        public string[] searchlist = new string[60];
        /// <summary>
        /// 当前索引的的联想词汇序号
        /// </summary>
        public int searchidx;
        /// <summary>
        /// 词典文件路径列表。
        /// </summary>
        public ArrayList dicts = new ArrayList();
        /// <summary>
        /// 单词本文件路径列表。
        /// </summary>
        public ArrayList notebooks = new ArrayList();
        /// <summary>
        /// 默认单词本文件路径。
        /// </summary>
        public string defaultnotepath;

        /// <summary>
        /// 构造函数，需要传入验证密码。
        /// </summary>
        public dictionary(string password)
        {
            // The password is checked by ReloadDict and LoadDictInfo and handed on to each
            // StarDictDll.
            PassWord = password;
        }

        /// <summary>
        /// 重新加载词典。
        /// </summary>
        public void ReloadDict()
        {
            //判断密匙
            if (PassWord == "3352399abc")
            {
                //判断词典是否打开
                if (dict != null)
                {
                    //终止
                    dict.Dispose();
                    // The old streams are closed before a new dictionary is opened. dict stays
                    // null if the .idx file no longer exists.
                    dict = null;
                }
                //判断词典文件是否存在
                if (File.Exists(idxpath))
                {
                    //重载读取
                    dict = new StarDictDll(PassWord, idxpath);
                }
            }
        }

        /// <summary>
        /// 加载词典及单词本的路径至dicts,notebooks列表。
        /// </summary>
        public void LoadDictInfo(string dictspath, string redictspath)
        {
            //判断密匙
            if (PassWord == "3352399abc")
            {
                //清空列表
                dicts.Clear();
                notebooks.Clear();
                // Both lists receive bare file names, not full paths.
                DirectoryInfo directory = new DirectoryInfo(dictspath);
                FileInfo file;
                FileInfo[] getfiles;
                getfiles = directory.GetFiles();
                for (int i = 0; i < getfiles.Length; i++)
                {
                    file = getfiles[i];
                    //存储到词典列表
                    if (file.Extension == ".dict")
                    {
                        dicts.Add(file.Name);
                    }
                }
                DirectoryInfo redict = new DirectoryInfo(redictspath);
                getfiles = redict.GetFiles();
                for (int i = 0; i < getfiles.Length; i++)
                {
                    file = getfiles[i];
                    //存储到单词本列表
                    if (file.Extension == ".redict")
                    {
                        //可显示单词本自已的名称，但是为了与生词本名称相区别，还是加上.redict后缀
                        notebooks.Add(file.Name);
                    }
                }

                StreamReader sr;
                // dictconf.txt is read with the system default encoding. Its first line is the
                // .dict file name and its second is the notebook file name.
                sr = new StreamReader(System.AppDomain.CurrentDomain.BaseDirectory + "\\dictconf.txt", Encoding.Default);
                string strTemp;
                strTemp = sr.ReadLine();
                //词典文件读取
                //默认查询的词典的idx
                idxpath = System.AppDomain.CurrentDomain.BaseDirectory + "\\dicts\\" + strTemp.Substring(0, strTemp.Length - 5) + ".idx";
                //默认查询的词典的
                dictpath = System.AppDomain.CurrentDomain.BaseDirectory + "\\dicts\\" + strTemp;
                //单词本文件读取
                defaultnotepath = System.AppDomain.CurrentDomain.BaseDirectory + "\\redicts\\" + sr.ReadLine();
                sr.Close();
            }
        }

        /// <summary>
        /// 获取上一个查询历史。
        /// </summary>
        public string historyprevious()
        {
            // Moves back through the ring, with slot 0 wrapping to slot 9. On an empty slot, the
            // index is restored and null is returned, so the position never rests on an unfilled
            // entry.
            wordhistoryindex--;
            if (wordhistoryindex == -1)
            {
                wordhistoryindex = wordhistory.Length - 1;
            }
            if (wordhistory[wordhistoryindex] != null)
            {
                return wordhistory[wordhistoryindex];
            }
            else
            {
                //没有上一个了就恢复
                wordhistoryindex++;
                if (wordhistoryindex == wordhistory.Length)
                {
                    wordhistoryindex = 0;
                }
                return null;
            }
        }

        /// <summary>
        /// 获取下一个查询历史。
        /// </summary>
        public string historynext()
        {
            // This is the mirror of historyprevious: slot 9 wraps to slot 0, and an empty slot
            // undoes the step and returns null.
            wordhistoryindex++;
            if (wordhistoryindex == wordhistory.Length)
            {
                wordhistoryindex = 0;
            }
            if (wordhistory[wordhistoryindex] != null)
            {
                return wordhistory[wordhistoryindex];
            }
            else
            {
                //没有下一个了就恢复
                wordhistoryindex--;
                if (wordhistoryindex == -1)
                {
                    wordhistoryindex = wordhistory.Length - 1;
                }
                return null;
            }
        }

        /// <summary>
        /// 查询单词。
        /// </summary>
        public string findword(string word)
        {
            string definition;//返回的释义
            int i;
            //判断词典是否已经加载
            if (dict == null)
            {
                //判断词典是否存在
                if (File.Exists(idxpath))
                {
                    //重新加载词典
                    dict = new StarDictDll(PassWord, idxpath);
                }
                else
                {
                    return "词典未选择，或默认词典文件丢失。请在ANdict词典的“开始”菜单中选择";
                }
            }
            //去除打头的空格，修正为规范查询首位不含空格
            while (word.Length > 0 && word.Substring(0, 1) == " ")
            {
                // Only space characters are removed; tabs and other whitespace stay in the word.
                word = word.Substring(1, word.Length - 1);
            }
            //去除末尾的空格，修正为规范查询首位不含空格
            while (word.Length > 0 && word.Substring(word.Length - 1, 1) == " ")
            {
                word = word.Substring(0, word.Length - 1);
            }
            //查询词汇
            definition = dict.GetExplain(word, idxpath, dictpath);
            //若查询不到，则将单词转化为小写
            if (definition == "找不到这个词")
                word = word.ToLower();
            //再次查询
            definition = dict.GetExplain(word, idxpath, dictpath);
            //获取联想词汇到词汇联想列表
            //取出当前词之后的60个单词，以充当词汇联想
            for (i = 0; i < searchlist.Length; i++)
            {
                // The second GetExplain call runs in every case, with the lower-cased word only
                // when the first call failed. The suggestions then continue from CurrentIndex,
                // which GetIndexInfo changes only on a match, and wrap past the last headword.
                searchlist[i] = dict.GetNext(idxpath);
            }
            return definition;
        }

        /// <summary>
        /// 添加历史记录。
        /// </summary>
        public void HistoryWord(string word)
        {
            //队列记录思想，浏览十个单词为一周期
            for (int i = 0; i < wordhistory.Length - 1; i++)
            {
                // Shifts every entry one slot left so the oldest in slot 0 drops out, and the
                // newest goes into slot 9. The browse position is reset to that newest entry.
                wordhistory[i] = wordhistory[i + 1];
            }
            wordhistory[wordhistory.Length - 1] = word;
            wordhistoryindex = wordhistory.Length - 1;
        }
    }
}
