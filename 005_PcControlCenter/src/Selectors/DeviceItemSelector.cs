/*
 * Chooses the list item template for a device from its CurDeviceType, using templates assigned in
 * XAML. Car shares the phone template. Any item that is not a DeviceModel, an unlisted device
 * type, or a container that is not a FrameworkElement yields null.
 */
using CommunityToolkit.Mvvm.Input;
using Microsoft.UI;
using Microsoft.UI.Composition;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Hosting;
using static PcControlCenter.Helper.EnumDefinition;
using PcControlCenter.Model.DeviceModels;
using PcControlCenter.Models.ToastModels;
using PcControlCenter.ViewModels;
using System.Numerics;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.System;
using Windows.UI.Popups;
using WinRT.Interop;
using static System.Net.Mime.MediaTypeNames;

namespace PcControlCenter.Selectors
{
    public class DeviceItemSelector : DataTemplateSelector
    {
        public DataTemplate EarphoneDataTemplate { get; set; }
        public DataTemplate PadDataTemplate { get; set; }
        public DataTemplate PhoneDataTemplate { get; set; }
        public DataTemplate TVDataTemplate { get; set; }
        public DataTemplate CameraDataTemplate { get; set; }
        public DataTemplate MoreDataTemplate { get; set; }

        protected override DataTemplate SelectTemplateCore(object item, DependencyObject container)
        {
            // The is-check also rules out null, since a null item is never a DeviceModel; the
            // other checks must all pass before the switch runs.
            if (container as FrameworkElement != null && item != null && item is DeviceModel)
            {
                switch ((item as DeviceModel).CurDeviceType)
                {
                    case DeviceType.Earphone:
                        return EarphoneDataTemplate;
                    case DeviceType.Pad:
                        return PadDataTemplate;
                    case DeviceType.Phone:
                        return PhoneDataTemplate;
                    case DeviceType.TV:
                        return TVDataTemplate;
                    case DeviceType.More:
                        return MoreDataTemplate;
                    // Cars have no template of their own and reuse the phone layout.
                    case DeviceType.Car:
                        return PhoneDataTemplate;
                    case DeviceType.Camera:
                        return CameraDataTemplate;
                }
            }

            // Reached for failed checks and for DeviceType values without a case, e.g. any type
            // outside the seven listed.
            return null;
        }
    }
}
