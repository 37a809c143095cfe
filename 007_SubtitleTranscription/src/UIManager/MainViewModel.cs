/*
 * Holds the state behind the live subtitle window: the in-progress original and translated lines,
 * an archive of finished sentences split into chunks with an elapsed-time stamp per sentence, the
 * language, audio source and layout choices, and a work state that picks the placeholder text.
 * Recognized text comes in through SetNewOriginalTxt, SetNewTranslationTxt and the SegID setter,
 * and a change of SegID moves the pending lines into the archive. The toggle properties pass each
 * choice on to InterfaceManager's business functions and rebuild the placeholder text.
 * StartSubtitleWork checks microphone privacy, network and capture devices before starting or
 * resuming capture. It then registers watchers whose state changes call StartSubtitleWork again.
 * One shared instance is reached through GetInstance.
 */
using System.Diagnostics;
using System.Text;
using System.Windows.Input;
using Microsoft.UI.Dispatching;
using Microsoft.UI.Xaml;
using Microsoft.Win32;
using Windows.Devices.Enumeration;
using Windows.Foundation;
using Windows.Networking.Connectivity;
using Windows.Security.Authorization.AppCapabilityAccess;
using SubtitleTranscription.UserControls;
using SubtitleTranscription.DialogManager;
using SubtitleTranscription.Utils;
using PInvoke;
using System.Diagnostics.Tracing;
using SubtitleTranscription.ResourcesManager;

namespace SubtitleTranscription.UIManager
{
    /// <summary>
    /// 实时字幕窗口ViewModal，实现MVVM的业务逻辑处理
    /// </summary>
    public class MainViewModel : BindableBase
    {
        private String tag = "MainViewModel";
        private static MainViewModel instance;
        /// <summary>
        /// Marker added to the end of in-progress text. Every occurrence of it is removed again
        /// when text is archived.
        /// </summary>
        private string suffix = "...";
        /// <summary>
        /// Rollover threshold: a new archive chunk begins only when the pending buffer exceeds this
        /// length and the current chunk exceeds twice this length.
        /// </summary>
        private static int maxSubtitleChunkLength = 2048;
        /// <summary>
        /// The suspend and listening texts are reassigned when the language or audio source
        /// changes. The error texts keep their constructor values.
        /// </summary>
        private string suspendOriginTxt = ResourcesManager.ResourcesManager.Resources("SuspendTxtZh");
        private string suspendTranslationTxt = ResourcesManager.ResourcesManager.Resources("SuspendTxtEn");
        private string listeningOriginTxt = ResourcesManager.ResourcesManager.Resources("ListeningTxtZhSystem");
        private string listeningTranslationTxt = ResourcesManager.ResourcesManager.Resources("ListeningTxtEnSystem");
        private string micErrorOriginTxt = ResourcesManager.ResourcesManager.Resources("MicErrorZhTxt");
        private string micErrorTranslationTxt = ResourcesManager.ResourcesManager.Resources("MicErrorEnTxt");
        private string netErrorOriginTxt = ResourcesManager.ResourcesManager.Resources("NetErrorZhTxt");
        private string netErrorTranslationTxt = ResourcesManager.ResourcesManager.Resources("NetErrorEnTxt");
        /// <summary>
        /// Current capture source, passed to CaptureStart and used to pick the listening text. It
        /// starts as SpeakerCapture, which matches _speakerAudioChecked starting true.
        /// </summary>
        private Utils.DllHelper.FuncType funcType = DllHelper.FuncType.SpeakerCapture;
        /// <summary>
        /// One watcher for the object's lifetime. It is started in RegisterMicrophoneHandler and
        /// stopped in UnRegisterMicrophoneHandler.
        /// </summary>
        private DeviceWatcher captureDeviceWatcher = DeviceInformation.CreateWatcher(DeviceClass.AudioCapture);
        /// <summary>
        /// Last known network, device and privacy states. The change handlers compare against them
        /// so that StartSubtitleWork runs only when a state actually flips.
        /// </summary>
        private bool isNetConnected;
        private bool isMicAvailable;
        private AppCapability MicrophoneCapability = AppCapability.Create("microphone");
        private bool isMicPrivaryAvailable;
        /// <summary>
        /// Set when the instance is constructed. Every time stamp is the time elapsed since this
        /// moment.
        /// </summary>
        private DateTime startTime = DateTime.Now;
        /// <summary>
        /// Index of the chunk currently being appended to. preOriginTxts, preTranslationTxts and
        /// timeTipLists each gain one entry at the same moment, so this index is valid for all
        /// three.
        /// </summary>
        private int subtitleIndex = 0;
        /// <summary>
        /// Archive chunks. The setter-less properties expose these same list objects to the view.
        /// </summary>
        private List<StringBuilder> preOriginTxts = new List<StringBuilder>();
        private List<StringBuilder> preTranslationTxts = new List<StringBuilder>();
        /// <summary>
        /// Time stamps saved since the last rollover check cleared the pending buffers. They are
        /// copied into a new chunk when one is created.
        /// </summary>
        private List<string> newSavedTimeTipList = new List<string>();

