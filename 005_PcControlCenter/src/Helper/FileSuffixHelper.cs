/*
 * Turns transfer sizes and file names into display pieces: a progress text such as "1.5MB / 3MB",
 * an ms-appx icon path chosen by lowercase extension, a parent-directory path, and a one-word
 * category label for a task's file list. GetDropFileFromatFromFile lowercases a name and splits
 * off its extension before handing it to GetDropFileImageFromExtName. GetFilesType and
 * GetSendDropFileImageFromExtName classify each file of a task through GetFileTypeFromExtendName
 * and combine the per-file results. The class keeps no fields, so its methods can be called in any
 * order.
 */
using SolleRa;
using System;
using System.Linq;

namespace PcControlCenter.Helper
{
    public class FileSuffixHelper
    {

        /// <summary>
        /// Picks one unit from totalsize alone and prints both values in it, with "0.#" giving at
        /// most one decimal and dropping a trailing .0. For example, with current 1,572,864 and
        /// total 3,145,728, the total is at least 1 MiB but below 1 GiB, so the result is "1.5MB /
        /// 3MB". A zero in either value yields an empty string.
        /// </summary>
        public string BuildProgressSize(ulong currentsize,ulong totalsize)
        {
            if (totalsize == 0 || currentsize == 0)
                return string.Empty;

            // Below 1024 both values print as whole bytes, such as "512B / 1000B", while a total
            // of exactly 1024 moves to the KB branch and prints "1KB".
            if (totalsize < 1024)
            { 
                return currentsize.ToString()+"B" + " / " + totalsize.ToString() + "B";
            }
            else if (totalsize < 1024 * 1024)
            {
                string totalStr =  (totalsize/1024.0).ToString("0.#");
                string curStr =   (currentsize/1024.0).ToString("0.#");
                return curStr+"KB" + " / " + totalStr+"KB";
            }
            else if (totalsize < 1024 * 1024 * 1024)
            {
                string curStr = ((currentsize / 1024.0) / 1024.0).ToString("0.#");
                string totalStr = ((totalsize / 1024.0) / 1024.0).ToString("0.#");
                return curStr+"MB"+" / " + totalStr+"MB";
            }
            else {
                string curStr = ((currentsize / 1024.0) / 1024.0 / 1024.0).ToString("0.#");
                string totalStr = ((totalsize / 1024.0) / 1024.0 / 1024.0).ToString("0.#");
                return curStr+"GB"+" / " + totalStr+"GB";
            }
        }

