namespace ZalteVel.Services.Business.Interface
{
    public enum FileOperationResult : int
    {
        /// <summary>
        /// The numbers are the result codes returned as int, for example by RunExeAsAdministrator,
        /// so they must not be renumbered.
        /// </summary>
        kSuccess = 0, // 文件操作执行成功
        kNotExists, // 文件不存在
        kRunExeFail, // 执行可执行文件失败
        kErrorFileType, // 该文件类型不支持执行
    }

    public interface IFileOperatorService
    {
        /// <summary>
        /// 打开文件
        /// </summary>
        /// <param name="path"></param>
        void Open(string path);

        /// <summary>
        /// 在其他应用打开
        /// </summary>
        /// <param name="path"></param>
        void OpenWith(string path);

        /// <summary>
        /// 管理员身份运行EXE文件
        /// </summary>
        /// <param name="path"></param>
        int RunExeAsAdministrator(string path);

        /// <summary>
        /// 打开文件所在文件夹
        /// </summary>
        /// <param name="path"></param>
        void OpenFolder(string filePath);

        /// <summary>
        /// 复制到剪贴板
        /// </summary>
        /// <param name="path"></param>
        void CopyToClipBoard(string path);

        /// <summary>
        /// 复制文件路径到剪贴板
        /// </summary>
        /// <param name="path"></param>
        void CopyFilePathToClipboard(string path);

        /// <summary>
        /// 另存为
        /// </summary>
        /// <param name="path"></param>
        void SaveAs(string path);

        /// <summary>
        /// 重命名
        /// </summary>
        /// <param name="file_path"></param>
        /// <param name="new_name"></param>
        void Rename(string file_path, string new_name);

        /// <summary>
        /// 查看属性
        /// </summary>
        /// <param name="path"></param>
        void Property(string path);

        /// <summary>
        /// Duration of an audio or video file as a whole number; the unit comes from the
        /// implementation.
        /// </summary>
        ulong GetAudioVideoDuration(string path);
    }
}