        /// <summary>
        /// 按照2048个字符为一个段，每个段存储对应的时间轴List
        /// </summary>
        private List<List<string>> timeTipLists = new List<List<string>>();

        /// <summary>
        /// Text archived since the last clear. When a new chunk is created it starts with a copy of
        /// this text, so consecutive chunks overlap.
        /// </summary>
        private StringBuilder newSavedOriginalTxt = new StringBuilder(maxSubtitleChunkLength);
        private StringBuilder newSavedTranslationTxt = new StringBuilder(maxSubtitleChunkLength);
        /// <summary>
        /// Current in-progress lines, including the suffix when they are not empty.
        /// </summary>
        private string _newOriginalTxt = "";
        private string _newTranslationTxt = "";
        private int _segID;
        /// <summary>
        /// Radio-style groups, one each for language, zone layout and audio source. Only a true
        /// assignment acts on the choice.
        /// </summary>
        private bool _zhChecked = true;
        private bool _enChecked = false;
        private bool _hideOriginChecked = false;
        private bool _bothZoneChecked = true;
        private bool _micAudioChecked = false;
        private bool _speakerAudioChecked = true;
        private bool _mixAudioChecked = false;
        /// <summary>
        /// Initial labels. SetAudioSource, SetZhOrEn and SetHideOriginOrShowBothZone replace them
        /// with resource text.
        /// </summary>
        private string _audioSourceTxt = "声源：系统";
        private string _languageTxt = "语言：中文";
        private string _zoneTypeTxt = "双语对照";
        /// <summary>
        /// The font commands keep the size between 16 and 20 and the line height between 28 and 32.
        /// </summary>
        private int _zoneFontSize = 18;
        private int _zoneLineHeight = 30;
        private SubtitleZoneType _zoneType = SubtitleZoneType.kShowBotnZones;
        private DllHelper.LanguageType _zoneLanguage = DllHelper.LanguageType.kZhcn;
        private bool _isTranslationChecked = false;
        private Visibility _zoneVisibleSetVisiblity = Visibility.Collapsed;
        private SubtitleWorkState _workState = SubtitleWorkState.kSuspend;
        private bool _exportEnable = true;

        /// <summary>
        /// Seeds the first archive chunk at index 0. The placeholders start with the listening
        /// texts even though _workState starts as kSuspend, because RefreshViewInfo runs only when
        /// the state changes.
        /// </summary>
        private MainViewModel()
        {
            preOriginTxts.Add(new StringBuilder(maxSubtitleChunkLength * 2));
            preTranslationTxts.Add(new StringBuilder(maxSubtitleChunkLength * 2));
            timeTipLists.Add(new List<string>());
            _originSuspendTxt = new StringBuilder(listeningOriginTxt);
            _translationSuspendTxt = new StringBuilder(listeningTranslationTxt);

            // On power suspend the network event is detached, and on resume it is attached again
            // through RegisterNetworkHandler.
            AppGlobalConsts.PowerSuspendAction = () =>
            {
                LogHelper.Info(tag, "UnRegisterNetworkHandler");
                UnRegisterNetworkHandler();
            };
            AppGlobalConsts.PowerResumeAction = () =>
            {
                LogHelper.Info(tag, "RegisterNetworkHandler");
                RegisterNetworkHandler();
            };
        }

        /// <summary>
        /// Creates the instance on the first call and returns the same object after that.
        /// </summary>
        public static MainViewModel GetInstance()
        {
            if (instance == null)
            {
                instance = new MainViewModel();
            }
            return instance;
        }

        /// <summary>
        /// After this call, the next GetInstance builds a new object with an empty archive and a
        /// new startTime.
        /// </summary>
        public static void DestoryInstance()
        {
            instance = null;
        }

        public List<StringBuilder> PreOriginTxts
        {
            get => preOriginTxts;
        }

        public List<StringBuilder> PreTranslationTxts
        {
            get => preTranslationTxts;
        }

        public List<List<string>> TimeTipLists
        {
            get => timeTipLists;
        }

        /// <summary>
        /// The chunk at subtitleIndex, which is the one that new sentences are appended to.
        /// </summary>
        public StringBuilder PreOriginalTxt
        {
            get => preOriginTxts[subtitleIndex];
        }

        public string NewOriginalTxt
        {
            get => _newOriginalTxt;
        }

        public StringBuilder PreTranslationTxt
        {
            get => preTranslationTxts[subtitleIndex];
        }

        public string NewTranslationTxt
        {
            get => _newTranslationTxt;
        }

        private StringBuilder _originSuspendTxt;
        private StringBuilder _translationSuspendTxt;

        /// <summary>
        /// Always the same StringBuilder object. RefreshViewInfo rewrites its contents in place and
        /// then raises the change notification.
        /// </summary>
        public StringBuilder OriginSuspendTxt
        {
            get => _originSuspendTxt;
        }

        public StringBuilder TranslationSuspendTxt
        {
            get => _translationSuspendTxt;
        }


