/*
 * Reports analytics events for the file transfer feature through the shared OneTrack wrapper.
 * Callers reach it through Instance, and each public method reports one event. Every method starts
 * from CreateEventProperty, which adds the "tip" property, then adds its own fields and sends the
 * result under an action name. The sends run synchronously on the caller's thread.
 */
using SolleRa.event_track_wrapper;

namespace PcControlCenter.Helper
{
    /// <summary>
    /// OneTrack MiDropend条件埋点类
    /// </summary>
    public  class OnTrackLanviRaChild
    {
        /// <summary>
        /// Backing field for Instance. It stays null until the getter is read for the first time.
        /// </summary>
        private static OnTrackLanviRaChild _instance;

        public string Source { get; set; }
      
        /// <summary>
        /// Creates the single instance on first access and returns that same object on every later
        /// access.
        /// </summary>
        public static OnTrackLanviRaChild Instance
        {
            get
            {
                if(_instance == null)
                {
                    _instance = new OnTrackLanviRaChild();
                }
                return _instance;
            }
        }

        /// <summary>
        /// 透传内容(子事件)曝光时上报（1262.2.0.1.29703）
        /// </summary>
        public void OnExposeLanviRaFuncPage(string source)
        {
            // The tip string is the only thing that tells this event apart from
            // OnExposeLanviRaReceivePage, because both are sent under the action name "expose".
            TrackEventPropertiesWrapper trackEventPropertiesObj = this.CreateEventProperty("1262.2.0.1.29703");
            trackEventPropertiesObj.AddProperty("source", source);//来源：contextMenu、shortcut
            OneTrackWrapper.GetInstance().TrackEvent("expose", trackEventPropertiesObj);

        }

        /// <summary>
        /// 透传内容(子事件)退出时上报（1262.2.0.1.29704）
        /// </summary>
        public void OnLeaveLanviRaFuncPage(int TransportablePcQuantity, int TransportablePhoneQuantity, int TransportablePadQuantity, string source)
        {
            // Reports how many PCs, phones and tablets were available as transfer targets when the
            // page was left.
            TrackEventPropertiesWrapper trackEventPropertiesObj = this.CreateEventProperty("1262.2.0.1.29704");
            // The int counts are widened to long before they are added, so the property is added
            // with the long overload of AddProperty.
            trackEventPropertiesObj.AddProperty("transportable_pc_quantity", (long)TransportablePcQuantity);
            trackEventPropertiesObj.AddProperty("transportable_phone_quantity", (long)TransportablePhoneQuantity);
            trackEventPropertiesObj.AddProperty("transportable_pad_quantity", (long)TransportablePadQuantity);
            trackEventPropertiesObj.AddProperty("source", source);//来源：contextMenu、shortcut
            OneTrackWrapper.GetInstance().TrackEvent("leave", trackEventPropertiesObj);
        }

        /// <summary>
        /// mideop发送文件时上报(1262.2.0.1.29705)
        /// </summary>
        public void OnDropFile(string sendway, string source)
        {
            TrackEventPropertiesWrapper trackEventPropertiesObj = this.CreateEventProperty("1262.2.0.1.29705");
            trackEventPropertiesObj.AddProperty("send_way", sendway);
            trackEventPropertiesObj.AddProperty("source", source);
            OneTrackWrapper.GetInstance().TrackEvent("send", trackEventPropertiesObj);
        }
        /// <summary>
        /// mideop发送文件结束时上报(1262.2.0.1.29706)
        /// </summary>
        public void OnDropEnd(string sendway,double duration,double transmissionrate, string source)
        {
            // Duration and transfer rate are added as doubles exactly as the caller passes them;
            // this method does no unit conversion.
            TrackEventPropertiesWrapper trackEventPropertiesObj = this.CreateEventProperty("1262.2.0.1.29706");
            trackEventPropertiesObj.AddProperty("send_way", sendway);
            trackEventPropertiesObj.AddProperty("duration", duration);
            trackEventPropertiesObj.AddProperty("transmission_rate", transmissionrate);
            trackEventPropertiesObj.AddProperty("source", source);
            OneTrackWrapper.GetInstance().TrackEvent("end_send", trackEventPropertiesObj);
        }

     


        /// <summary>
        /// Mideop首页界面曝光时上报(1262.2.1.1.29707)
        /// </summary>
        public void OnExposeLanviRaReceivePage()
        {
            // Only the tip is attached here. The event is told apart from the other "expose" event
            // solely by its tip value.
            TrackEventPropertiesWrapper trackEventPropertiesObj = this.CreateEventProperty("1262.2.1.1.29707");
            OneTrackWrapper.GetInstance().TrackEvent("expose", trackEventPropertiesObj);
        }

        /// <summary>
        /// Mideop首页界面点击时上报(1262.2.1.1.29708)
        /// </summary>
        public void OnClickLanviRaReceivePage(string clickcontent)
        {
            TrackEventPropertiesWrapper trackEventPropertiesObj = this.CreateEventProperty("1262.2.1.1.29708");
            trackEventPropertiesObj.AddProperty("click_content", clickcontent);
            OneTrackWrapper.GetInstance().TrackEvent("click", trackEventPropertiesObj);
        }

        /// <summary>
        /// 根据相关信息创建OneTrack统计类
        /// </summary>
        private TrackEventPropertiesWrapper CreateEventProperty( string tip)
        {
            // A fresh property object is built on each call, so no properties carry over from one
            // event to the next.
            TrackEventPropertiesWrapper trackEventPropertiesObj = new TrackEventPropertiesWrapper();
            trackEventPropertiesObj.AddProperty("tip", tip);
            return trackEventPropertiesObj;
        }

    }
}