        /// <summary>
        /// Compares the argument exactly against lowercase extensions without a leading dot, so
        /// "PNG" or ".png" fall through to the unknown icon, as does an empty string.
        /// GetDropFileFromatFromFile lowercases the name and strips the dot before calling here.
        /// </summary>
        public string GetDropFileImageFromExtName(string extendName)
        {
            if (extendName == "png" ||
                   extendName == "jpeg" ||
                   extendName == "bmp" ||
                   extendName == "gif" ||
                   extendName == "svg" ||
                   extendName == "jpg" ||
                   extendName == "tif" ||
                   extendName == "raw")
            {
                return "ms-appx:///PcControlCenter/Assets/lanvira/drop_image.svg";
            }
            else if (extendName == "avi" ||
                extendName == "wmv" ||
                extendName == "mov" ||
                extendName == "mkv" ||
                extendName == "ts" ||
                extendName == "mp4" ||
                extendName == "rmvb" ||
                extendName == "webm" ||
                extendName == "flv" ||
                extendName == "mpeg")
            {
                return "ms-appx:///PcControlCenter/Assets/lanvira/drop_video.svg";
            }
            else if (extendName == "zip" ||
                extendName == "rar" ||
                extendName == "tar" ||
                extendName == "7zip" ||
                extendName == "gz")
            {
                return "ms-appx:///PcControlCenter/Assets/lanvira/drop_zip.svg";
            }
            else if (extendName == "apk")
            {
                return "ms-appx:///PcControlCenter/Assets/lanvira/drop_apk.svg";
            }
            else if (extendName == "mp3" ||
                extendName == "wav" ||
                extendName == "wma" ||
                extendName == "flac" ||
                extendName == "voc" ||
                extendName == "aac" ||
                extendName == "m4a"
                )
            {
                return "ms-appx:///PcControlCenter/Assets/lanvira/drop_mp3.svg";
            }
            else if (extendName == "exe" ||
                extendName == "com" ||
                extendName == "bat" ||
                extendName == "dl" ||
                extendName == "hta" ||
                extendName == "vbs" ||
                extendName == "scr" ||
                extendName == "cmd" ||
                extendName == "reg" ||
                extendName == "js" ||
                extendName == "ps1" ||
                extendName == "msi")
            {
                return "ms-appx:///PcControlCenter/Assets/lanvira/drop_exe.svg";
            }
            else if (extendName == "psd")
            {
                return "ms-appx:///PcControlCenter/Assets/lanvira/drop_psd.svg";
            }
            else if (extendName == "pdf")
            {
                return "ms-appx:///PcControlCenter/Assets/lanvira/drop_pdf.svg";
            }
            else if (extendName == "docx" ||
                extendName == "doc" ||
                extendName == "rtf")
            {
                return "ms-appx:///PcControlCenter/Assets/lanvira/drop_doc.svg";
            }
            else if (extendName == "xlsx" ||
                extendName == "xls" ||
                extendName == "csv")
            {
                return "ms-appx:///PcControlCenter/Assets/lanvira/drop_xls.svg";
            }
            else if (extendName == "ppt" ||
                extendName == "pptx")
            {
                return "ms-appx:///PcControlCenter/Assets/lanvira/drop_ppt.svg";
            }
            else if (extendName == "txt" ||
                extendName == "text" ||
                extendName == "htm")
            {
                return "ms-appx:///PcControlCenter/Assets/lanvira/drop_txt.svg";
            }
            else
            {
                return "ms-appx:///PcControlCenter/Assets/lanvira/drop_unknown.svg";
            }
        }

        /// <summary>
        /// Lowercases the whole name and takes the text after the last dot, so "Report.Final.PDF"
        /// gives "pdf" and the PDF icon. A name with no dot, or one ending in a dot, passes an
        /// empty extension and gets the unknown icon, and a null name throws at ToLower.
        /// </summary>
        public string GetDropFileFromatFromFile(string fileName)
        {
            fileName = fileName.ToLower();
            string extendName = "";
            int last_index = fileName.LastIndexOf('.');

            if (last_index != -1)
            {
                extendName = fileName.Substring(last_index + 1);
            }

            return GetDropFileImageFromExtName(extendName);
        }

        /// <summary>
        /// Cuts at the last backslash only, so "C:\a\b.txt" gives "C:\a" and "C:\x" gives "C:"
        /// without a trailing separator. Forward slashes are not treated as separators, and a name
        /// without any backslash returns empty. A null name passes the empty check and throws at
        /// LastIndexOf.
        /// </summary>
        public string GetParentDirectory(string fileName)
        {
            if (fileName == String.Empty)
            {
                return String.Empty;
            }

            int last_index = fileName.LastIndexOf("\\");
            if (last_index == -1)
            {
                return String.Empty;
            }

            return fileName.Substring(0, last_index);
            
        }

        /// <summary>
        /// Returns one of three Chinese labels, for a photo, a video or any other file.
        /// GetFilesType and GetSendDropFileImageFromExtName compare against these exact strings, so
        /// a changed label must be changed there too. The photo and video extension lists match
        /// those in GetDropFileImageFromExtName.
        /// </summary>
        public string GetFileTypeFromExtendName(string extendName)
        {
            if (extendName == "png" ||
                   extendName == "jpeg" ||
                   extendName == "bmp" ||
                   extendName == "gif" ||
                   extendName == "svg" ||
                   extendName == "jpg" ||
                   extendName == "tif" ||
                   extendName == "raw")
            {
                return "照片";
            }
            else if (extendName == "avi" ||
                extendName == "wmv" ||
                extendName == "mov" ||
                extendName == "mkv" ||
                extendName == "ts" ||
                extendName == "mp4" ||
                extendName == "rmvb" ||
                extendName == "webm" ||
                extendName == "flv" ||
                extendName == "mpeg")
            {
                return "视频";

            }
            else
            {
                return "文件";
            }
        }

