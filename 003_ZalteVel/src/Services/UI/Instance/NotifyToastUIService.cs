/*
 * Manages one shared toast window and a view model that holds the visible toast models. Each model
 * gets a close action that removes that exact model. Showing, closing and updating are queued onto
 * the WPF dispatcher, so they return before the UI changes. Init must run before any toast is
 * shown, because the show paths use _viewModel without a null check. The window is created lazily,
 * on first use.
 */
using System.Windows;
using ZalteVel.Helper;
using ZalteVel.Models.ToastModels;
using ZalteVel.Services.UI.Interface;
using ZalteVel.ViewModels.NotifyToasts;
using ZalteVel.Views.NotifyToasts;
using ZalteVelSharedLib;

namespace ZalteVel.Services.UI.Instance
{
    public class NotifyToastUIService : INotifyToastUIService, IBaseUIService
    {
        /// <summary>
        /// Created on first use and shared by all toasts.
        /// </summary>
        private NotifyToastWindow _toastWindow;
        /// <summary>
        /// Null until Init; the close, update and visibility paths tolerate null, but the show
        /// paths do not.
        /// </summary>
        private NotifyToastViewModel _viewModel;

        /// <summary>
        /// Lazy creation without locking; the show paths read this property inside dispatcher
        /// callbacks, so the window is created on the UI thread there.
        /// </summary>
        public NotifyToastWindow ToastWindow
        {
            get
            {
                if (_toastWindow == null)
                {
                    _toastWindow = new NotifyToastWindow(typeof(NotifyToastPage));
                }
                return _toastWindow;
            }
        }

        public void Init()
        {
            _viewModel = new NotifyToastViewModel();
        }

        public NotifyToastViewModel GetNotifyToastViewModel()
        {
            return _viewModel;
        }

        /// <summary>
        /// Returns the model so the caller can later update its progress or close it. Each button
        /// runs the caller's action and then closes the toast; a null action only closes it.
        /// </summary>
        public IToastModel ShowCommonToast(string title, string content, Uri contentIconPath,
            string leftButtonContent, string rightButtonContent, Action leftAction, Action rightAction, string progressUnit,
            string progressContentPrefix, string checkboxContent)
        {
            LogDebug($"NotifyToastUIService.ShowCommonToast. " +
                $"title:{title}," +
                $"content:{content}," +
                $"contentIconPath:{contentIconPath?.AbsolutePath}," +
                $"leftButtonContent:{leftButtonContent}," +
                $"rightButtonContent:{rightButtonContent}," +
                $"progressUnit:{progressUnit}," +
                $"progressContentPrefix:{progressContentPrefix}," +
                $"checkboxContent:{checkboxContent}");
            IToastModel model = new ToastModel();
            // The lambda captures this model, so closing removes exactly this toast even when
            // several are shown.
            Action closeAction = () => { CloseToast(model); };
            Action newLeftAction = () =>
            {
                leftAction?.Invoke();
                closeAction();
            };
            Action newRightAction = () =>
            {
                rightAction?.Invoke();
                closeAction();
            };

            model.NotifyType = Helper.EnumDefinition.NotifyToastType.CommonNotifyType;
            model.SetToastCloseAction(closeAction);
            model.SetToastMain(title, content, contentIconPath, VerticalAlignment.Center);
            model.SetToastButton(leftButtonContent, rightButtonContent, newLeftAction, newRightAction, closeAction, true, true);
            model.SetToastProgress(progressUnit, progressContentPrefix);
            model.SetToastCheckBox(checkboxContent);

            // The overload only queues the show, so the returned model may not be on screen yet.
            ShowCommonToast(model);
            return model;
        }

        /// <summary>
        /// Makes an empty model that can already close itself; the caller fills its content and
        /// then passes it to ShowCommonToast(model).
        /// </summary>
        public IToastModel GenerateToastModel(EnumDefinition.NotifyToastType type)
        {
            LogDebug($"NotifyToastUIService.GenerateToastModel. NotifyToastType:{type}");
            IToastModel model = new ToastModel();
            Action closeAction = () => { CloseToast(model); };

            model.NotifyType = type;
            model.SetToastCloseAction(closeAction);
            return model;
        }