        /// <summary>
        /// 将SegID作为Binding属性的目的是，一旦SegID改变，就将上一个Seg的字幕数据保存起来，Seg每次计算出字幕数据时，都会把SegID传递给ViewModal
        /// 因为Seg会叠加上一个Seg的字幕数据，这一现象不友好，所以每次SegID改变时，都会清空实时字幕的显示
        /// 一旦调用 OnPropertyChanged 通知 UI 更新，就会触发属性绑定逻辑，从而调用属性setter方法，无论原始值和新值是否相等，都会出发UI更新。
        /// </summary>
        public int SegID
        {
            get => _segID;
            // Acts only when the id differs from the stored one, so repeating an id never archives
            // the same text twice.
            set
            {
                if (value != _segID)
                {
                    _segID = value;
                    // -1 archives both lines and clears them. The empty original then sets
                    // WorkState to kSuspend through SetNewOriginalTxt.
                    if (_segID == -1)
                    {
                        SaveNewOriginalTxt(_newOriginalTxt.ToString());
                        SaveNewTranslationTxt(_newTranslationTxt.ToString());
                        SetNewOriginalTxt(string.Empty);
                        SetNewTranslationTxt(string.Empty);
                    }
                    else
                    {
                        // For other ids the previous segment is archived but not cleared here,
                        // because the next SetNewOriginalTxt call overwrites it. Translation is
                        // archived only while translation is on.
                        SaveNewOriginalTxt(_newOriginalTxt.ToString());
                        if (IsTranslationChecked)
                        {
                            SaveNewTranslationTxt(_newTranslationTxt.ToString());
                        }
                    }
                    OnPropertyChanged("SegID");
                }
            }
        }
        
        public bool ZhChecked
        {
            get => _zhChecked;
            // A false assignment only stores the value. The group relies on the partner option
            // being set true to make the switch.
            set
            {
                this.Set(ref _zhChecked, value);
                if (value)
                {
                    // value is true here, so this passes false and selects Chinese.
                    SetZhOrEn(!value);
                }
            }
        }
        
        public bool EnChecked
        {
            get => _enChecked;
            set
            {
                this.Set(ref _enChecked, value);
                if (value)
                {
                    // Passes true, which selects English.
                    SetZhOrEn(value);
                }
            }
        }
        
        public bool HideOriginChecked
        {
            get => _hideOriginChecked;
            set
            {
                this.Set(ref _hideOriginChecked, value);
                if (value)
                {
                    // Passes true, which hides the original zone.
                    SetHideOriginOrShowBothZone(value);
                }
            }
        }
        
        public bool BothZoneChecked
        {
            get => _bothZoneChecked;
            set
            {
                this.Set(ref _bothZoneChecked, value);
                if (value)
                {
                    // Passes false, which shows both zones.
                    SetHideOriginOrShowBothZone(!value);
                }
            }
        }

        public bool MicAudioChecked
        {
            get => _micAudioChecked;
            set
            {
                // Each audio-source option that becomes true calls SetAudioSource with its own
                // capture type.
                this.Set(ref _micAudioChecked, value);
                if (value)
                {
                    SetAudioSource(DllHelper.FuncType.MicCapture);
                }
            }
        }
        
        public bool SpeakerAudioChecked
        {
            get => _speakerAudioChecked;
            set
            {
                this.Set(ref _speakerAudioChecked, value);
                if (value)
                {
                    SetAudioSource(DllHelper.FuncType.SpeakerCapture);
                }
            }
        }
        
        public bool MixAudioChecked
        {
            get => _mixAudioChecked;
            set
            {
                this.Set(ref _mixAudioChecked, value);
                if (value)
                {
                    SetAudioSource(DllHelper.FuncType.MixCapture);
                }
            }
        }

        public string AudioSourceTxt
        {
            get => _audioSourceTxt;
            set => this.Set(ref _audioSourceTxt, value);
        }
        
        public string LanguageTxt
        {
            get => _languageTxt;
            set => this.Set(ref _languageTxt, value);
        }

        public string ZoneTypeTxt
        {
            get => _zoneTypeTxt;
            set => this.Set(ref _zoneTypeTxt, value);
        }

        public int ZoneFontSize
        {
            get => _zoneFontSize;
            set => this.Set(ref _zoneFontSize, value);
        }
        
        public int ZoneLineHeight
        {
            get => _zoneLineHeight;
            set => this.Set(ref _zoneLineHeight, value);
        }
        
        public SubtitleZoneType ZoneType
        {
            get => _zoneType;
            set => this.Set(ref _zoneType, value);
        }
        
        public DllHelper.LanguageType ZoneLanguage
        {
            get => _zoneLanguage;
            set => this.Set(ref _zoneLanguage, value);
        }

        public bool IsTranslationChecked
        {
            get => _isTranslationChecked;
            // ZoneType follows HideOriginChecked while translation is on, and shows only the
            // original while it is off. The zone-selection control is visible only while
            // translation is on.
            set
            {
                this.Set(ref _isTranslationChecked, value);
                if (value)
                {
                    ZoneType = _hideOriginChecked ? SubtitleZoneType.kOnlyShowTranslationZone : SubtitleZoneType.kShowBotnZones;
                    ZoneVisibleSetVisiblity = Visibility.Visible;
                }
                else
                {
                    ZoneType = SubtitleZoneType.kOnlyShowOriginZone;
                    ZoneVisibleSetVisiblity = Visibility.Collapsed;
                }
                // Runs on every assignment, even when the value is unchanged.
                InterfaceManager.GetInstance().BusinessFunction.SubtitleTranslationSwitch(value);
            }
        }
        
