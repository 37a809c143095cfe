/*
 * Reports analytics events for automatic audio hand-off to a headset and for the toast shown
 * alongside it. Each public method builds a new property set on a thread-pool task and sends it
 * through the shared OneTrack wrapper, so callers never wait for the send. The two private
 * converters turn the wrapper's enum values into the Chinese labels that are reported. The single
 * instance comes from the Singleton base type.
 */
using System.Threading.Tasks;
using SolleRa;
using SolleRa.event_track_wrapper;

namespace PcControlCenter.Helper.ontrack;

public class OneTrackEarphoneChild : Singleton<OneTrackEarphoneChild>
{
    /// <summary>
    /// The constructor is private, so the Singleton base type is the only way to get an instance.
    /// </summary>
    private OneTrackEarphoneChild()
    {

    }

    /// <summary>
    /// Reports one hand-off attempt: the result as "success" or "fail", the failure reason, the
    /// sound state of the local device and the app playing it, whether the headset is paired, the
    /// headset MAC, the connection time and the flow type.
    /// </summary>
    public void OnAutoFlow(FlowReusltDetailsInfoWrapper flowReusltDetailsInfo)
    {
        // The work runs in a fire-and-forget task. Any exception thrown inside it is not seen by
        // the caller, and calls made close together may send their events in any order.
        Task.Run(() =>
        {
            var trackEventPropertiesWrapper = new TrackEventPropertiesWrapper();
            trackEventPropertiesWrapper.AddProperty("tip", "1262.0.0.0.29785");
            trackEventPropertiesWrapper.AddProperty("stream_result", flowReusltDetailsInfo.success ? "success" : "fail");
            trackEventPropertiesWrapper.AddProperty("stream_result_reason", flowReusltDetailsInfo.failed_reason);
            trackEventPropertiesWrapper.AddProperty("local_device_sound_status", ConvertSoundStatus(flowReusltDetailsInfo.local_devcie_sound_status));
            trackEventPropertiesWrapper.AddProperty("local_device_sound_app_name", flowReusltDetailsInfo.local_device_sound_app_name);
            trackEventPropertiesWrapper.AddProperty("target_status", flowReusltDetailsInfo.pod_paired);
            trackEventPropertiesWrapper.AddProperty("headset_mac_id", flowReusltDetailsInfo.pod_mac);
            // The connection time is cast to double so it is added with the double overload, the
            // same one OnDropEnd uses for its duration.
            trackEventPropertiesWrapper.AddProperty("duration", (double)flowReusltDetailsInfo.connect_time_cast);
            trackEventPropertiesWrapper.AddProperty("stream_type", ConvertStreamType(flowReusltDetailsInfo.flow_type));
            OneTrackWrapper.GetInstance().TrackEvent("auto_world_stream", trackEventPropertiesWrapper);
        });
    }


    /// <summary>
    /// Uses the same device and headset fields as OnAutoFlow but leaves out the result, timing and
    /// flow type.
    /// </summary>
    public void OnToastExpose(FlowReusltDetailsInfoWrapper flowReusltDetailsInfo)
    {
        Task.Run(() =>
        {
            var trackEventPropertiesWrapper = new TrackEventPropertiesWrapper();
            trackEventPropertiesWrapper.AddProperty("tip", "1262.16.0.1.29786");
            trackEventPropertiesWrapper.AddProperty("local_device_sound_status", ConvertSoundStatus(flowReusltDetailsInfo.local_devcie_sound_status));
            trackEventPropertiesWrapper.AddProperty("local_device_sound_app_name", flowReusltDetailsInfo.local_device_sound_app_name);
            trackEventPropertiesWrapper.AddProperty("target_status", flowReusltDetailsInfo.pod_paired);
            trackEventPropertiesWrapper.AddProperty("headset_mac_id", flowReusltDetailsInfo.pod_mac);
            OneTrackWrapper.GetInstance().TrackEvent("expose", trackEventPropertiesWrapper);
        });
    }

    /// <summary>
    /// Sends the same fields as OnToastExpose plus the label of what was clicked, under the action
    /// name "click".
    /// </summary>
    public void OnToastClick(FlowReusltDetailsInfoWrapper flowReusltDetailsInfo,string clickContent)
    {
        Task.Run(() =>
        {
            var trackEventPropertiesWrapper = new TrackEventPropertiesWrapper();
            trackEventPropertiesWrapper.AddProperty("tip", "1262.16.0.1.29787");
            trackEventPropertiesWrapper.AddProperty("local_device_sound_status", ConvertSoundStatus(flowReusltDetailsInfo.local_devcie_sound_status));
            trackEventPropertiesWrapper.AddProperty("local_device_sound_app_name", flowReusltDetailsInfo.local_device_sound_app_name);
            trackEventPropertiesWrapper.AddProperty("target_status", flowReusltDetailsInfo.pod_paired);
            trackEventPropertiesWrapper.AddProperty("headset_mac_id", flowReusltDetailsInfo.pod_mac);
            trackEventPropertiesWrapper.AddProperty("click_content", clickContent);
            OneTrackWrapper.GetInstance().TrackEvent("click", trackEventPropertiesWrapper);
        });
    }

    /// <summary>
    /// For events whose only property is the tip; the caller provides both the action name and the
    /// tip.
    /// </summary>
    public void OnlyTipTrackEvent(string eventName,string tip)
    {
        Task.Run(() =>
        {
            var trackEventPropertiesWrapper = new TrackEventPropertiesWrapper();
            trackEventPropertiesWrapper.AddProperty("tip", tip);
            OneTrackWrapper.GetInstance().TrackEvent(eventName, trackEventPropertiesWrapper);
        });
    }


    /// <summary>
    /// kAUTO maps to "自动" and kSEMI_AUTO to "提示后手动". Every other value, including any added to the
    /// enum later, falls through to "手动".
    /// </summary>
    private string ConvertStreamType(FlowCaseTypeWrapper flow_type)
    {
        if (flow_type == FlowCaseTypeWrapper.kAUTO) return "自动";
        else if (flow_type == FlowCaseTypeWrapper.kSEMI_AUTO) return "提示后手动";
        else return "手动";
    }

    /// <summary>
    /// Only kCall and kMediaSound have a label; every other status is reported as an empty string.
    /// </summary>
    private string ConvertSoundStatus(FlowSoundTypeWrapper local_devcie_sound_status)
    {
        if (local_devcie_sound_status == FlowSoundTypeWrapper.kCall)
        {
            return "通话";
        }
        else if (local_devcie_sound_status == FlowSoundTypeWrapper.kMediaSound)
        {
            return "媒体音";
        }
        else
        {
            return string.Empty;
        }
    }
}