        /// <summary>
        /// Sets one flag per category seen across the list, flagging live photos without checking
        /// their extension, then picks one label. Only live photos give the live-photo label, and
        /// plain photos with no video or other file give the photo label even when live photos are
        /// mixed in. Only videos give the video label, and anything else, including an empty list,
        /// gives the generic file label. For example, a live photo plus an .mp4 fails all three
        /// tests and yields 文件.
        /// </summary>
        public string GetFilesType(TaskInfoWrapper taskInfo)
        {
            bool isPhoto = false;
            bool isLivePhoto = false;
            bool isVideo = false;
            bool isOherType = false;

            foreach (var file in taskInfo.files_list)
            {
                if (file.is_live_photo)
                {
                    isLivePhoto = true;
                }
                else
                {
                    string file_name = file.file_name;
                    file_name = file_name.ToLower();
                    string extendName = "";
                    int last_index = file_name.LastIndexOf('.');

                    if (last_index != -1)
                    {
                        extendName = file_name.Substring(last_index + 1);
                    }

                    string drop_type = GetFileTypeFromExtendName(extendName);
                    if (drop_type == "照片")
                    {
                        isPhoto = true;
                    }
                    else if (drop_type == "视频")
                    {
                        isVideo = true;
                    }
                    else
                    {
                        isOherType = true;
                    }
                }
            }

            if (!isPhoto && isLivePhoto && !isVideo && !isOherType)
            {
                return "动态照片";
            }
            else if (isPhoto && !isVideo && !isOherType)
            {
                return "照片";
            }
            else if (!isPhoto && !isLivePhoto && isVideo && !isOherType)
            {
                return "视频";
            }
            else
            {
                return "文件";
            }
        }

        /// <summary>
        /// Returns the folder icon as soon as two categories have appeared, and otherwise decides
        /// after the loop. An all-photo list returns the first file's own name, in its original
        /// case, as the image source, so "a.JPG" plus "b.png" yields "a.JPG". A lone other file
        /// gets its type icon, judged by file_count being 1 rather than by the list length. An
        /// empty list and every remaining mix get the folder icon.
        /// </summary>
        public string GetSendDropFileImageFromExtName(TaskInfoWrapper taskInfo)
        {
            bool isPhoto = false;
            bool isVideo = false;
            bool isOherType = false;

            foreach (var file in taskInfo.files_list)
            {
                string file_name = file.file_name.ToLower();
                string extendName = "";
                int last_index = file_name.LastIndexOf('.');

          

                // A name without a dot counts as an other file. The mixed-category early return is
                // only checked in the else branch, but a photo or video combined with such a file
                // still ends with the folder icon after the loop.
                if (last_index == -1)
                {
                    isOherType = true;
                }
                else
                {
                    extendName = file_name.Substring(last_index + 1);

                    string drop_type = GetFileTypeFromExtendName(extendName);

                    switch (drop_type)
                    {
                        case "照片":
                            isPhoto = true;
                            break;
                        case "视频":
                            isVideo = true;
                            break;
                        default:
                            isOherType = true;
                            break;
                    }

                    if ((isPhoto && (isVideo || isOherType)) || (isVideo && isOherType))
                    {
                        return "ms-appx:///PcControlCenter/Assets/lanvira/drop_folder.svg";
                    }
                }




            }

            //照片存在，单张还是多张
            if (isPhoto && !isVideo && !isOherType)
            {
                return taskInfo.files_list.ElementAt(0).file_name;
            }
            else if (!isPhoto && isVideo && !isOherType)
            {
                return "ms-appx:///PcControlCenter/Assets/lanvira/drop_video.svg";
            }
            else if (!isPhoto && !isVideo && isOherType && taskInfo.file_count == 1)
            {
                return GetDropFileFromatFromFile(taskInfo.files_list.ElementAt(0).file_name);
            }
            else
            {
                return "ms-appx:///PcControlCenter/Assets/lanvira/drop_folder.svg";
            }




        }

    }
}