        public Visibility ZoneVisibleSetVisiblity
        {
            get => _zoneVisibleSetVisiblity;
            set => this.Set(ref _zoneVisibleSetVisiblity, value);
        }
        
        public SubtitleWorkState WorkState
        {
            get => _workState;
            set
            {
                // The guard keeps a repeated state from rebuilding the placeholders.
                if (_workState != value)
                {
                    this.Set(ref _workState, value);
                    // 当状态为“暂停”或State值未被业务端更新时，这时对应的监听中或暂停文字不会刷新，故需要强制刷新
                    RefreshViewInfo();
                }
            }
        }

        /// <summary>
        /// 根据语种、语音源、状态刷新对应的实时字幕显示
        /// </summary>
        private void RefreshViewInfo()
        {
            // Replace is given the builder's whole current text as the search value, so the full
            // contents are swapped for the new text. States with no case here, such as kWorking,
            // leave the text as it is, but the notifications still fire.
            switch (_workState)
            {
                case SubtitleWorkState.kSuspend:
                    _originSuspendTxt.Replace(_originSuspendTxt.ToString(), suspendOriginTxt);
                    _translationSuspendTxt.Replace(_translationSuspendTxt.ToString(), suspendTranslationTxt);
                    break;
                case SubtitleWorkState.kListening:
                    _originSuspendTxt.Replace(_originSuspendTxt.ToString(), listeningOriginTxt);
                    _translationSuspendTxt.Replace(_translationSuspendTxt.ToString(), listeningTranslationTxt);
                    break;
                case SubtitleWorkState.kNetError:
                    _originSuspendTxt.Replace(_originSuspendTxt.ToString(), netErrorOriginTxt);
                    _translationSuspendTxt.Replace(_translationSuspendTxt.ToString(), netErrorTranslationTxt);
                    break;
                case SubtitleWorkState.kMicError:
                    _originSuspendTxt.Replace(_originSuspendTxt.ToString(), micErrorOriginTxt);
                    _translationSuspendTxt.Replace(_translationSuspendTxt.ToString(), micErrorTranslationTxt);
                    break;
            }

            OnPropertyChanged("OriginSuspendTxt");
            OnPropertyChanged("TranslationSuspendTxt");
        }

        public bool ExportEnable
        {
            get => _exportEnable;
            set => this.Set(ref _exportEnable, value);
        }

        /// <summary>
        /// Archives one finished original sentence and stamps it with the elapsed time. Empty input
        /// is ignored.
        /// </summary>
        public void SaveNewOriginalTxt(string newValue)
        {
            LogHelper.Debug(tag, "SetPreOriginalTxt:" + newValue);
            if (newValue.Length > 0)
            {
                // Example: the pending buffer holds 2100 characters (over 2048) and the current
                // chunk holds 4200 (over 4096). The index moves up by one and the new chunk starts
                // as a copy of the pending text and times. If the chunk holds 4096 or fewer, the
                // pending buffers are cleared and the same chunk keeps growing.
                if (newSavedOriginalTxt.Length > maxSubtitleChunkLength)
                {
                    if (preOriginTxts[subtitleIndex].Length > (maxSubtitleChunkLength * 2))
                    {
                        subtitleIndex++;
                        preOriginTxts.Add(new StringBuilder(newSavedOriginalTxt.ToString()));
                        // The translation chunk rolls over together with the original, and only
                        // the original's lengths decide when.
                        preTranslationTxts.Add(new StringBuilder(newSavedTranslationTxt.ToString()));
                        timeTipLists.Add(new List<string>());
                        // The new list is empty, so Concat just copies the pending time stamps
                        // into it.
                        timeTipLists[subtitleIndex] = timeTipLists[subtitleIndex].Concat(newSavedTimeTipList).ToList();
                    }
                    newSavedOriginalTxt.Clear();
                    newSavedTranslationTxt.Clear();
                    newSavedTimeTipList.Clear();
                }
                // The sentence goes to the chunk chosen above, which may be the new one.
                preOriginTxts[subtitleIndex].Append(newValue.Replace(suffix, ""));
                newSavedOriginalTxt.Append(newValue.Replace(suffix, ""));
                TimeSpan timeDiff = DateTime.Now - startTime;
                
                // Example: 1 h 5 min 3 s gives "01:05:03", and 5 min 3 s gives "05:03".
                if (timeDiff.Hours > 0)
                {
                    timeTipLists[subtitleIndex].Add(timeDiff.ToString(@"hh\:mm\:ss"));
                    newSavedTimeTipList.Add(timeDiff.ToString(@"hh\:mm\:ss"));
                }
                else
                {
                    timeTipLists[subtitleIndex].Add(timeDiff.ToString(@"mm\:ss"));
                    newSavedTimeTipList.Add(timeDiff.ToString(@"mm\:ss"));
                }
                
                OnPropertyChanged("PreOriginalTxt");
                OnPropertyChanged("TimeTipLists");
                OnPropertyChanged("PreOriginTxts");
            }
        }

