/*
 * Drives an update dialog through check, download and install. When the search model fails to
 * initialize, it shows a topmost modal dialog. The native update layer, wired up in Init, then
 * calls back in sequence: OnManualCheckUpdate requests the package, OnManualRequestPackege
 * installs it or reports a failed download, and OnInstallResult shows the outcome. Each step
 * updates the dialog state.
 */
using System.Windows;
using ZalteVel.Services.UI.Interface;
using MidaNor;
using ZalteVelSharedLib;
using ZalteVel.Views.CustomDialogs;

namespace ZalteVel.Services.UI.Instance
{
    public class UpdateService : IUpdateService, UpdateUICLRWrapper
    {
        private DialogWindow _update_dialog;

        public const int kAIAgent = 40;
        public const int kModelAISearch = 2001;

        public void Init()
        {
            UpdateBusinessCLRWrapper.GetInstance().SetCSUI(this);
        }

        public void HandleServiceStatus(SearchServiceStatus status)
        {
            // Only a failed start of the search model asks for an update, and an open dialog is reused.
            if (status != SearchServiceStatus.kModelInitFailed)
            {
                return;
            }
            Application.Current.Dispatcher.BeginInvoke(() =>
            {
                if (_update_dialog?.IsVisible == true)
                {
                    return;
                }
                // Because ShowDialog runs a nested message loop, later dispatcher callbacks still
                // run while the dialog is open and can update it.
                _update_dialog = new DialogWindow();
                _update_dialog.Topmost = true;
                _update_dialog?.ShowDialog();
            });
        }

        public void OnAutoInstallUpdate(int id, string version, string change_logs, bool can_skip)
        {

        }

        public void OnManualCheckTimeout(int id)
        {

        }

        /// <summary>
        /// Version, change logs and can_skip are ignored. The package is requested with the same id
        /// even when no dialog exists.
        /// </summary>
        public void OnManualCheckUpdate(int id, string version, string change_logs, bool can_skip)
        {
            _update_dialog?.SetLoadStatus();
            UpdateBusinessCLRWrapper.GetInstance().RequestPackege(id);
        }

        public void OnManualRequestPackege(int id, bool result)
        {
            // A package that failed to download is not installed.
            if (!result)
            {
                _update_dialog?.SetDownloadFailed();
                return;
            }
            _update_dialog?.SetInstallStatus();
            UpdateBusinessCLRWrapper.GetInstance().InstallPackege(id);
        }

        public void OnInstallResult(int id)
        {
            // Marks the end of the sequence on the dialog; the id is not used.
            _update_dialog?.SetInstallResult();
        }
    }
}
