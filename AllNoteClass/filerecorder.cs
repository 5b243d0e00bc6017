/*
 * Keeps a set of studied files as parallel lists indexed alike, loads them from the ".info"
 * sidecar files found under a folder, and writes those sidecars back. searchallfiles walks
 * directories, and fileload fills the name, path, info and review lists together for every sidecar
 * it finds. filestudyidxlist holds indexes into those lists. filereciteenter copies the chosen
 * files into the recite lists, refreshes their info via unithandle and saves it with fileinfosave.
 * listidx then moves through the recite list with wrap-around.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;

namespace AllNoteClass
{
    public class filerecorder
    {
        public ArrayList filereciteaddlist = new ArrayList();          //背诵的文件路径
        public ArrayList filerecitenamelist = new ArrayList();         //背诵的文件名列表
 
        /// <summary>
        /// The four lists below are appended together in fileload, so one index names the same file
        /// in each.
        /// </summary>
        public ArrayList filenamelist = new ArrayList();               //文件名集合
        public ArrayList filepathlist = new ArrayList();               //文件路径列表
        public ArrayList fileinfolist = new ArrayList();               //文件info信息
        /// <summary>
        /// Holds the values from unithandle.isreview; filereciteenter casts each entry to bool.
        /// </summary>
        public ArrayList filereviewlist = new ArrayList();             //标记是否已经复习
        /// <summary>
        /// Holds int indexes into the lists above, not names or paths.
        /// </summary>
        public ArrayList filestudyidxlist = new ArrayList();           //标记学习的文章的List序列

        /// <summary>
        /// Position in filerecitenamelist, stepped with wrap-around by nextlistfileint and
        /// prelistfileint.
        /// </summary>
        public int listidx;                                             //当前背诵的文件index

        public void fileinfosave()  //存储文件info
        {

            for (int i = 0; i < this.filestudyidxlist.Count; i++) //UnitStudy中打开的所有内容
            {
                string fileinfopath = (string)this.filepathlist[(int)this.filestudyidxlist[i]];
                int extindex = fileinfopath.LastIndexOf(".");
                string extname = fileinfopath.Substring(extindex + 1, fileinfopath.Length - extindex - 1);
                string relfileinfopath = fileinfopath + ".info";

                string nowinfolist = (string)this.fileinfolist[(int)this.filestudyidxlist[i]];
                // FileMode.Create replaces any existing sidecar. Line one holds the extension and
                // line two the info string, the layout fileload reads back.
                FileStream newinfo = new FileStream(relfileinfopath, FileMode.Create);
                StreamWriter infowrite = new StreamWriter(newinfo, Encoding.UTF8);
                infowrite.WriteLine(extname);
                infowrite.WriteLine(nowinfolist);
                infowrite.Close();
                newinfo.Close();
                //遍历所有打开的文件，协助info文件的修改；
            }
        }

        public int nextlistfileint()  //返回下一个背诵的List的unit文件index
        {

            // Stepping past the last entry wraps to 0: with 3 entries, listidx 2 becomes 0.
            if (this.listidx == this.filerecitenamelist.Count - 1)
            {
                this.listidx = 0;
                return this.listidx;
            }
            else
            {
                this.listidx++;
                return this.listidx;
            }
        }
        public int prelistfileint()  //返回上一个背诵的文件index
        {
            // Stepping back from 0 wraps to the last index; with an empty list that index is -1.
            if (this.listidx == 0)
            {
                this.listidx = this.filerecitenamelist.Count - 1;
                return this.listidx;
            }
            else
            {
                this.listidx--;
                return this.listidx;
            }
        }

        public void filereciteenter()
        {

            // Entries are appended, so each call adds to what the recite lists already hold.
            for (int i = 0; i < this.filestudyidxlist.Count; i++)
            {
                string filestudypath = (string)this.filepathlist[(int)this.filestudyidxlist[i]];
                this.filereciteaddlist.Add(filestudypath);      //背诵的路径

                string filerecitename = (string)this.filenamelist[(int)this.filestudyidxlist[i]];
                this.filerecitenamelist.Add(filerecitename);    //背诵的文件名

                // A file flagged for review gets its info passed through unithandle.infoupdate and
                // its flag cleared, so a later call does not update it again.
                if ((bool)this.filereviewlist[(int)this.filestudyidxlist[i]]) //如果此文件已经背诵过
                {
                    string tempstring;
                    tempstring = (string)this.fileinfolist[(int)this.filestudyidxlist[i]];
                    tempstring = unithandle.infoupdate(tempstring);
                    this.fileinfolist[(int)this.filestudyidxlist[i]] = tempstring;
                    this.filereviewlist[(int)this.filestudyidxlist[i]] = false;
                }

                // A null info means the sidecar had no second line; a fresh one comes from
                // unithandle.infocreate.
                if ((string)this.fileinfolist[(int)this.filestudyidxlist[i]] == null) //如果是首次打开此文件
                {
                    string tempstring;
                    tempstring = unithandle.infocreate();
                    this.fileinfolist[(int)this.filestudyidxlist[i]] = tempstring;
                }
            }
            // Saving after the loop writes the sidecar of every studied file, updated or not.
            this.fileinfosave();
        }

        //以上内容，将filestudyidxlist内的文件保存info
        //将filestudyidxlist内的文件的学习时间更新
        //将filestudyidxlist内的文件放入recitelist



        //文件操作

        #region 搜索文件类

        public void searchallfiles(FileSystemInfo info)
        {
            // Nonexistent paths and plain files return at once; files are handled only through the
            // loop below.
            if (!info.Exists) return;
            DirectoryInfo dir = info as DirectoryInfo;
            if (dir == null) return;
            FileSystemInfo[] files = dir.GetFileSystemInfos();
            for (int i = 0; i < files.Length; i++)
            {
                FileInfo file = files[i] as FileInfo;
                // Files go to fileload and directories recurse, so the whole tree is searched
                // depth first.
                if (file != null)
                    fileload(file);
                else
                    searchallfiles(files[i]);
            }
        }
        #endregion


        public void fileload(FileInfo file)
        {
            // Only sidecars are loaded; the exact, case-sensitive match skips every other file.
            if (file.Extension == ".info")
            {
                StreamReader read = new StreamReader(file.FullName, Encoding.UTF8);

                string filepath = file.DirectoryName + "\\" + file.Name.Substring(0, file.Name.Length - file.Extension.Length);
                // The first line, the extension, is skipped; ReadLine yields null if there is no
                // second line.
                read.ReadLine();
                string infolist = read.ReadLine();
                read.Close();

                string onefilename = file.Name.Substring(0, file.Name.Length - file.Extension.Length);

                this.filenamelist.Add(onefilename);
                this.filepathlist.Add(filepath);
                this.fileinfolist.Add(infolist);
                // All four lists are appended together to keep their indexes aligned.
                this.filereviewlist.Add(unithandle.isreview(infolist));
            }
        }
        /// <summary>
        /// Takes the studied file itself, not its sidecar. It runs the info through
        /// unithandle.infoupdate and overwrites the sidecar in the same two-line layout.
        /// </summary>
        public void fileinfoupdate(FileInfo file, string info)
        {
            info = unithandle.infoupdate(info);
             FileStream newinfo = new FileStream(file.DirectoryName + "\\" + file.Name + ".info", FileMode.Create);
             StreamWriter infowrite = new StreamWriter(newinfo, Encoding.UTF8);
             // Substring drops the leading dot that FileInfo.Extension includes.
             infowrite.WriteLine(file.Extension.Substring(1, file.Extension.Length - 1));
             infowrite.WriteLine(info);
             infowrite.Close();
              newinfo.Close();
        }
        public void fileinfocreate(FileInfo file)
        {
            // An existing sidecar is left untouched, so stored info is not reset here.
            if (!File.Exists(file.DirectoryName + "\\" + file.Name + ".info"))
            {
                FileStream newinfo = new FileStream(file.DirectoryName + "\\" + file.Name + ".info", FileMode.Create);
                StreamWriter infowrite = new StreamWriter(newinfo, Encoding.UTF8);
                infowrite.WriteLine(file.Extension.Substring(1, file.Extension.Length - 1));
                infowrite.WriteLine(unithandle.infocreate());
                infowrite.Close();
                newinfo.Close();
            }
        }
    } //filerecorder class end
}
