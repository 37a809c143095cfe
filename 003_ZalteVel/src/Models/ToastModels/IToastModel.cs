/*
 * The bindable state of one toast notification: its sizes, icon, title, body text, two buttons,
 * progress bar, checkbox, callbacks and button styles. Each text field comes with a visibility
 * flag. The Set methods set related properties together, so a caller can fill in a model with a
 * few calls before the toast UI service shows it.
 */
using System.Windows;
using static ZalteVel.Helper.EnumDefinition;
using System.Windows.Input;

namespace ZalteVel.Models.ToastModels
{
    public interface IToastModel
    {
        /// <summary>
        /// Chooses which kind of toast this model describes, as passed to GenerateToastModel.
        /// </summary>
        NotifyToastType NotifyType { get; set; }

        /// <summary>
        /// Width of the popup page, alongside TextWidth and ProgressWidth for the inner layout.
        /// </summary>
        int PopupPageWidth { get; set; }

        /// <summary>
        /// The command bound to the close button. A custom close action must invoke it itself to
        /// close the toast.
        /// </summary>
        ICommand CloseCommand { get; set; }

        Uri Icon { get; set; }

        /// <summary>
        /// Controls whether the icon from Icon is shown, in the same way each text below has its
        /// own visibility flag.
        /// </summary>
        bool IconVisibility { get; set; }

        int TextWidth { get; set; }

        int ProgressWidth { get; set; }

        /// <summary>
        /// 标题
        /// </summary>
        string Title { get; set; }

        bool TitleVisibility { get; set; }

        /// <summary>
        /// 正文内容
        /// </summary>
        string Content { get; set; }

        bool ContentVisibility { get; set; }

        /// <summary>
        /// 通知栏左侧按钮文本
        /// </summary>
        string LeftButtonContent { get; set; }

        /// <summary>
        /// 通知栏左侧按钮是否可见
        /// </summary>
        bool LeftButtonVisibility { get; set; }

        /// <summary>
        /// 通知栏左侧按钮命令
        /// </summary>
        ICommand LeftCommand { get; set; }

        /// <summary>
        /// 通知栏右侧按钮文本
        /// </summary>
        string RightButtonContent { get; set; }

        /// <summary>
        /// 通知栏右侧按钮是否可见
        /// </summary>
        bool RightButtonVisibility { get; set; }

        /// <summary>
        /// 通知栏右侧按钮命令
        /// </summary>
        ICommand RightCommand { get; set; }

        /// <summary>
        /// 通知栏按钮面板是否可见
        /// </summary>
        bool ButtonPanelVisibility { get; set; }

        /// <summary>
        /// 当前值
        /// </summary>
        double ProgressCurValue { get; set; }

        /// <summary>
        /// 总值
        /// </summary>
        double ProgressTotalValue { get; set; }

        /// <summary>
        /// 进度
        /// 在界面上显示正确的进度条
        /// </summary>
        double ProgressBarValue { get; set; }

        /// <summary>
        /// 单位
        /// </summary>
        string ProgressUnit { get; set; }

        /// <summary>
        /// 进度条前缀
        /// </summary>
        string ProgressContentPrefix { get; set; }

        /// <summary>
        /// Label of the checkbox, paired with CheckboxChecked for its state.
        /// </summary>
        string CheckboxContent { get; set; }

        bool CheckboxChecked { get; set; }
        /// <summary>
        /// 左侧按钮点击后的回调函数
        /// </summary>
        Action LeftBtnAction { get; set; }

        /// <summary>
        /// 右侧按钮点击后的回调函数
        /// </summary>
        Action RightBtnAction { get; set; }

        /// <summary>
        /// 关闭按钮点击后的回调函数
        /// </summary>
        Action CloseBtnAction { get; set; }

        /// <summary>
        /// 超时时间到之后执行的回调函数
        /// </summary>
        Action TimeoutAction { get; set; }

        /// <summary>
        /// CheckBox圆角
        /// </summary>
        CornerRadius CheckBoxCornerRadius { get; set; }

        /// <summary>
        /// 左侧按钮样式
        /// </summary>
        ToastButtonStyle LeftButtonStyle { get; set; }

        /// <summary>
        /// 右侧按钮样式
        /// </summary>
        ToastButtonStyle RightButtonStyle { get; set; }

        /// <summary>
        /// 指定关闭toast时，执行的回调,用者场景：进度条下载完成后执行回调，随后关闭
        /// 回调函数内部为完整逻辑, 在回调末尾，指定需要关闭时，需要调用CloseCommand.Execute(null);
        /// 例如：如果指定该方法，若要关闭toast，则需要显示调用CloseCommand.Execute(null)
        /// </summary>
        /// <param name="closeAction"></param>
        void SetToastCloseAction(Action closeAction);

        /// <summary>
        /// Every argument is optional. Title and content default to empty strings, the icon to
        /// null, and the vertical alignment to centred.
        /// </summary>
        void SetToastMain(string title = "", string content = "", Uri contentIconPath = null, VerticalAlignment alignment = VerticalAlignment.Center);

        /// <summary>
        /// Sets both button texts and their callbacks, plus an exit callback. The leftBtnExit and
        /// rightBtnExit flags default to true, and empty texts and null actions are the defaults.
        /// </summary>
        void SetToastButton(string leftButtonContent = "", string rightButtonContent = "", Action leftAction = null, Action rightAction = null, Action exitAction = null, bool leftBtnExit = true, bool rightBtnExit = true);

        /// <summary>
        /// Gives the unit and the prefix text shown with the progress values.
        /// </summary>
        void SetToastProgress(string progressUnit, string progressContentPrefix);

        void SetToastCheckBox(string checkboxContent);

        void SetToastRadioButton(string radioButtonContent);

        /// <summary>
        /// A timeout with no callback. autoReset defaults to false.
        /// </summary>
        void SetToastTimeout(int timeoutSeconds, bool autoReset = false);

        /// <summary>
        /// A timeout that also stores a callback for when the time runs out. The timeoutExit flag
        /// defaults to true.
        /// </summary>
        void SetToastTimeout(int timeoutSeconds, Action timeoutAction, bool timeoutExit = true, bool autoReset = false);

        /// <summary>
        /// Sets the left button's style; ToastButtonStyleToStyle maps that value to a resource
        /// Style.
        /// </summary>
        void SetLeftToastButtonStyle(ToastButtonStyle style);

        void SetRightToastButtonStyle(ToastButtonStyle style);

        /// <summary>
        /// Limits how many lines the body text may take.
        /// </summary>
        void SetContentMaxLines(int maxLines);
       }
} 
