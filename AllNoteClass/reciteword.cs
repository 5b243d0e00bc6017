/*
 * Drives word recitation from a notebook XML file whose "redict" root holds "unit" elements with
 * word, info and explain children. reciteload reads the file at redictpath into parallel lists
 * indexed by unit position, and alreview marks units whose review date has arrived. Callers then
 * fill alstudyidx. reciteenter copies those units into the recite lists, moves on or creates their
 * schedule info through unithandle, and writes each changed unit back with save. nextlistword and
 * prelistword step listidx cyclically, and addredict appends a unit to any notebook file.
 */
using System;
using System.Collections;
using System.IO;
using System.Xml;
using System.Collections.Generic;

namespace AllNoteClass
{
    /// <summary>
    /// 单词背诵功能实现的静态类。
    /// </summary>
    public static class reciteword
    {
        /// <summary>
        /// 缓存的单词本列表。
        /// </summary>
        public static ArrayList alredicts = new ArrayList();
        /// <summary>
        /// 缓存的单词列表。
        /// </summary>
        public static ArrayList alword = new ArrayList();
        /// <summary>
        /// 缓存的单词学习信息列表。
        /// </summary>
        public static ArrayList alinfo = new ArrayList();
        /// <summary>
        /// 缓存的单词释义列表。
        /// </summary>
        public static ArrayList alexplain = new ArrayList();
        /// <summary>
        /// 缓存的单词是否需要复习列表。
        /// </summary>
        public static ArrayList alreview = new ArrayList();
        /// <summary>
        /// 用于缓存可学习的单词序号列表。
        /// </summary>
        public static ArrayList alstudyidx = new ArrayList();
        /// <summary>
        /// 缓存的待背诵单词列表。
        /// </summary>
        public static ArrayList WordReciteList = new ArrayList();
        /// <summary>
        /// 缓存的待背诵单词释义列表。
        /// </summary>
        public static ArrayList ExplainReciteList = new ArrayList();
        /// <summary>
        /// 当前学习单词序号于列表的索引。
        /// </summary>
        public static int listidx;
        /// <summary>
        /// 当前单词本的路径。
        /// </summary>
        public static string redictpath;

        /// <summary>
        /// 将redicts文件夹存储的单词本名称加载至alredicts列表。
        /// </summary>
        public static void searchfiles()
        {
            // Names are appended without clearing; reciteload clears alredicts before calling
            // this.
            DirectoryInfo directory = new DirectoryInfo(System.AppDomain.CurrentDomain.BaseDirectory+"\\redicts");
            FileInfo file;
            FileInfo[] getfiles;
            getfiles = directory.GetFiles();
            for (int i = 0; i < getfiles.Length; i++)
            {
                file = getfiles[i];
                if (file.Extension == ".redict")
                {
                    // The name is cut at the last dot, e.g. "a.b.redict" becomes "a.b".
                    string fname = file.Name.Remove(file.Name.LastIndexOf("."), file.Name.Length - file.Name.LastIndexOf("."));
                    alredicts.Add(fname);
                }
            }
        }

        /// <summary>
        /// 加载指定的单词本的学习信息。
        /// </summary>
        public static void reciteload()
        {
            //清空列表
            alword.Clear();
            alinfo.Clear();
            alexplain.Clear();
            alreview.Clear();
            alstudyidx.Clear();
            alredicts.Clear();
            WordReciteList.Clear();
            ExplainReciteList.Clear();
            listidx = 0;
            //加载文件
            searchfiles();
            //打开单词本
            XmlDocument xmld = new XmlDocument();
            // With the resolver set to null, Load does not fetch external resources the document
            // refers to.
            xmld.XmlResolver = null;
            xmld.Load(redictpath);
            //遍历单词本
            foreach (XmlElement xn in xmld.DocumentElement.ChildNodes)
            {
                string word = xn.SelectSingleNode("word").InnerText;
                string info = xn.SelectSingleNode("info").InnerText;
                string explain = xn.SelectSingleNode("explain").InnerText;
                // Empty info becomes null, meaning never studied. isreview returns false for it,
                // and reciteenter gives it fresh info.
                if (info == "")
                    info = null;
                //添加数据
                alword.Add(word);
                alinfo.Add(info);
                alexplain.Add(explain);
                // Each list gets one entry per unit, so index k refers to the k-th unit in every
                // list.
                alreview.Add(unithandle.isreview(info));
            }
        }

        /// <summary>
        /// 将指定的已添加的单词的学习信息写入指定的单词本文件。
        /// </summary>
        /// <param name="idx">指定的单词在单词本中所在的列表序号。</param>
        public static void save(int idx)
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(redictpath);
            // The unit is found by its position among all "unit" elements, and its children by
            // position. Word, info and explain must therefore stay in that order, and idx must
            // match reciteload's order.
            xmlDoc.GetElementsByTagName("unit").Item(idx).ChildNodes[0].InnerText = (string)alword[idx];
            xmlDoc.GetElementsByTagName("unit").Item(idx).ChildNodes[1].InnerText = (string)alinfo[idx];
            xmlDoc.GetElementsByTagName("unit").Item(idx).ChildNodes[2].InnerText = (string)alexplain[idx];
            xmlDoc.Save(redictpath);
        }

