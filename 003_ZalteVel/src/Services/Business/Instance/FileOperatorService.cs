/*
 * Exposes the file actions behind IFileOperatorService by forwarding each call straight to a
 * static FileHelper method in ZalteVelSharedLib, with no state, checks or error handling of its
 * own. Each action's real behaviour therefore lives in that shared helper.
 */
using ZalteVelSharedLib;
using ZalteVel.Services.Business.Interface;

namespace ZalteVel.Services.Business.Instance
{
    internal class FileOperatorService : IFileOperatorService
    {
        //结果卡片的主体区域，用户点击后直接拉起对应应用，播放视频，音频，或者打开文件
        //仅仅处理文件本身的问题，文件拉起之后自己的事情不需要处理
        public void CopyToClipBoard(string path)
        {
            ZalteVelSharedLib.FileHelper.CopyToClipBoard(path);
        }
        public void CopyFilePathToClipboard(string path)
        {
            ZalteVelSharedLib.FileHelper.CopyFilePathToClipboard(path);
        }
        public void Open(string path)
        {
            ZalteVelSharedLib.FileHelper.OpenFile(path);
        }

        public void OpenWith(string path)
        {
            ZalteVelSharedLib.FileHelper.OpenWith(path);
        }

        /// <summary>
        /// Returns the helper's int result unchanged; what each value means is decided by
        /// FileHelper.
        /// </summary>
        public int RunExeAsAdministrator(string path)
        {
            return ZalteVelSharedLib.FileHelper.RunExeFieAsAdministrator(path);
        }

        public void OpenFolder(string filePath)
        {
            ZalteVelSharedLib.FileHelper.OpenFolder(filePath);
        }

        public void Property(string path)
        {
            ZalteVelSharedLib.FileHelper.ShowFileProperties(path);
        }

        /// <summary>
        /// Both the path and new_name are passed through untouched, with no validation here.
        /// </summary>
        public void Rename(string file_path, string new_name)
        {
            ZalteVelSharedLib.FileHelper.RenameFile(file_path, new_name);
        }

        public void SaveAs(string path)
        {
            ZalteVelSharedLib.FileHelper.SaveAs(path);
        }

        /// <summary>
        /// Returns the helper's ulong duration as is, in whatever unit FileHelper uses.
        /// </summary>
        public ulong GetAudioVideoDuration(string path)
        {
            return ZalteVelSharedLib.FileHelper.GetAudioVideoDuration(path);
        }
    }
}
