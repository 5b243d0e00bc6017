/*
 * Collects note folders and the .info files inside them. loaddirecorys stores the direct
 * subfolders of a notes path. loadfiles then builds one list of .info files for each stored
 * folder, so it depends on loaddirecorys having run first. dires[i] always belongs to
 * directorys[i].
 */
using System.Collections;
using System.IO;

namespace AllNoteClass
{
    /// <summary>
    /// 文件管理类。
    /// </summary>
    public class filemanager
    {
        /// <summary>
        /// 存储文件的列表。
        /// </summary>
        public ArrayList dires = new ArrayList();
        /// <summary>
        /// 存储文件夹的列表。
        /// </summary>
        public ArrayList directorys = new ArrayList();

        /// <summary>
        /// 遍历文件夹并获取.info文件，存储到整体列表。
        /// </summary>
        public void loadfiles()
        {
            //清空文件列表
            dires.Clear();
            //遍历文件夹
            for (int i = 0; i < directorys.Count; i++)
            {
                // A new list is added even for a folder with no .info files, so dires stays
                // aligned with directorys.
                ArrayList fi = new ArrayList();
                DirectoryInfo dire = (DirectoryInfo)directorys[i];
                //遍历文件
                FileInfo[] files = dire.GetFiles();
                for (int j = 0; j < files.Length; j++)
                {
                    FileInfo file = files[j];
                    //若.info文件，存储到文件列表
                    if (file.Extension == ".info")
                    {
                        fi.Add(file);
                    }
                }
                //将文件列表存储到列表，作为控件顺序
                dires.Add(fi);
            }
        }

        /// <summary>
        /// 遍历文件夹并存储到整体列表，但不包括文件。
        /// </summary>
        public void loaddirecorys(string notepath)
        {
            //清空文件夹列表
            directorys.Clear();
            //加载笔记数据
            DirectoryInfo directory = new DirectoryInfo(notepath);
            //遍历文件夹
            DirectoryInfo direc;
            // Only the direct subfolders are taken; folders nested deeper are not visited.
            DirectoryInfo[] getdirectories = directory.GetDirectories();
            for (int i = 0; i < getdirectories.Length; i++)
            {
                direc = getdirectories[i];
                //存储到文件夹列表
                directorys.Add(direc);
            }
        }
    }
}
