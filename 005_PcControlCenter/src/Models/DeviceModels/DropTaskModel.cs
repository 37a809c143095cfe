/*
 * Describes one file transfer task for display: its device, file icon, title, progress, status and
 * task type. Title, failure text, icon, progress, visibility and status properties notify through
 * SetProperty. DeviceName, Id, FileCount, FilePath, FileSize and StartTime change without
 * notification, and TaskId and DeviceId are fixed at construction. A second constructor builds a
 * task with no device and task id 0.
 */
using System;
using CommunityToolkit.Mvvm.ComponentModel;
using static PcControlCenter.Helper.EnumDefinition;

namespace PcControlCenter.Models.DeviceModels
{
    public class DropTaskModel : ObservableObject
    {
        private string _fileIcon;
        /// <summary>
        /// _id is separate from _taskId. Neither constructor sets it, so Id stays 0 until assigned.
        /// </summary>
        private int _id;
        private string _deviceName;
        private string _taskTitle;
        private string _taskfaildescription;
        private string _progressTiptext;
        private int _progressValue;
        private uint _fileCount;
        private CurrentTaskType _curtaskType;
        private bool _taskStateVisibility;
        private bool _processVisibility;
        private int _taskId;
        private uint _deviceId;
        private TaskStatus _curtaskStatus;
        private DateTime _startTime;
        private ulong _fileSize;
        private string _filepath;

        public ulong FileSize { get=> _fileSize; set=> _fileSize = value; }

        public DateTime StartTime { get => _startTime; set => _startTime = value; }

        public string DeviceName
        {
            get => _deviceName;
            set => _deviceName = value;
        }

        public string TaskTitle
        {
            get => _taskTitle;
            set =>SetProperty(ref _taskTitle , value);
        }
        public string TaskFailDescription
        {
            get => _taskfaildescription;
            set=> SetProperty(ref _taskfaildescription , value);
        }

        public string FileIcon
        {
            get => _fileIcon;
            set =>SetProperty(ref _fileIcon, value);
        }

        public int Id
        {
            get => _id;
            set => _id = value;
        }

        /// <summary>
        /// Read-only; DropDeviceModels finds and removes tasks by this value.
        /// </summary>
        public int TaskId => _taskId;

        public uint FileCount
        { 
            get => _fileCount; 
            set=> _fileCount = value;         
        }

        public uint DeviceId => _deviceId;

        public string FilePath
        {
            get => _filepath;
            set=>_filepath = value;
        }
        public int ProgressValue
        {
            get => _progressValue;
            set=>SetProperty(ref _progressValue, value);
        }

        public string ProgressTipText
        {
            get => _progressTiptext;
            set=>SetProperty(ref _progressTiptext , value);
        }

        public bool ProcessVisibility
        {
            get => _processVisibility;
            set=>SetProperty(ref _processVisibility , value);
        }

        public TaskStatus CurTaskStatus
        {
            get => _curtaskStatus;
            set =>SetProperty(ref _curtaskStatus, value);
        }

        public CurrentTaskType CurrentTaskType
        {
            get => _curtaskType;
            set =>SetProperty(ref _curtaskType, value);
        }
        //任务状态可见性
        public bool TaskStatusVisibility
        {
            get => _taskStateVisibility;
            set => SetProperty(ref _taskStateVisibility, value);
        }

        /// <summary>
        /// Progress starts at 0, the title empty and the status row hidden. CurTaskStatus and
        /// CurrentTaskType keep their default enum values, and FileSize and StartTime stay at their
        /// defaults.
        /// </summary>
        public DropTaskModel(string deviceName,string fileIcon,int id,uint FileCount,uint device_id=0,string filePath=null)
        {
            _deviceName = deviceName;
            _fileIcon = fileIcon;
            this._taskId = id;
            _fileCount=FileCount;
            _deviceId = device_id;
            _progressValue = 0;
            _taskTitle = string.Empty;
            _taskStateVisibility = false;
            _filepath= filePath;
        }

        /// <summary>
        /// A file picked from the Explorer menu, before any device or task is chosen.
        /// </summary>
        public DropTaskModel(string filePath, string imageUrl, uint fileSumCount, ulong fileSumSize)
            : this("", imageUrl, 0, fileSumCount, 0, filePath)
        {
            // The chained constructor runs first, with an empty device name, task id 0 and device
            // id 0, and only then is the size stored. fileSumCount and fileSumSize are stored as
            // given, so the caller passes totals; two files of 10 and 20 bytes would be 2 and 30.
            _fileSize = fileSumSize;
        }
    }
}
