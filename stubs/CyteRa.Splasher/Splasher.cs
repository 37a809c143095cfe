// Stand-in for the CyteRa.Splasher splash-screen library, which is not available. The program only
// closes the splash once its page has loaded; nothing in this build shows one, so there is none to close.
namespace CyteRa
{
    public static class Splasher
    {
        public static void CloseSplash()
        {
        }
    }
}
