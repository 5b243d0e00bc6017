/*
 * Keeps settings in a text file of name=value lines, read and written with the system default
 * encoding. Each method opens the file at the path given to the constructor, so the file must
 * already exist before any call. SetConfig rewrites the whole file, while GetConfig and
 * GetIsConfig scan it and stop at the first line whose prefix is the name followed by "=".
 */
using System;
using System.Collections;
using System.IO;
using System.Text;

namespace AllNoteClass
{
    public class ANconfig
    {
        private string Path;
        public ANconfig(string path)
        {
            Path = path;
        }
        //设置参数,写入格式为参数名=参数值
        public string SetConfig(string target, string info)
        {
            StreamReader l_str = new StreamReader(Path, Encoding.Default);
            ArrayList l_AL = new ArrayList();
            while (!l_str.EndOfStream)//读取文件所有数据
            {
                string l_word = l_str.ReadLine();
                // Matching on target plus "=" keeps a name such as "a" from catching "ab=1", and
                // drops every earlier copy of the key, so after the rewrite the key appears once,
                // moved to the last line.
                if (!l_word.StartsWith(target + "=", StringComparison.Ordinal))
                {
                    l_AL.Add(l_word);//写入读取到的数据
                }
            }
            l_str.Close();
            StreamWriter l_stw = new StreamWriter(Path, false, Encoding.Default);
            for (int i=0;i<l_AL.Count;i++)
            {
                l_stw.WriteLine(l_AL[i]);//写入文件
            }
            l_stw.WriteLine(target + "=" + info);//写入文件
            l_stw.Close();
            return "ok";
        }
        //获取参数
        public string GetConfig(string target)
        {
            StreamReader l_str = new StreamReader(Path, Encoding.Default);
            while (!l_str.EndOfStream)//读取文件所有数据
            {
                string l_word = l_str.ReadLine();
                if (l_word.StartsWith(target + "=", StringComparison.Ordinal))
                {
                    l_str.Close();
                    // Skips the name and the "=": for "size=10" with target "size", start is 5 and
                    // length is 7-4-1=2, giving "10".
                    return l_word.Substring(target.Length + 1, l_word.Length - target.Length-1);
                }
            }
            l_str.Close();
            return "error";
        }
        //获取布尔参数
        public bool GetIsConfig(string target)
        {
            StreamReader l_str = new StreamReader(Path, Encoding.Default);
            while (!l_str.EndOfStream)//读取文件所有数据
            {
                string l_word = l_str.ReadLine();
                if (l_word.StartsWith(target + "=", StringComparison.Ordinal))
                {
                    l_word = l_word.Substring(target.Length + 1, l_word.Length - target.Length - 1);
                    // Only the exact lowercase text "true" counts; "True" or a missing key gives
                    // false.
                    if (l_word == "true")
                    {
                        l_str.Close();
                        return true;
                    }
                    else
                    {
                        l_str.Close();
                        return false;
                    }
                }
            }
            l_str.Close();
            return false;
        }

    }
}
