// STAND-IN for the data classes the SolleRa bridge hands to its callbacks, with the fields the
// control center reads.
using System.Collections.Generic;

namespace SolleRa
{
    public class FlowReusltDetailsInfoWrapper
    {
        public bool success;
        public string failed_reason;
        public FlowSoundTypeWrapper local_devcie_sound_status;
        public string local_device_sound_app_name;
        public bool pod_paired;
        public string pod_mac;
        public long connect_time_cast;
        public FlowCaseTypeWrapper flow_type;
    }

    public class TaskFileInfoWrapper
    {
        public string file_name;
        public bool is_live_photo;
    }

    public class TaskInfoWrapper
    {
        public List<TaskFileInfoWrapper> files_list = new();
        public uint file_count;
        public ushort task_id;
        public TaskTypeWrapper task_type;
        public uint device_id;
        public string device_name;
        public string file_path;
        public string thumbnail_path;
        public ulong files_total_size;
        public string nounce;
        public string channel;
    }
}