        public void ShowCommonToast(IToastModel model)
        {
            LogDebug($"NotifyToastUIService.ShowCommonToast");
            // Order inside the callback: prepare the window, add the model to the view model, then
            // show the window.
            App.Current.Dispatcher.BeginInvoke(() =>
            {
                if (_toastWindow == null)
                {
                    _toastWindow = new NotifyToastWindow(typeof(NotifyToastPage));
                }
                ToastWindow.PreShowToastWindow();
                _viewModel.ShowToast(model);
                ToastWindow.Show();
            });
        }

        public void CloseToast(IToastModel model)
        {
            LogDebug($"NotifyToastUIService.CloseToast");
            App.Current.Dispatcher.BeginInvoke(() =>
            {
                // Queued behind any pending show on the same dispatcher, so a close issued right
                // after a show runs after it.
                _viewModel?.CloseToast(model);
            });
        }

        public void UpdatePropertyValue(IToastModel model, string propertyName, object value)
        {
            App.Current.Dispatcher.BeginInvoke(() =>
            {
                _viewModel?.SetPropertyValue(model, propertyName, value);
            });
        }

        /// <summary>
        /// Example: cur 25, total 200 gives a bar of 25*100/200 = 12.5. The displayed values are
        /// rounded to two decimals, but the bar uses the unrounded inputs. A total of 0 yields 0,
        /// not an infinite or NaN result.
        /// </summary>
        public void UpdateProgressValue(IToastModel model, double curValue, double totalValue, string processUnit)
        {
            App.Current.Dispatcher.BeginInvoke(() =>
            {
                model.ProgressCurValue = Math.Round(curValue, 2);
                model.ProgressTotalValue = Math.Round(totalValue, 2);
                model.ProgressBarValue = (totalValue == 0) ? 0 : (curValue * 100 / totalValue);
                // A null unit keeps the unit already on the model.
                if (processUnit != null)
                {
                    model.ProgressUnit = processUnit;
                }
            });
        }

        public void UpdateProgressValue(IToastModel model, double progressBarValue)
        {
            App.Current.Dispatcher.BeginInvoke(() =>
            {
                // Taken as a ready percentage; it is not scaled.
                model.ProgressBarValue = progressBarValue;
            });
        }

        /// <summary>
        /// Reads the list directly instead of through the dispatcher, so a toast whose show is
        /// still queued reports false.
        /// </summary>
        public bool IsToastVisible(IToastModel model)
        {
            if (_viewModel == null)
            {
                return false;
            }
            else
            {
                return _viewModel.ToastModels.Contains(model);
            }

        }

        /// <summary>
        /// Runs synchronously on the calling thread, and creates the window if none exists yet.
        /// </summary>
        public void RecalcToastPosition(int pageWidth, int pageHeight)
        {
            LogDebug($"NotifyToastUIService.RecalcToastPosition. pageWidth:{pageWidth},pageHeight:{pageHeight}");
            ToastWindow.ResetWindowPosition(pageWidth, pageHeight);
        }

        /// <summary>
        /// The close of the old model is queued before the show of the new one, so both changes
        /// land in that order on the dispatcher.
        /// </summary>
        public void ReplaceToast(IToastModel newModel, IToastModel oldModel)
        {
            LogDebug("-->INotifyToastUIService ReplaceToast");
            CloseToast(oldModel);

            App.Current.Dispatcher.BeginInvoke(() =>
            {
                if (_toastWindow == null)
                {
                    _toastWindow = new NotifyToastWindow(typeof(NotifyToastPage));
                }
                ToastWindow.PreShowToastWindow();
                _viewModel.ShowToast(newModel);
                // Activates the window instead of calling Show.
                ToastWindow.Activate();
            });
        }

        private void LogDebug(string message)
        {
            LogHelper.LoggerInstance.Debug("NotifyToastUIService-->" + message);
        }
    }
}