        /// <summary>
        /// Appends translated text to the current chunk. There is no rollover check and no time
        /// stamp, so chunking and timing follow the original text only.
        /// </summary>
        public void SaveNewTranslationTxt(string newValue)
        {
            LogHelper.Debug(tag, "SetPreTranslationTxt:" + newValue);
            if (newValue.Length > 0)
            {
                preTranslationTxts[subtitleIndex].Append(newValue.Replace(suffix, ""));
                newSavedTranslationTxt.Append(newValue.Replace(suffix, ""));
                OnPropertyChanged("PreTranslationTxt");
                OnPropertyChanged("PreTranslationTxts");
            }
        }

        /// <summary>
        /// The work state follows the live original: text sets kWorking and empty text sets
        /// kSuspend. The suffix is added only to text that is not empty.
        /// </summary>
        public void SetNewOriginalTxt(string newValue)
        {
            if (newValue.Length > 0)
            {
                _newOriginalTxt = newValue + suffix;
                WorkState = SubtitleWorkState.kWorking;
            }
            else
            {
                _newOriginalTxt = "";
                LogHelper.Info(tag, "SubtitleWorkState.kSuspend");
                WorkState = SubtitleWorkState.kSuspend;
            }
            OnPropertyChanged("NewOriginalTxt");
        }

        /// <summary>
        /// Unlike the original, translated text leaves WorkState unchanged.
        /// </summary>
        public void SetNewTranslationTxt(string newValue)
        {
            if (newValue.Length > 0)
            {
                _newTranslationTxt = newValue + suffix;
            }
            else
            {
                _newTranslationTxt = "";
            }
            OnPropertyChanged("NewTranslationTxt");
        }


        /// <summary>
        /// A true setEN_US selects English. The suspend texts are swapped so that the original side
        /// uses the spoken language and the translation side uses the other one.
        /// </summary>
        private void SetZhOrEn(bool setEN_US)
        {
            LogHelper.Info(tag, $"SetZhOrEn-en:{setEN_US}");
            if (setEN_US)
            {
                ZoneLanguage = DllHelper.LanguageType.kEnus;
                InterfaceManager.GetInstance().BusinessFunction.AudioLanguageSet(DllHelper.LanguageType.kEnus);
                LanguageTxt = ResourcesManager.ResourcesManager.Resources("LanguageEn");
                suspendOriginTxt = ResourcesManager.ResourcesManager.Resources("SuspendTxtEn");
                suspendTranslationTxt = ResourcesManager.ResourcesManager.Resources("SuspendTxtZh");
            }
            else
            {
                ZoneLanguage = DllHelper.LanguageType.kZhcn;
                InterfaceManager.GetInstance().BusinessFunction.AudioLanguageSet(DllHelper.LanguageType.kZhcn);
                LanguageTxt = ResourcesManager.ResourcesManager.Resources("LanguageZh");
                suspendOriginTxt = ResourcesManager.ResourcesManager.Resources("SuspendTxtZh");
                suspendTranslationTxt = ResourcesManager.ResourcesManager.Resources("SuspendTxtEn");
            }
            // The listening texts are rebuilt for the current source before the refresh, so the
            // placeholder shown is correct at once.
            SetListeningTxt(funcType, !setEN_US);
            RefreshViewInfo();
        }
        
        private void SetHideOriginOrShowBothZone(bool hideOrigin)
        {
            LogHelper.Info(tag, $"SetHideOriginOrShowBothZone-hide:{hideOrigin}");
            if (hideOrigin)
            {
                // Both branches set only ZoneType and its label, and IsTranslationChecked does not
                // change.
                ZoneType = SubtitleZoneType.kOnlyShowTranslationZone;
                ZoneTypeTxt = ResourcesManager.ResourcesManager.Resources("HideOriginTxt");
            }
            else
            {
                ZoneType = SubtitleZoneType.kShowBotnZones;
                ZoneTypeTxt = ResourcesManager.ResourcesManager.Resources("ShowBothLanguage");
            }
        }
        
        /// <summary>
        /// 设置音源
        /// </summary>
        /// <param name="type">音源类型</param>
        private void SetAudioSource(DllHelper.FuncType type)
        {
            LogHelper.Info(tag, $"SetAudioSource-FuncType:{type},checked:true");
            funcType = type;
            switch (type)
            {
                case DllHelper.FuncType.MicCapture:
                    AudioSourceTxt = ResourcesManager.ResourcesManager.Resources("AudioMicrophone");
                    break;
                case DllHelper.FuncType.SpeakerCapture:
                    AudioSourceTxt = ResourcesManager.ResourcesManager.Resources("AudioSystem");
                    break;
                case DllHelper.FuncType.MixCapture:
                    AudioSourceTxt = ResourcesManager.ResourcesManager.Resources("AudioMix");
                    break;
            }
            SetListeningTxt(type, _zhChecked);
            RefreshViewInfo();
            InterfaceManager.GetInstance().BusinessFunction.AudioSourceSet(funcType);
            
        }
        
