/*
 * Manages study plans and per-word schedule strings. A plan is a line "name+d0+d1+...+" giving the
 * day interval for each review stage. ModeList holds these lines: from modecfg.txt when
 * RegisterBase.LoadRegister() returns true, otherwise two built-in plans. The file's first line
 * names the default plan. A schedule string is "mode+stage+startdate+reviewdate"; separate and
 * combine convert between it and unitinfo. infocreate builds one for today, infoupdate moves it
 * one stage on, isreview tells whether its date has arrived, and modeupdate turns a plan name and
 * stage into a date.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Collections;
using System.Management;

namespace AllNoteClass
{  
    /// <summary>
    /// 学习计划功能实现的静态类。
    /// </summary>
    public static class unithandle
    {
        /// <summary>
        /// 记录学习计划配置信息的列表。
        /// </summary>
        public static ArrayList ModeList = new ArrayList();
        /// <summary>
        /// 记录模式名称的列表。
        /// </summary>
        public static ArrayList ModeNameList = new ArrayList();
        /// <summary>
        /// 记录当前默认学习计划名称的字符串。
        /// </summary>
        public static string DefaultModeName;
        /// <summary>
        /// 模式信息的结构体类型。
        /// </summary>
        public struct unitinfo
        {
            /// <summary>
            /// 记录学习计划名称的字符串。
            /// </summary>
            public string mode;
            /// <summary>
            /// 记录复习阶段的变量。
            /// </summary>
            public int time;
            /// <summary>
            /// 记录添加单元的日期的变量。
            /// </summary>
            public DateTime startdate;
            /// <summary>
            /// 记录下一次复习日期的变量。
            /// </summary>
            public DateTime reviewdate;
        }

        /// <summary>
        /// 将学习计划的名称加载至ModeNameList列表存储，适用于只加载1次，多次加载无效。
        /// </summary>
        public static void LoadModeName()
        {
            //判断是否加载过
            if (ModeNameList.Count == 0)
            {
                //遍历学习计划并获取其名称存储到ModeNameList
                LoadMode();
                // Fills the names only on the first call; the name is the text before the first
                // "+". A plan line with no "+" makes Substring throw.
                int i;
                string strTemp;
                int index;
                string modename;
                for (i = 0; i < ModeList.Count; i++)
                {
                    strTemp = (string)ModeList[i];
                    index = strTemp.IndexOf("+");
                    modename = strTemp.Substring(0, index);
                    ModeNameList.Add(modename);
                }
            }
        }

        /// <summary>
        /// 将学习计划的名称加载至ModeNameList列表存储，适用于每次执行。
        /// </summary>
        public static void ReloadModeName()
        {
            //清空ModeNameList
            ModeNameList.Clear();
            //重载学习计划
            ReloadMode();
            //遍历学习计划并获取其名称存储到ModeNameList
            int i;
            // Unlike LoadModeName, this always rebuilds both lists from a fresh read.
            string strTemp;
            int index;
            string modename;
            for (i = 0; i < ModeList.Count; i++)
            {
                strTemp = (string)ModeList[i];
                index = strTemp.IndexOf("+");
                modename = strTemp.Substring(0, index);
                ModeNameList.Add(modename);
            }
        }

        /// <summary>
        /// 将学习计划加载至ModeList列表存储，适用于每次执行。
        /// </summary>
        public static void ReloadMode()
        {
            // Every call clears and refills ModeList and overwrites DefaultModeName.
            ModeList.Clear();
            StreamReader sr;
            //判断是否免费版
            if (RegisterBase.LoadRegister())
            {
                //获取程序启动路径并读取模式配置文件
                sr = new StreamReader(System.AppDomain.CurrentDomain.BaseDirectory + "\\modecfg.txt", Encoding.Default);
                //读取默认模式名称
                DefaultModeName = sr.ReadLine();
                //读取各模式配置信息并存储到列表
                while (!sr.EndOfStream)
                {
                    ModeList.Add(sr.ReadLine());
                }
                sr.Close();
            }
            else
            {
                //免费版预设模式并使用
                DefaultModeName = "艾宾浩斯学习计划";
                ModeList.Add("艾宾浩斯学习计划+1+4+9+29+59+99+");
                ModeList.Add("宽松的学习计划+2+9+39+99+");
            }
        }

        /// <summary>
        /// 将学习计划加载至ModeList列表存储，仅在ModeList.Count==0（未执行前）生效。
        /// </summary>
        public static void LoadMode()
        {
            // ModeList is filled only while empty, so the repeated calls from infocreate and
            // modeupdate do not reread the file. Without registration, DefaultModeName is still
            // reset on every call.
            StreamReader sr;
            //判断是否免费版
            if (RegisterBase.LoadRegister())
            {
                //未执行前
                if (ModeList.Count == 0)
                {
                    //获取程序启动路径并读取模式配置文件
                    sr = new StreamReader(System.AppDomain.CurrentDomain.BaseDirectory + "\\modecfg.txt", Encoding.Default);
                    //读取默认模式名称
                    DefaultModeName = sr.ReadLine();
                    //读取各模式配置信息并存储到列表
                    while (!sr.EndOfStream)
                    {
                        ModeList.Add(sr.ReadLine());
                    }
                    sr.Close();
                }
            }
            else
            {
                //免费版预设配置并使用
                DefaultModeName = "艾宾浩斯学习计划";
                if (ModeList.Count == 0)
                {
                    ModeList.Add("艾宾浩斯学习计划+1+4+9+29+59+99+");
                    ModeList.Add("宽松的学习计划+2+9+39+99+");
                }
            }
        }

        /// <summary>
        /// 创建学习计划。
        /// </summary>
        /// <returns></returns>
        public static string infocreate()
        {
            //加载学习计划
            LoadMode();
            //返回格式化的信息，List+1+AddDate+AddDate
            string newinfo = DefaultModeName + "+1+" + Convert.ToString(DateTime.Today).Substring(0, Convert.ToString(DateTime.Today).Length - 8) + "+" + Convert.ToString(modeupdate(DefaultModeName, 0, DateTime.Today)).Substring(0, Convert.ToString(modeupdate(DefaultModeName, 0, DateTime.Today)).Length - 8);
            // The stage starts at 1, and the review date is today plus the default plan's first
            // interval: 1 day under the first built-in plan. Each date keeps its current-culture
            // text minus its last eight characters, so the stored form depends on that culture's
            // date-time format.
            return newinfo;
        }

        /// <summary>
        /// 学习计划复习阶段更新。
        /// </summary>
        /// <returns></returns>
        public static string infoupdate(string info)
        {
            if (info != null)
            {
                //字符串分割为结构体，时间变量+1
                unitinfo u = separate(info);
                // The next date is counted from the start date, not from the previous review,
                // using the interval at the current stage before the stage is raised. Example with
                // "+1+4+9+...": a new unit is at stage 1, due start+1. infoupdate then sets
                // start+4 and stage 2.
                u.reviewdate = modeupdate(u.mode, u.time, u.startdate);
                u.time++;
                //返回格式化的信息，List+Time+StartDate+ReviewDate
                return u.mode + "+" + Convert.ToString(u.time) + "+" + Convert.ToString(u.startdate).Substring(0, Convert.ToString(u.startdate).Length - 8) + "+" + Convert.ToString(u.reviewdate).Substring(0, Convert.ToString(u.reviewdate).Length - 8);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 学习计划下一复习阶段信息获取。
        /// </summary>
        /// <returns></returns>
        public static DateTime modeupdate(string name, int time, DateTime date)
        {
            LoadMode();
            int i;
            //遍历，查找name模式
            for (i = 0; i < ModeList.Count; i++)
            {
                string strTemp = (string)ModeList[i];
                int index = strTemp.IndexOf("+");
                string modename = strTemp.Substring(0, index);
                if (modename == name)
                {
                    // j counts the intervals read so far, and index moves to each "+" in turn. A
                    // stage past the last interval gives a date 999 days after date.
                    int j = -1;
                    //从time参数开始，遍历模式相关参数
                    int index2 = strTemp.IndexOf("+", index + 1);
                    while (index2 != -1)
                    {
                        j++;
                        //下一复习阶段间隔参数
                        string parameter = strTemp.Substring(index + 1, index2 - index - 1);
                        if (j == time)
                        {
                            // The interval is parsed as a 16-bit integer, so non-numeric text
                            // throws a FormatException.
                            return date.AddDays(Convert.ToInt16(parameter));
                        }
                        index = index2;
                        index2 = strTemp.IndexOf("+", index + 1);
                    }
                    return date.AddDays(999);
                }
            }
            //未找到name模式时，使用列表第一个模式
            string strTemp1 = (string)ModeList[0];
            int index1 = strTemp1.IndexOf("+");
            int i1 = -1;
            int index21 = strTemp1.IndexOf("+", index1 + 1);
            while (index21 != -1)
            {
                i1++;
                string parameter1 = strTemp1.Substring(index1 + 1, index21 - index1 - 1);
                if (i1 == time)
                {
                    return date.AddDays(Convert.ToInt16(parameter1));
                }
                index1 = index21;
                index21 = strTemp1.IndexOf("+", index1 + 1);
            }
            return date.AddDays(999);
        }

        /// <summary>
        /// 下一复习阶段日期是否等于或小于今天。
        /// </summary>
        /// <returns></returns>
        public static bool isreview(string info)
        {
            //若info是无复习阶段信息，返回false
            if (info != null)
            {

                unitinfo u = separate(info);
                //日期判断
                if (u.reviewdate <= DateTime.Today)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 字符串解析。
        /// </summary>
        /// <returns></returns>
        public static unitinfo separate(string info)
        {
            // The mode is the text before the first "+", so plan names must not contain "+". The
            // review date is everything after the third "+".
            unitinfo u_info;//新建对象
            int i = 0;//记录位置
            int index = 0;//起始查找位置
            i = info.IndexOf("+");//查找下一个出现位置

            u_info.mode = info.Substring(0, i);//分割模式

            index = info.IndexOf("+", i + 1);
            // A stage that is not a number, or a string with fewer than three "+", makes this
            // parsing throw.
            u_info.time = Convert.ToInt16(info.Substring(i + 1, index - i - 1));//分割复习阶段

            i = index;
            index = info.IndexOf("+", i + 1);
            u_info.startdate = Convert.ToDateTime(info.Substring(i + 1, index - i - 1));//分割初始日期
            u_info.reviewdate = Convert.ToDateTime(info.Substring(index + 1, info.Length - index - 1));//分割下一次复习日期
            return u_info;//返回结构体
        }

        /// <summary>
        /// 学习计划的结构体实例转换为字符串。
        /// </summary>
        /// <returns></returns>
        public static string combine(unitinfo rw)
        {
            // Uses the same date trimming as infocreate and infoupdate, so separate can parse the
            // result back.
            string newinfo = rw.mode + "+" + Convert.ToString(rw.time) + "+" + Convert.ToString(rw.startdate).Substring(0, Convert.ToString(rw.startdate).Length - 8) + "+" + Convert.ToString(rw.reviewdate).Substring(0, Convert.ToString(rw.reviewdate).Length - 8);
            return newinfo;
        }

        /// <summary>
        /// 修改单元的线性关系信息。
        /// </summary>
        /// <param name="InfofilePath"></param>
        /// <param name="Infofile"></param>
        public static void EditInfoFile(string InfofilePath, unitinfo Infofile)
        {
            //修改单元的线性关系信息，务必先用前者后的后者，否则会出错。因为使用StreamWriter时会暂时清空文件
            if (File.Exists(InfofilePath))
            {
                // Only the file's first line is kept. The file is rewritten as that line plus the
                // combined info, so any later lines are dropped, and nothing happens if the file
                // is missing.
                StreamReader sr1;
                sr1 = new StreamReader(InfofilePath, Encoding.UTF8);
                string sTemp1 = sr1.ReadLine();
                sr1.Close();
                StreamWriter sw;
                sw = new StreamWriter(InfofilePath, false, Encoding.UTF8);
                sw.WriteLine(sTemp1);
                sw.WriteLine(combine(Infofile));
                sw.Close();
            }
        }
    }
}
