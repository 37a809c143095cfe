// STAND-IN for the SolleRa.CommonSpace wrappers of the SolleRa C++/CLI bridge: the native side
// reports and switches the PC's Wi-Fi/Bluetooth radios and passes on power events; here the
// radios are taken to be on (a repair switches them on and says so), and no power event arrives.
using System.Collections.Generic;

namespace SolleRa.CommonSpace
{
    /// <summary>The radio kinds; the code names them in several spellings.</summary>
    public enum HWRadioTypeWrapper
    {
        RADIO_WLAN,
        RADIO_BLUETOOTH,
        WIFI = RADIO_WLAN,
        RADIO_TYPE_WIFI = RADIO_WLAN,
        HWRadioType_WiFi = RADIO_WLAN,
        BLUETOOTH = RADIO_BLUETOOTH,
        HWRadioType_BlueTooth = RADIO_BLUETOOTH
    }

    public interface IHwRadioWrapperUI
    {
        void OnHWRadioStateChange(HWRadioTypeWrapper type, bool state);
        void OnRepairHWRadioFailed(HWRadioTypeWrapper type);
    }

    public interface ICommonWrapperUI
    {
        void OnPowerResume();
        void OnPowerSuspend();
    }

    public class HwRadioWrapper
    {
        private static readonly HwRadioWrapper _instance = new();
        private readonly Dictionary<HWRadioTypeWrapper, bool> _states = new()
        {
            [HWRadioTypeWrapper.RADIO_WLAN] = true,
            [HWRadioTypeWrapper.RADIO_BLUETOOTH] = true
        };
        private readonly List<IHwRadioWrapperUI> _uis = new();

        public static HwRadioWrapper GetInstance() => _instance;

        public void AddUI(IHwRadioWrapperUI ui) => _uis.Add(ui);

        public bool GetRadioState(HWRadioTypeWrapper type) => _states.TryGetValue(type, out bool on) && on;

        /// <summary>Switches every radio that is off on, and reports each change.</summary>
        public void HandleRepairHWRadio()
        {
            foreach (HWRadioTypeWrapper type in new[] { HWRadioTypeWrapper.RADIO_WLAN, HWRadioTypeWrapper.RADIO_BLUETOOTH })
            {
                if (!_states[type])
                {
                    _states[type] = true;
                    _uis.ForEach(ui => ui.OnHWRadioStateChange(type, true));
                }
            }
        }
    }

    public partial class CommonWrapper
    {
        private static readonly CommonWrapper _instance = new();
        private readonly List<ICommonWrapperUI> _uis = new();

        public static CommonWrapper GetInstance() => _instance;

        public void AddUI(ICommonWrapperUI ui) => _uis.Add(ui);
    }
}
