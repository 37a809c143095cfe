/*
 * Asynchronous request message whose reply is an observable collection of DeviceModel items, with
 * static text equal to the class name.
 */
using CommunityToolkit.Mvvm.Messaging.Messages;
using PcControlCenter.Model.DeviceModels;
using System.Collections.ObjectModel;

namespace PcControlCenter.EventMessage
{
    public  class DeviceRequestMessage : AsyncRequestMessage<ObservableCollection<DeviceModel>>
    {
        public static string MessageToke = "DeviceRequestMessage";
    }
}
