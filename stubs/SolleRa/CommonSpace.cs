// STAND-IN for the SolleRa.CommonSpace wrappers of the SolleRa C++/CLI bridge: the native side
// switches the PC's Wi-Fi/Bluetooth radios on and restarts the background service; here the
// requests are taken and nothing else happens.
namespace SolleRa.CommonSpace
{
    public class HwRadioWrapper
    {
        private static readonly HwRadioWrapper _instance = new();

        public static HwRadioWrapper GetInstance() => _instance;

        public void HandleRepairHWRadio()
        {
        }
    }

    public class ServiceCheckerCLrWrapper
    {
        private static readonly ServiceCheckerCLrWrapper _instance = new();

        public static ServiceCheckerCLrWrapper GetInstance() => _instance;

        public void HandleRepairService()
        {
        }
    }
}
