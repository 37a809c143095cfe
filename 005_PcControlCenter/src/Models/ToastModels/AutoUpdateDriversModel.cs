/*
 * Drives automatic driver updating through a single lazily created instance. Each request is a
 * JsPcControlMessage with a method name and JSON parameters, serialised into a
 * CommonBusinessMessage and sent with WeakReferenceMessenger on CommonBusinessMessage.MessageToke
 * to the drive detection service. Scanning status goes to the web side through the same messenger.
 * The expected flow is StartScanDrivers, then GetDriversDetail once the scan reports completion,
 * then StartRepairDriver, then ResetComputerPopUp. Toast work is queued onto the UI thread, and
 * the restart toast's confirm button sends restart_machine.
 */
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.UI.Dispatching;
using Microsoft.UI.Xaml;
using PcControlCenter.EventMessage;
using PcControlCenter.Helper;
using PcControlCenter.Models.ToastModels;
using PcControlCenter.Services.UI.MainView.Interfaces;
using PcManagerSharedLib;
using System;
using System.Collections.Generic;
using System.Text.Json;
using static PcControlCenter.EventMessage.CommonBusinessMessage;

namespace PcControlCenter.Models.ToastModels
{
    public class AutoUpdateDriversModel
    {

        public static AutoUpdateDriversModel GetInstance() => _instance.Value;

        /// <summary>
        /// Lazy with only a factory uses thread-safe execution-and-publication mode, so concurrent
        /// first calls still get one shared instance.
        /// </summary>
        private static Lazy<AutoUpdateDriversModel> _instance = new Lazy<AutoUpdateDriversModel>(() =>
        {
            return new AutoUpdateDriversModel();
        });

        /// <summary>
        /// This initializer runs when the singleton is built. The toast UI service must already be
        /// registered by then, because GetService returns null for a missing service and the
        /// GenerateToastModel call would then throw.
        /// </summary>
        public IToastModel _resetComputerNotifyToastModel = IocHelper.Services.GetService<INotifyToastUIService>()
            .GenerateToastModel(EnumDefinition.NotifyToastType.DriveDetectionType);

        /// <summary>
        /// Holds the latest update-driver toast so the next UpdateDriverPopUp can close it before
        /// showing a new one.
        /// </summary>
        public DriveDetectionModel _updateDriverNotifyToastModel;

        /// <summary>
        /// 开始扫描驱动
        /// </summary>
        public void StartScanDrivers()
        {
            // Failures in the status report or the request are only logged, so callers never see
            // an exception from starting a scan.
            try
            {
                // 向web侧上报是否开始扫描驱动的结果
                PostRegisterScanDriverToWeb(true);
                SendRequest("scan_drivers");
            }
            catch (Exception e)
            {
                LogHelper.Debug(nameof(StartScanDrivers), $"e: {e.Message}");
            }
        }

        /// <summary>
        /// 获取驱动详情
        /// </summary>
        /// <param name="progress"></param>
        /// <param name="scanType"></param>
        public void GetDriversDetail(int progress, string scanType)
        {
            try
            {
                // Details are requested only when progress is exactly 100 and the scan type is
                // scan_end. Every other progress report is ignored.
                if (progress == 100 && scanType == "scan_end")
                {
                    SendRequest("get_drivers_detail");
                }
            }
            catch (Exception e)
            {
                LogHelper.Debug(nameof(GetDriversDetail), $"e: {e.Message}");
            }
        }

        /// <summary>
        /// 开始修复驱动
        /// </summary>
        /// <param name="hardwareIds"></param>
        public void StartRepairDriver(List<string> hardwareIds)
        {
            try
            {
                // The popup is only queued for the UI thread, so the repair request below may be
                // sent before the toast appears.
                UpdateDriverPopUp();
                SendRequest("repair_driver", hardwareIds);
            }
            catch (Exception e)
            {
                LogHelper.Debug(nameof(StartRepairDriver), $"e: {e.Message}");
            }
        }
        /// <summary>
        /// 重启电脑弹窗
        /// </summary>
        public void ResetComputerPopUp()
        {
            // 向web侧上报此时已是扫描完成状态
            PostRegisterScanDriverToWeb(false);
            ShowRestartMachinePopUp();
        }

        /// <summary>
        /// 重启电脑弹窗：修复完成，尽快重启电脑。
        /// </summary>
        public void ShowRestartMachinePopUp()
        {
            UIDispathHelper.TryEnqueue(() =>
            {
                // The shared restart toast is closed first and then refilled with text and
                // buttons, so repeated calls reuse one toast model.
                IocHelper.Services.GetService<INotifyToastUIService>().CloseToast(_resetComputerNotifyToastModel);
                var appIcon = new Uri("ms-appx:///Assets/NotifyIcon.ico");

                string title = ResourcesHelper.MainResources("RestartTitle");
                string content = ResourcesHelper.MainResources("RestartContent");
                string cancelBtn = ResourcesHelper.MainResources("RestartLaterLeftButton");
                string confirmBtn = ResourcesHelper.MainResources("RestartImmediatelyRightButton");

                _resetComputerNotifyToastModel.SetToastMain(title, content, appIcon, VerticalAlignment.Center);
                _resetComputerNotifyToastModel.SetToastButton(cancelBtn, confirmBtn, () =>
                {
                    // The left button runs the toast's own close action, if one is set, and sends
                    // nothing to the service.
                    _resetComputerNotifyToastModel.CloseBtnAction?.Invoke();
                }, () =>
                {
                    // Only the right button sends the restart request.
                    RestartMachine();
                });

                IocHelper.Services.GetService<INotifyToastUIService>().ShowCommonToast(_resetComputerNotifyToastModel);
            });
        }

