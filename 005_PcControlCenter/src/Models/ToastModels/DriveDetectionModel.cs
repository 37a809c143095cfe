/*
 * Toast model typed as DriveDetectionType whose close action asks the toast UI service to close
 * this toast. It adds a bindable flag for the visibility of its buttons.
 */
using CommunityToolkit.Mvvm.Input;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.UI.Xaml.Data;
using PcControlCenter.Helper;
using PcControlCenter.Services.UI.MainView.Interfaces;

namespace PcControlCenter.Models.ToastModels
{
    public class DriveDetectionModel : ToastModel
    {
        /// <summary>
        /// The service is looked up once per instance, when the instance is constructed, and the
        /// close action then uses that reference.
        /// </summary>
        private INotifyToastUIService uiService = IocHelper.Services.GetService<INotifyToastUIService>();

        public DriveDetectionModel()
          : base()
        {
            NotifyType = EnumDefinition.NotifyToastType.DriveDetectionType;
            SetToastCloseAction(() =>
            {
                uiService.CloseToast(this);
            });
        }

        private bool _btnVisibility;
        public bool BtnVisibility
        {
            get => _btnVisibility;
            set => SetProperty(ref _btnVisibility, value);
        }
    }
}
