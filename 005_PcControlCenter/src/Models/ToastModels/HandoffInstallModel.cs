/*
 * Toast for app installation during handoff. DownloadCommand toggles Paused and pauses or resumes
 * the download through CLRHandoffWrapper, and InstallStatus holds status text for display.
 */
using CommunityToolkit.Mvvm.Input;
using SolleRa;
using PcControlCenter.Helper;
using System.Windows.Input;
using static PcControlCenter.Helper.EnumDefinition;

namespace PcControlCenter.Models.ToastModels
{
    internal class HandoffInstallModel : ToastModel
    {
        public HandoffInstallModel()
        {
            NotifyType = NotifyToastType.HandoffInstallType;
        }

        private bool _paused;
        public bool Paused
        {
            get => _paused;
            // The setter is private, so only DownloadCommand can change the paused state.
            private set => SetProperty(ref _paused, value);
        }

        public ICommand DownloadCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    if (!Paused)
                    {
                        // The flag flips before the wrapper call, so if that call throws, Paused
                        // already shows the new state.
                        Paused = true;
                        CLRHandoffWrapper.GetInstance().PauseDownloadApp();
                    }
                    else
                    {
                        Paused = false;
                        CLRHandoffWrapper.GetInstance().ResumeDownloadApp();
                    }
                }
                );

            }
        }

        private string _installStatus;
        public string InstallStatus
        {
            get => _installStatus;
            set => SetProperty(ref _installStatus, value);
        }
    }
}
