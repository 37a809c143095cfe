/*
 * The service that builds, shows, updates, replaces and closes toasts. A caller can use the
 * one-call ShowCommonToast with parameters. Otherwise it calls GenerateToastModel, configures the
 * returned IToastModel through its Set methods, and passes it to ShowCommonToast(model). That same
 * model instance is then the handle for later updates, visibility checks, replacement and closing.
 */
using static ZalteVel.Helper.EnumDefinition;
using ZalteVel.Models.ToastModels;
using ZalteVel.ViewModels.NotifyToasts;

namespace ZalteVel.Services.UI.Interface
{
    // 通知toast服务
    public interface INotifyToastUIService
    {
        NotifyToastViewModel GetNotifyToastViewModel();
        /// <summary>
        /// This overload builds and shows the toast in one call. It returns the model so the caller
        /// can update or close the toast later.
        /// </summary>
        IToastModel ShowCommonToast(string title, string content, Uri contentIconPath = null, string leftButtonContent = "",
            string rightButtonContent = "", Action leftAction = null, Action rightAction = null, string progressUnit = "",
            string progressContentPrefix = "", string checkboxContent = "");

        /// <summary>
        /// 创建的目的是返回NotifyToastViewModel,传入IToastModel,需要显示具体内容
        /// </summary>
        /// <returns></returns>
        IToastModel GenerateToastModel(NotifyToastType type = NotifyToastType.CommonNotifyType);

        void ShowCommonToast(IToastModel model);
        void CloseToast(IToastModel model);
        /// <summary>
        /// Sets one property of the model, named by a string, to the given value.
        /// </summary>
        void UpdatePropertyValue(IToastModel model, string propertyName, object value);
        /// <summary>
        /// Gives progress as a current and total value with an optional unit. The overload below
        /// sets the bar value directly instead.
        /// </summary>
        void UpdateProgressValue(IToastModel model, double curValue, double totalValue, string processUnit = null);
        /// <summary>
        /// The new model comes first and the model it replaces second.
        /// </summary>
        void ReplaceToast(IToastModel newModel, IToastModel oldModel);
        void UpdateProgressValue(IToastModel model, double progressBarValue);
        bool IsToastVisible(IToastModel model);

        /// <summary>
        /// 重新计算物理屏幕宽高，在WM_DISPLAYCHANGE更新之后，计算toast的显示位置
        /// </summary>
        /// <param name="pageWidth"></param>
        /// <param name="pageHeight"></param>
        void RecalcToastPosition(int pageWidth, int pageHeight);
    }
}
