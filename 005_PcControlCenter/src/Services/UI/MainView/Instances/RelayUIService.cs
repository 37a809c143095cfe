/*
 * Shows two kinds of relay notification toasts, one for plain clipboard messages and one for smart
 * clipboard messages, through the toast service taken from the app's service provider. Init must
 * run first: it resolves that service and registers this object with the RelayMessageWrapper
 * singleton. Each show method queues its work on the UI dispatcher. That work either builds and
 * shows a new toast or, while the earlier toast of the same kind is still visible, rewrites only
 * its Content text. OnCloseAllMsg closes both remembered toasts.
 */
using Microsoft.Extensions.DependencyInjection;
using SolleRa;
using PcControlCenter.Helper;
using PcControlCenter.Models.ToastModels;
using PcControlCenter.Services.UI.MainView.Interfaces;
using PcManagerSharedLib;
using System;
using System.Reflection;

namespace PcControlCenter.Services.UI.MainView.Instances
{
    class RelayUIService : IRelayUIService, IRelayMessageWrapperUI
    {
        /// <summary>
        /// Current plain clipboard toast. It stays null until the first clipboard message and is
        /// replaced only once the old one is no longer visible.
        /// </summary>
        IToastModel? _model;
        IToastModel? _SmartClipmodel;
        /// <summary>
        /// Text of the latest smart clipboard message, read by the open button when it is clicked
        /// rather than captured when the toast is built.
        /// </summary>
        string _smartClipContent;
        public RelayUIService()
        {

        }
        public void Init()
        {
            // Resolved only here. The other methods all use _uiService, so calling them before
            // Init finds it null.
            _uiService = IocHelper.Services.GetService<INotifyToastUIService>();
            RelayMessageWrapper.GetInstance().SetRelayMessageUI(this);
        }
        INotifyToastUIService _uiService;

        public void OnCloseAllMsg()
        {
            _uiService.CloseToast(_model);
            _uiService.CloseToast(_SmartClipmodel);
        }

        public void OnShowClipBoardMsg(string msg_content, bool is_pad)
        {
            // The visibility check and the write to _model both happen inside this queued
            // callback, not in the caller.
            UIDispathHelper.TryEnqueue(() =>
            {
                LogHelper.Debug(GetType().Name, $"{MethodBase.GetCurrentMethod().Name}, content: {msg_content}", nameof(OnShowClipBoardMsg));


                string content = msg_content;

                var action = () =>
                {
                    RelayMessageWrapper.GetInstance().HandleDisableClipBoardMsg();
                };
                // A new message during a visible toast replaces its text instead of stacking a
                // second toast. For example, two copies before the first toast times out leave one
                // toast showing the second text.
                if (!(_uiService.IsToastVisible(_model)))
                {
                    string tipsTitle;
                    Uri uri;
                    if (is_pad)
                    {
                        tipsTitle = ResourcesHelper.Resources("PadBrowseing");
                        uri = new Uri("ms-appx:///PcControlCenter\\Assets\\deviceIcons\\pad_gray.svg");
                    }
                    else
                    {
                        tipsTitle = ResourcesHelper.Resources("PhoneBrowseing");
                        uri = new Uri("ms-appx:///PcControlCenter\\Assets\\deviceIcons\\phone_gray.svg");
                    }
                    _model = _uiService.GenerateToastModel(EnumDefinition.NotifyToastType.CommonNotifyType);
                    _model.SetToastMain(ResourcesHelper.Resources("CopyToClipboard"), content, uri);
                    // The single button asks the wrapper to turn clipboard messages off. It is
                    // attached only when a new toast is created.
                    _model.SetToastButton(null, ResourcesHelper.Resources("NotTips"), null, action);
                    _model.SetToastTimeout(10, false);
                    _model.SetContentMaxLines(3);
                    _uiService.ShowCommonToast(_model);
                }
                else
                {
                    // Only the text changes here. The icon picked from is_pad stays as the showing
                    // toast had it, even if this message came from the other device type.
                    _uiService.UpdatePropertyValue(_model, "Content", content);
                }
            });
        }

        public void OnShowSmartClipBoardMsg(string msg_content, bool is_pad)
        {
            UIDispathHelper.TryEnqueue(() =>
            {
                LogHelper.Debug(GetType().Name, $"{MethodBase.GetCurrentMethod().Name}, content: {msg_content}, is_pad:{is_pad}", nameof(OnShowSmartClipBoardMsg));
                string content = msg_content;
                // Written on every message, including ones that only update a visible toast.
                _smartClipContent = content;

                var action = () =>
                {
                    // This reads the content of the latest message, so in-place updates also
                    // change what the button opens.
                    RelayMessageWrapper.GetInstance().HandleOpenSmartClipBoard(_smartClipContent);
                };
                if (!(_uiService.IsToastVisible(_SmartClipmodel)))
                {
                    string tipsTitle;
                    Uri uri;
                    if (is_pad)
                    {
                        tipsTitle = ResourcesHelper.Resources("PadBrowseing");
                        uri = new Uri("ms-appx:///PcControlCenter\\Assets\\deviceIcons\\pad_gray.svg");
                    }
                    else
                    {
                        tipsTitle = ResourcesHelper.Resources("PhoneBrowseing");
                        uri = new Uri("ms-appx:///PcControlCenter\\Assets\\deviceIcons\\phone_gray.svg");
                    }
                    _SmartClipmodel = _uiService.GenerateToastModel(EnumDefinition.NotifyToastType.CommonNotifyType);
                    // Unlike the plain clipboard toast, this one uses the device-specific title
                    // chosen from is_pad.
                    _SmartClipmodel.SetToastMain(tipsTitle, content, uri);
                    _SmartClipmodel.SetToastButton(null, ResourcesHelper.Resources("OpenBrowse"), null, action);
                    _SmartClipmodel.SetToastTimeout(10, false);
                    _SmartClipmodel.SetContentMaxLines(3);
                    _uiService.ShowCommonToast(_SmartClipmodel);
                }
                else
                {
                    // The button action reads the latest content, so only the shown text needs
                    // updating here.
                    _uiService.UpdatePropertyValue(_SmartClipmodel, "Content", content);
                }
            });
        }
    }
}