        /// <summary>
        /// Picks the listening text pair for the source. For Chinese the original side gets the Zh
        /// text and the translation side the En text. The pair is reversed for English.
        /// </summary>
        private void SetListeningTxt(DllHelper.FuncType type, bool zhChecked)
        {
            LogHelper.Info(tag, $"SetListeningTxt-FuncType:{type},zhChecked:{zhChecked}");
            switch (type)
            {
                case DllHelper.FuncType.MicCapture:
                    if (zhChecked)
                    {
                        listeningOriginTxt = ResourcesManager.ResourcesManager.Resources("ListeningTxtZhMic");
                        listeningTranslationTxt = ResourcesManager.ResourcesManager.Resources("ListeningTxtEnMic");
                    }
                    else
                    {
                        listeningOriginTxt = ResourcesManager.ResourcesManager.Resources("ListeningTxtEnMic");
                        listeningTranslationTxt = ResourcesManager.ResourcesManager.Resources("ListeningTxtZhMic");
                    }
                    break;
                case DllHelper.FuncType.SpeakerCapture:
                    if (zhChecked)
                    {
                        listeningOriginTxt = ResourcesManager.ResourcesManager.Resources("ListeningTxtZhSystem");
                        listeningTranslationTxt = ResourcesManager.ResourcesManager.Resources("ListeningTxtEnSystem");
                    }
                    else
                    {
                        listeningOriginTxt = ResourcesManager.ResourcesManager.Resources("ListeningTxtEnSystem");
                        listeningTranslationTxt = ResourcesManager.ResourcesManager.Resources("ListeningTxtZhSystem");
                    }
                    break;
                case DllHelper.FuncType.MixCapture:
                    if (zhChecked)
                    {
                        listeningOriginTxt = ResourcesManager.ResourcesManager.Resources("ListeningTxtZhMix");
                        listeningTranslationTxt = ResourcesManager.ResourcesManager.Resources("ListeningTxtEnMix");
                    }
                    else
                    {
                        listeningOriginTxt = ResourcesManager.ResourcesManager.Resources("ListeningTxtEnMix");
                        listeningTranslationTxt = ResourcesManager.ResourcesManager.Resources("ListeningTxtZhMix");
                    }
                    break;
            }
        }

        /// <summary>
        /// Steps up by 2 and then holds. Example: 18/30 becomes 20/32, and a second press leaves
        /// 20/32.
        /// </summary>
        public ICommand HigherFontsizeBtnCommand => new ButtonCommand(o =>
        {
            ZoneFontSize = ZoneFontSize == 20 ? 20 : (ZoneFontSize + 2);
            ZoneLineHeight = ZoneLineHeight == 32 ? 32 : (ZoneLineHeight + 2);
        });

        /// <summary>
        /// Steps down by 2 and then holds at 16/28. A new command object is built on each get.
        /// </summary>
        public ICommand LowerFontsizeBtnCommand => new ButtonCommand((o) =>
        {
            ZoneFontSize = ZoneFontSize == 16 ? 16 : (ZoneFontSize - 2);
            ZoneLineHeight = ZoneLineHeight == 28 ? 28 : (ZoneLineHeight - 2);
        });

        /// <summary>
        /// The work runs on the UI dispatcher queue, so watcher and network callbacks on other
        /// threads can call this method. A privacy check comes first, and CheckWorkCondition runs
        /// only when access is Allowed.
        /// </summary>
        public void StartSubtitleWork()
        {
            LogHelper.Info(tag, $"StartSubtitleWork");
            UIManager.GetInstance().UIDispatcherQueue.TryEnqueue(async () =>
            {
                if (CheckMicrophonePrivary())
                {
                    CheckWorkCondition();
                }
                else
                {
                    // Capture is suspended on a worker thread while the warning dialog is shown.
                    Task.Factory.StartNew(() =>
                    {
                        LogHelper.Info(tag, $"CheckMicrophonePrivary Failed.CaptureSuspend.");
                        InterfaceManager.GetInstance().BusinessFunction.CaptureSuspend();
                    });
                    // One dialog callback repeats the whole check, and the other sets kMicError so
                    // that the error placeholder is shown.
                    InterfaceManager.GetInstance().UIFunction.ShowContentDialog(ContentDialogManager.ContentDialogType.MicroPhoneWarning, null, () =>
                    {
                        StartSubtitleWork();
                    }, () =>
                    {
                        WorkState = SubtitleWorkState.kMicError;
                    });
                }
            });
        }
        
        /// <summary>
        /// Detaches the network, device and privacy watchers.
        /// </summary>
        public void UnRegisterHandler()
        {
            UnRegisterNetworkHandler();
            UnRegisterMicrophoneHandler();
            UnRegisterMicrophonePrivacyHandler();
        }
        
