// STAND-IN for the SolleRa.CommonSpace wrappers of the SolleRa C++/CLI bridge: the native side
// reports and switches the PC's Wi-Fi/Bluetooth radios and passes on power events; here the
// radios are taken to be on (a repair has nothing to switch on), and no power event arrives.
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

        public static HwRadioWrapper GetInstance() => _instance;

        /// <summary>No radio changes state here, so no change is reported.</summary>
        public void AddUI(IHwRadioWrapperUI ui)
        {
        }

        public bool GetRadioState(HWRadioTypeWrapper type) => true;

        /// <summary>The radios are on, so there is nothing to switch on.</summary>
        public void HandleRepairHWRadio()
        {
        }
    }

    public class CommonWrapper
    {
        private static readonly CommonWrapper _instance = new();

        public static CommonWrapper GetInstance() => _instance;

        public void AddUI(ICommonWrapperUI ui)
        {
        }
    }
}