        /// <summary>
        /// 将指定的已添加的单词的学习信息修改并写入指定的单词本文件。
        /// </summary>
        /// <param name="idx">指定的单词在单词本中所在的列表序号。</param>
        /// <param name="info">修改的学习信息</param>
        public static void edit(int idx, string info)
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(redictpath);
            xmlDoc.GetElementsByTagName("unit").Item(idx).ChildNodes[0].InnerText = (string)alword[idx];
            // Unlike save, the given info is written to the file only; alinfo keeps its old value.
            xmlDoc.GetElementsByTagName("unit").Item(idx).ChildNodes[1].InnerText = info;
            xmlDoc.GetElementsByTagName("unit").Item(idx).ChildNodes[2].InnerText = (string)alexplain[idx];
            xmlDoc.Save(redictpath);
        }

        /// <summary>
        /// 将可学习的单词的序号缓存至列表。
        /// </summary>
        public static void reciteenter()
        {
            //遍历可学习的单词序号列表
            for (int i = 0; i < alstudyidx.Count; i++)
            {
                //缓存单词
                string strTemp = (string)alword[(int)alstudyidx[i]];
                // The recite lists are indexed by position in alstudyidx, not by unit index.
                WordReciteList.Add(strTemp);
                //缓存释义
                strTemp = (string)alexplain[(int)alstudyidx[i]];
                ExplainReciteList.Add(strTemp);
                //若需要复习
                if ((bool)alreview[(int)alstudyidx[i]])
                {
                    //复习处理
                    strTemp = (string)alinfo[(int)alstudyidx[i]];
                    // A due unit moves one stage on, loses its review flag and is saved.
                    // infoupdate returns a non-null string for non-null info, and null info never
                    // has a review flag. So at most one of these two branches runs for a unit.
                    strTemp = unithandle.infoupdate(strTemp);
                    alinfo[(int)alstudyidx[i]] = strTemp;
                    alreview[(int)alstudyidx[i]] = false;
                    save((int)alstudyidx[i]);
                }
                //若是未学习过的，新建学习信息
                if ((string)alinfo[(int)alstudyidx[i]] == null)
                {
                    strTemp = unithandle.infocreate();
                    alinfo[(int)alstudyidx[i]] = strTemp;
                    save((int)alstudyidx[i]);
                }
            }
        }

        /// <summary>
        /// 切换到下一个的可学习的单词的序号。
        /// </summary>
        public static int nextlistword()
        {
            //若为最后一个则跳至第一个
            if (listidx == WordReciteList.Count - 1)
            {
                // After the last word, the index returns to 0.
                listidx = 0;
                return listidx;
            }
            else
            {
                listidx++;
                return listidx;
            }
        }

        /// <summary>
        /// 切换到上一个的可学习的单词的序号。
        /// </summary>
        public static int prelistword()
        {
            //若为第一个则跳至最后一个
            if (listidx == 0)
            {
                // Before the first word, the index wraps to the last one.
                listidx = WordReciteList.Count - 1;
                return listidx;
            }
            else
            {
                listidx--;
                return listidx;
            }
        }

        /// <summary>
        /// 添加单词至指定的单词本。
        /// </summary>
        /// <param name="redict">单词本路径。</param>
        /// <param name="addword">添加的单词。</param>
        /// <param name="addexplain">添加的释义。</param>
        public static string addredict(string redict, string addword, string addexplain)
        {
            //打开单词本
            XmlDocument xmld = new XmlDocument();
            xmld.XmlResolver = null;
            xmld.Load(redict);
            //创建节点
            XmlElement newNode = xmld.CreateElement("unit");
            //创建单词子节点
            XmlElement wordNode = xmld.CreateElement("word");
            wordNode.InnerText = addword;
            newNode.AppendChild(wordNode);
            //创建学习信息子节点
            XmlElement infoNode = xmld.CreateElement("info");
            // A newly added unit gets a fresh schedule starting today under the default plan.
            infoNode.InnerText = unithandle.infocreate();
            newNode.AppendChild(infoNode);
            //创建释义子节点
            XmlElement explainNode = xmld.CreateElement("explain");
            explainNode.InnerText = addexplain;
            newNode.AppendChild(explainNode);
            //添加节点
            XmlNode root = xmld.SelectSingleNode("redict");
            // Only the file changes. The cached lists stay as they were until reciteload runs
            // again.
            root.AppendChild(newNode);
            xmld.Save(redict);
            return "添加完成";
        }
    }
}