        /// <summary>
        /// Runs on a worker thread, checking the network first and then the devices. Each failure
        /// suspends capture and posts a dialog to the UI queue, and its retry callback reruns this
        /// method without the privacy check.
        /// </summary>
        private void CheckWorkCondition()
        {
            Task.Factory.StartNew(async () =>
            {
                LogHelper.Info(tag, "CheckWorkCondition");
                if (!CheckNetStatus())
                {
                    LogHelper.Info(tag, $"CheckNetStatus Failed.CaptureSuspend.");
                    InterfaceManager.GetInstance().BusinessFunction.CaptureSuspend();
                    UIManager.GetInstance().UIDispatcherQueue.TryEnqueue(async () =>
                    {
                        InterfaceManager.GetInstance().UIFunction.ShowContentDialog(ContentDialogManager.ContentDialogType.NetworkWarning, null, () =>
                        {
                            CheckWorkCondition();
                        }, () =>
                        {
                            WorkState = SubtitleWorkState.kNetError;
                        });
                    });
                    return;
                }

                // Needs at least one audio capture device, whatever the chosen source is.
                if (!await CheckMicStatus())
                {
                    LogHelper.Info(tag, $"CheckMicStatus Failed.CaptureSuspend.");
                    InterfaceManager.GetInstance().BusinessFunction.CaptureSuspend();
                    UIManager.GetInstance().UIDispatcherQueue.TryEnqueue(async () =>
                    {
                        InterfaceManager.GetInstance().UIFunction.ShowContentDialog(ContentDialogManager.ContentDialogType.MicroPhoneWarning, null, () =>
                        {
                            CheckWorkCondition();
                        }, () =>
                        {
                            WorkState = SubtitleWorkState.kMicError;
                        });
                    });
                    return;
                }

                // When CaptureStart succeeds, the watchers are registered on the UI queue. Each
                // later flip in network, device or privacy state then starts the checks again.
                if (InterfaceManager.GetInstance().BusinessFunction.CaptureStart(funcType))
                {
                    LogHelper.Info(tag, $"CheckWorkCondition OK.CaptureStart,func-type:{funcType}");
                    UIManager.GetInstance().UIDispatcherQueue.TryEnqueue(async () =>
                    {
                        RegisterMicrophoneHandler();
                        RegisterNetworkHandler();
                        RegisterMicrophonePrivacyHandler();
                    });
                }
                else
                {
                    // When CaptureStart returns false, CaptureResume is tried. If that succeeds,
                    // the records of both warning dialogs are cleared.
                    if (InterfaceManager.GetInstance().BusinessFunction.CaptureResume())
                    {
                        UIManager.GetInstance().UIDispatcherQueue.TryEnqueue(async () =>
                        {
                            ContentDialogManager.GetInstance().ClearDialogRecord(ContentDialogManager.ContentDialogType.NetworkWarning, true);
                            ContentDialogManager.GetInstance().ClearDialogRecord(ContentDialogManager.ContentDialogType.MicroPhoneWarning, true);
                        });
                        LogHelper.Info(tag, $"CheckWorkCondition OK.CaptureResume,func-type:{funcType}");
                    }
                }
            });
        }
        
        /// <summary>
        /// 通过获取麦克风设备，检查是否有麦克风设备接入，来确定当前的麦克风状态
        /// 由于文档说范例中Privacy的方式只能禁止麦克风访问，但无法检测到麦克风访问状态，故不采用该方式（经测试拒绝麦克风权限后并不会得到审权限）
        /// </summary>
        /// <returns>麦克风是否正常挂载（true:是）</returns>
        private async Task<bool> CheckMicStatus()
        {
            // Any audio capture device counts as available.
            var deivceList = await DeviceInformation.FindAllAsync(DeviceClass.AudioCapture);
            return deivceList.Any();
        }

        private bool CheckNetStatus()
        {
            ConnectionProfile connectionProfile = NetworkInformation.GetInternetConnectionProfile();
            // Connected means a profile exists and it reports full InternetAccess. A local-only
            // connection counts as disconnected.
            isNetConnected = connectionProfile != null && connectionProfile.GetNetworkConnectivityLevel() == NetworkConnectivityLevel.InternetAccess;
            return isNetConnected;
        }

        /// <summary>
        /// 注册网络变化回调
        /// </summary>
        private void RegisterNetworkHandler()
        {
            // Sets the baseline to true whenever any profile exists. This is looser than
            // CheckNetStatus, so a later event on a profile without InternetAccess counts as a
            // change.
            NetworkInformation.NetworkStatusChanged += OnNetworkStatusChanged;
            ConnectionProfile connectionProfile = NetworkInformation.GetInternetConnectionProfile();
            isNetConnected = connectionProfile != null;
        }
        
        private void UnRegisterNetworkHandler()
        {
            NetworkInformation.NetworkStatusChanged -= OnNetworkStatusChanged;
        }
        
        /// <summary>
        /// Recomputes the state with the strict InternetAccess rule. Any flip, whether up or down,
        /// restarts the checks. After a loss, that path leads to the network warning dialog.
        /// </summary>
        private void OnNetworkStatusChanged(object sender)
        {
            LogHelper.Info(tag, "OnNetworkStatusChanged");
            ConnectionProfile connectionProfile = NetworkInformation.GetInternetConnectionProfile();
            bool netStatus = isNetConnected;
            isNetConnected = connectionProfile != null && connectionProfile.GetNetworkConnectivityLevel() == NetworkConnectivityLevel.InternetAccess;
            //网络状态改变时，重新检测状态启动Seg
            if (netStatus != isNetConnected)
            {
                LogHelper.Info(tag, "OnNetworkStatusChanged-Check and Restart");
                StartSubtitleWork();
            }
        }

