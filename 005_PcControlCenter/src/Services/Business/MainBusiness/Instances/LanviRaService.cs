/*
 * Drives the LanviRa feature from the control center: it opens the feature's window, syncs its
 * on/off status with the host and updates the function button. The window command works through a
 * LanviRaUIService resolved once from the IoC container. It reuses an existing window, or creates
 * one whose Closed handler reports usage, clears the shared window state and publishes a
 * LanviRaWindowBusiness message. OpenLanviRa first publishes a status message built from the
 * caller's source, then updates the button. A one-second timer started on each open reports page
 * exposure when it ticks.
 */
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.UI.Xaml;
using PcControlCenter.EventMessage;
using PcControlCenter.Helper;
using PcControlCenter.Services.Business.MainBusiness.Interfaces;
using PcControlCenter.Services.UI.MainView.Instances;
using PcControlCenter.Services.UI.MainView.Interfaces;
using PcControlCenter.window.LanviRaWindow;
using PcManagerSharedLib;
using System.Collections.Generic;
using System.Text.Json;
using System.Windows.Input;

namespace PcControlCenter.Services.Business.MainBusiness.Instances
{
    public class LanviRaService : ILanviRaService
    {
        /// <summary>
        /// The as-cast yields null when the registered ILanviRaUIService isn't a LanviRaUIService.
        /// The window command checks for that case and then does nothing.
        /// </summary>
        private LanviRaUIService _lanviRaUIService = IocHelper.Services.GetService<ILanviRaUIService>() as LanviRaUIService;

        /// <summary>
        /// Acts as a one-shot delay: OnClickTimerTick stops the timer on its first tick, so
        /// exposure is reported about one second after the window is opened.
        /// </summary>
        private DispatcherTimer _clickTimer = new DispatcherTimer();

        public LanviRaService()
        {
            _clickTimer.Interval = System.TimeSpan.FromMilliseconds(1000);
            _clickTimer.Tick += OnClickTimerTick;
        }

        ICommand ILanviRaService.OpenLanviRaWindowCommand
        {
            get
            {
                // A new RelayCommand is built on each property read. Its parameter is a resource
                // key prefix, and the "{obj}/Text" string becomes both the tracking source and the
                // page view model's Source.
                return new CommunityToolkit.Mvvm.Input.RelayCommand<object>((obj) =>
                {
                    UIDispathHelper.TryEnqueue(() =>
                    {
                        if (_lanviRaUIService != null)
                        {
                            _lanviRaUIService.OneTrack.Source = ResourcesHelper.Resources($"{obj}/Text");
                            _clickTimer.Start();
                            if (_lanviRaUIService.DropFromControlCenterWindow != null)
                            {
                                // When a window already exists, both drop pages switch to the
                                // device list if any devices are known and to the searching page
                                // otherwise. The window is then reactivated instead of recreated.
                                if (_lanviRaUIService.dropContorlCenterPageVM.DropDevices.Count > 0)
                                {
                                    _lanviRaUIService.SetCurFromControlCenterDropPage(EnumDefinition.LanviRaFromControlCenterPageStatus.DeviceList);
                                    _lanviRaUIService.SetCurFromMenuDropPage(EnumDefinition.LanviRaFromMenuPageStatus.DeviceList);
                                }
                                else
                                {
                                    _lanviRaUIService.SetCurFromControlCenterDropPage(EnumDefinition.LanviRaFromControlCenterPageStatus.DeviceSearching);
                                    _lanviRaUIService.SetCurFromMenuDropPage(EnumDefinition.LanviRaFromMenuPageStatus.DeviceSearching);

                                }
                                _lanviRaUIService.DropFromControlCenterWindow.ShowActivated();
                                _lanviRaUIService.dropContorlCenterPageVM.Source = ResourcesHelper.Resources($"{obj}/Text");
                                return;
                            }
                            // A newly created window keeps its pages' current status, because only
                            // the reuse path above sets them.
                            _lanviRaUIService.DropFromControlCenterWindow = new LanviRaFromControlCenterWindow();
                            _lanviRaUIService.DropFromControlCenterWindow.ShowActivated();
                            _lanviRaUIService.dropContorlCenterPageVM.Source = ResourcesHelper.Resources($"{obj}/Text");

                            // On close, the page's PC, phone and pad transfer counts are reported.
                            // The window reference and task-list handle are then cleared so the
                            // next command creates a fresh window.
                            _lanviRaUIService.DropFromControlCenterWindow.Closed += (s, e) =>
                            {
                                _lanviRaUIService.OneTrack.OnLeaveLanviRaFuncPage(_lanviRaUIService.dropContorlCenterPageVM.TransporttablePcQuantity, _lanviRaUIService.dropContorlCenterPageVM.TransporttablePhoneQuantity, _lanviRaUIService.dropContorlCenterPageVM.TransporttablePadQuantity, _lanviRaUIService.OneTrack.Source);
                                _lanviRaUIService.DropFromControlCenterWindow = null;
                                _lanviRaUIService.LanviRaTaskListWindowHandle = System.IntPtr.Zero;
                                CommonBusinessMessage _comamssage = new CommonBusinessMessage
                                {
                                    CurBusinessType = CommonBusinessMessage.BusinessType.LanviRaWindowBusiness
                                };
                                WeakReferenceMessenger.Default.Send(_comamssage, CommonBusinessMessage.MessageToke);
                            };
                        }
                    });
                });
            }
        }

