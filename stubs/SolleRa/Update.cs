// STAND-IN for the update part of the SolleRa bridge: the native side asks the update server
// for a newer version, downloads and starts its installer, and reports through the registered
// UpdateUICLRWrapper. Here no update server answers: a check ends in the timeout callback, a
// package request fails, and there is no installer to start.
namespace SolleRa
{
    public abstract class UpdateUICLRWrapper
    {
        public abstract void OnAutoInstallUpdate(string version, string change_logs, bool can_skip);
        public abstract void OnManualCheckTimeout();
        public abstract void OnManualCheckUpdate(string version, string change_logs, bool can_skip);
        public abstract void OnManualRequestPackege(bool result, string path);
    }

    public class UpdateBusinessCLRWrapper
    {
        private static readonly UpdateBusinessCLRWrapper _instance = new();
        private UpdateUICLRWrapper _ui;

        public static UpdateBusinessCLRWrapper GetInstance() => _instance;

        public void SetUpdateUICLRWrapperPtr(UpdateUICLRWrapper ui) => _ui = ui;

        public void HandleCheckUpdateInfo() => _ui?.OnManualCheckTimeout();

        public void HandleRequestPackege() => _ui?.OnManualRequestPackege(false, string.Empty);

        public bool HandleInstallPackege() => false;
    }
}