        /// <summary>
        /// 更新驱动弹窗：扫描驱动中，请勿关闭软件。
        /// </summary>
        private void UpdateDriverPopUp()
        {
            UIDispathHelper.TryEnqueue(() =>
            {
                // 根据扫描结果刷新弹窗显示效果
                var appIcon = new Uri("ms-appx:///Assets/NotifyIcon.ico");

                string title = ResourcesHelper.MainResources("UpdateDriverTitle");
                string content = ResourcesHelper.MainResources("UpdateDriverContent");
                string confirmBtn = ResourcesHelper.MainResources("UpdateDriverRightButton");

                var notifyToastService = IocHelper.Services.GetService<INotifyToastUIService>();
                // Each call closes and drops the previous update toast, so at most one of these
                // toasts is held at a time.
                if (_updateDriverNotifyToastModel is not null)
                {
                    notifyToastService.CloseToast(_updateDriverNotifyToastModel);
                    _updateDriverNotifyToastModel = null;
                }
                _updateDriverNotifyToastModel = new DriveDetectionModel();

                _updateDriverNotifyToastModel.SetToastMain(title, content, appIcon, VerticalAlignment.Center);

                _updateDriverNotifyToastModel.BtnVisibility = false;
                _updateDriverNotifyToastModel.SetToastTimeout(3, false);
                notifyToastService.ShowCommonToast(_updateDriverNotifyToastModel);
            });
        }

        /// <summary>
        /// 向web侧上报是否开始扫描的结果
        /// </summary>
        public void PostRegisterScanDriverToWeb(bool result)
        {
            // The global scanning flag is updated before the message is sent, so handlers of the
            // message can read the new value.
            GlobalHelper.IsScanDriver = result;
            var commonBusinessMessage = new CommonBusinessMessage
            {
                CurBusinessType = BusinessType.PostToWebScanDriverStateService,
                Param = result ? "true" : "false"
            };
            CommunityToolkit.Mvvm.Messaging.WeakReferenceMessenger.Default.Send(commonBusinessMessage, CommonBusinessMessage.MessageToke);
        }

        /// <summary>
        /// Every request carries is_auto = true. Only repair_driver adds repair_all = false and the
        /// hardware id list, so for ["A","B"] the params become
        /// {"is_auto":true,"repair_all":false,"hardware_ids":["A","B"]}. Params holds that JSON as
        /// a string, so the outer serialisation nests it as an escaped string, and the message id
        /// is always 1.
        /// </summary>
        private void SendRequest(string methodName, List<string> hardwareIds = null)
        {
            var methodParam = new Dictionary<string, object>();
            methodParam["is_auto"] = true;
            if (methodName == "repair_driver")
            {
                methodParam["repair_all"] = false;
                methodParam["hardware_ids"] = hardwareIds;
            }

            var json = JsonSerializer.Serialize(methodParam);
            JsPcControlMessage msg = new JsPcControlMessage();
            msg.Id = 1;
            msg.Method = methodName;
            msg.Params = json;

            //通知驱动检测服务
            CommonBusinessMessage commonBusinessMessageTemp = new CommonBusinessMessage
            {
                CurBusinessType = BusinessType.DriveDetectionService,
                Param = JsonSerializer.Serialize(msg),
            };
            CommunityToolkit.Mvvm.Messaging.WeakReferenceMessenger.Default.Send(commonBusinessMessageTemp, CommonBusinessMessage.MessageToke);
        }

        private void RestartMachine()
        {
            // An empty dictionary serialises to "{}", so restart_machine is sent with no
            // parameters.
            var methodParam = new Dictionary<string, object>();
            var json = JsonSerializer.Serialize(methodParam);
            var msg = new JsPcControlMessage()
            {
                Id = 1,
                Method = "restart_machine",
                Params = json
            };

            //通知驱动检测服务
            CommonBusinessMessage commonBusinessMessageTemp = new CommonBusinessMessage
            {
                CurBusinessType = BusinessType.DriveDetectionService,
                Param = JsonSerializer.Serialize(msg),
            };
            CommunityToolkit.Mvvm.Messaging.WeakReferenceMessenger.Default.Send(commonBusinessMessageTemp, CommonBusinessMessage.MessageToke);
        }
    }
}
