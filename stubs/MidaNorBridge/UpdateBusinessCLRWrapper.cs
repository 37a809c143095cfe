// Stand-in for the search engine bridge's update client (native, talks to the update server).
// There is no update server here: a package request answers "not downloaded", and an install
// request answers with its result at once, each on the registered UI interface.
namespace MidaNor
{
    public class UpdateBusinessCLRWrapper
    {
        private static readonly UpdateBusinessCLRWrapper instance_ = new UpdateBusinessCLRWrapper();
        private UpdateUICLRWrapper ui_;

        public static UpdateBusinessCLRWrapper GetInstance()
        {
            return instance_;
        }

        public void SetCSUI(UpdateUICLRWrapper ui)
        {
            ui_ = ui;
        }

        public void RequestPackege(int id)
        {
            ui_?.OnManualRequestPackege(id, false);
        }

        public void InstallPackege(int id)
        {
            ui_?.OnInstallResult(id);
        }
    }
}