        /// <summary>
        /// 注册麦克风热插拔变化回调
        /// </summary>
        private async void RegisterMicrophoneHandler()
        {
            captureDeviceWatcher.Added += OnCaptureDeviceAdded;
            captureDeviceWatcher.Removed += OnCaptureDeviceRemoved;
            captureDeviceWatcher.Updated += OnCaptureDeviceUpdated;

            //初始化isMicAvailable
            var deviceCollection = await DeviceInformation.FindAllAsync(DeviceClass.AudioCapture);
            isMicAvailable = deviceCollection.Any();
            
            //检测麦克风设备是否可用
            if (DeviceWatcherStatus.Stopped == captureDeviceWatcher.Status ||
                DeviceWatcherStatus.Created == captureDeviceWatcher.Status ||
                DeviceWatcherStatus.Aborted == captureDeviceWatcher.Status)
            {
                captureDeviceWatcher.Start();
            }
            
        }

        /// <summary>
        /// 取消注册麦克风变化回调
        /// </summary>
        private void UnRegisterMicrophoneHandler()
        {
            // The watcher is stopped, and its handlers are detached, only when it is in one of
            // these states. In any other state the subscriptions remain.
            if (DeviceWatcherStatus.Started == captureDeviceWatcher.Status || DeviceWatcherStatus.EnumerationCompleted == captureDeviceWatcher.Status ||
                DeviceWatcherStatus.Aborted == captureDeviceWatcher.Status)
            {
                captureDeviceWatcher.Stop();
                captureDeviceWatcher.Added -= OnCaptureDeviceAdded;
                captureDeviceWatcher.Removed -= OnCaptureDeviceRemoved;
                captureDeviceWatcher.Updated -= OnCaptureDeviceUpdated;
            }
        }

        /// <summary>
        /// The added, removed and updated events all lead to the same full recount of devices.
        /// </summary>
        private async void OnCaptureDeviceAdded(DeviceWatcher sender, DeviceInformation args)
        {
            await OnAudioCaptureDevicesChangedAsync();
        }

        private async void OnCaptureDeviceRemoved(DeviceWatcher sender, DeviceInformationUpdate args)
        {
            await OnAudioCaptureDevicesChangedAsync();
        }

        private async void OnCaptureDeviceUpdated(DeviceWatcher sender, DeviceInformationUpdate args)
        {
            await OnAudioCaptureDevicesChangedAsync();
        }
        
        /// <summary>
        /// Compares the new device count with the last known availability. Only a change from some
        /// devices to none, or from none to some, calls StartSubtitleWork.
        /// </summary>
        private async Task OnAudioCaptureDevicesChangedAsync()
        {
            LogHelper.Info(tag, "OnAudioCaptureDevicesChangedAsync");
            var devices = await DeviceInformation.FindAllAsync(DeviceClass.AudioCapture);
            var isMicChanged = isMicAvailable;
            isMicAvailable = devices.Any();
            //麦克风状态改变时，重新检测状态启动Seg
            if (isMicChanged != isMicAvailable)
            {
                LogHelper.Info(tag, "OnAudioCaptureDevicesChangedAsync-Check and Restart");
                StartSubtitleWork();
            }
        }

        private bool CheckMicrophonePrivary()
        {
            // Only Allowed counts as access. Every other status is treated as denied.
            isMicPrivaryAvailable = MicrophoneCapability.CheckAccess() == AppCapabilityAccessStatus.Allowed;
            return isMicPrivaryAvailable;
        }

        private void RegisterMicrophonePrivacyHandler()
        {
            // Attached once capture has started, and detached in UnRegisterHandler.
            MicrophoneCapability.AccessChanged += OnMicrophonePrivacyChanged;
        }

        private void UnRegisterMicrophonePrivacyHandler()
        {
            MicrophoneCapability.AccessChanged -= OnMicrophonePrivacyChanged;
        }

        private void OnMicrophonePrivacyChanged(AppCapability capability, AppCapabilityAccessChangedEventArgs args)
        {
            LogHelper.Info(tag, "OnMicrophonePrivacyChanged");
            // The comparison and update of isMicPrivaryAvailable run on the UI queue, the same
            // queue StartSubtitleWork uses for its own privacy check.
            UIManager.GetInstance().UIDispatcherQueue.TryEnqueue(() =>
            {
                var microphonePrivary = isMicPrivaryAvailable;
                isMicPrivaryAvailable = capability.CheckAccess() == AppCapabilityAccessStatus.Allowed;
                //麦克风状态改变时，重新检测状态启动Seg
                if (microphonePrivary != isMicPrivaryAvailable)
                {
                    LogHelper.Info(tag, "OnMicrophonePrivacyChanged-Check and Restart");
                    StartSubtitleWork();
                }
                
            });
        }
    }
}
