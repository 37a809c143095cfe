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
        public int file_count;
    }
}
