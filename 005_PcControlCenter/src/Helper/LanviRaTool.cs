using Microsoft.Extensions.DependencyInjection;
using PcControlCenter.Services.UI.MainView.Interfaces;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Windows.Storage;
using Windows.Storage.Pickers;
using WinRT.Interop;

namespace PcControlCenter.Helper
{
    public static class LanviRaTool
    {
        /// <summary>
        /// Lets the user pick the files to send, in a picker owned by the control center's send window.
        /// Cancelling the picker gives an empty list.
        /// </summary>
        public static async Task<IReadOnlyList<StorageFile>> GetPickFilesAsync()
        {
            var picker = new FileOpenPicker();
            picker.FileTypeFilter.Add("*");
            var window = IocHelper.Services.GetService<ILanviRaUIService>()?.DropFromControlCenterWindow;
            if (window != null)
            {
                InitializeWithWindow.Initialize(picker, WindowNative.GetWindowHandle(window));
            }
            return await picker.PickMultipleFilesAsync();
        }
    }
}