        void ILanviRaService.OpenLanviRa(bool open, EnumDefinition.Source source, int lastmidropstatus)
        {
            // GetControlCenterMethod throws for any source other than ControlCenter and Client, so
            // in that case no message is sent.
            SyncLanviRaStatusBetweenControlCenterAndSettingPage(open, GetControlCenterMethod(source), lastmidropstatus);
            // The button is left untouched when lastmidropstatus equals OnlySameAccountDevice. For
            // any other value it follows open.
            if (lastmidropstatus != System.Convert.ToInt32(EnumDefinition.LanviRaSettintPageStatus.OnlySameAccountDevice))
            {
                UpdateLanviRaStatus(open);
            }

        }

        private void OnClickTimerTick(object sender, object e)
        {
            _clickTimer.Stop();
            _lanviRaUIService.OneTrack.OnExposeLanviRaFuncPage(_lanviRaUIService.OneTrack.Source);
            LogDebug("-->OneTrack.OnExposeLanviRaFuncPage Source:" + _lanviRaUIService.OneTrack.Source);
        }


        /// <summary>
        /// Builds the JSON params for the chosen method: control_center_status carries open, and
        /// status carries curmidropstatus. For example, a Client source with curmidropstatus 2
        /// sends method set_lanvira_status with Params {"status":2}. Any other method sends an
        /// empty object.
        /// </summary>
        private void SyncLanviRaStatusBetweenControlCenterAndSettingPage(bool open, string method, int curmidropstatus)
        {
            Dictionary<string, object> _dictParams = new Dictionary<string, object>();
            switch (method)
            {
                case "set_lanvira_control_center_status":
                    _dictParams["control_center_status"] = open;
                    break;
                case "set_lanvira_status":
                    _dictParams["status"] = curmidropstatus;
                    break;
                default:
                    break;
            }
            string json = JsonSerializer.Serialize(_dictParams);
            var jsmessage = new JsPcControlMessage
            {
                Id = ControlCenterMethodDefine.PcControlQueryId,
                Method = method,
                Params = json
            };
            string jsonString = JsonSerializer.Serialize(jsmessage);
            // 序列化msg
            var comamssage = new CommonBusinessMessage
            {
                CurBusinessType = CommonBusinessMessage.BusinessType.LanviRaStatusBussiness,
                Param = jsonString
            };
            WeakReferenceMessenger.Default.Send(comamssage, CommonBusinessMessage.MessageToke);
        }

        private string GetControlCenterMethod(EnumDefinition.Source source)
        {
            string method;
            switch (source)
            {
                case EnumDefinition.Source.ControlCenter:
                    method = "set_lanvira_control_center_status";
                    break;
                case EnumDefinition.Source.Client:
                    method = "set_lanvira_status";
                    break;
                default:
                    throw new System.ArgumentException("Invalid source value", nameof(source));
            }
            return method;
        }

        public void UpdateLanviRaStatus(bool open)
        {
            // Opening marks the LanviRa function button opened. Closing marks it closed and also
            // cancels any pending task-tip popup.
            if (open)
            {
                (IocHelper.Services.GetService<IMainControlService>() as IMainControlService).SetFunctionButtonOpened(EnumDefinition.FunctionType.LanviRa);
            }
            else
            {
                (IocHelper.Services.GetService<IMainControlService>() as IMainControlService).SetFunctionButtonClosed(EnumDefinition.FunctionType.LanviRa);
                _lanviRaUIService.CancelPopUpTaskTipWindow();
            }
        }

        private void LogDebug(string message)
        {
            LogHelper.LoggerInstance.Debug(PcManagerSharedLib.LogConsts.ControlCenter + "-->" + message);
        }
    }
}
