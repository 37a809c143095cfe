/*
 * Collects a verification code one digit per text box in TextBoxsPanel and passes it to
 * MiracastWrapper once every box is filled. Each TextChanged event keeps a box's text only if it
 * is a single digit, moves focus to the next box and then tries to send. Backspace in an empty box
 * moves focus back one box. After a send, the boxes are cleared, focus returns to the first box
 * and the view model's error and loading flags are updated. Other handlers put focus on the first
 * box on load, when the root panel gets focus, and when the error panel's data context becomes
 * true.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;
using Windows.System;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Input;

using PcControlCenter.Model;
using PcControlCenter.ViewModels;
using PcControlCenter.Helper;
using Windows.Foundation;
using SolleRa;
using PcManagerSharedLib;
using System.Text.RegularExpressions;

namespace PcControlCenter.Views.Dialogs
{
    public sealed partial class VerifyCodePage : Page
    {
        /// <summary>
        /// Its IsVerificationCodeError and IsLoading flags are set after each code is sent.
        /// </summary>
        private VerifyViewModel? _viewModel;

        public VerifyCodePage(VerifyViewModel verifyViewModel)
        {
            this.InitializeComponent();

            _viewModel = verifyViewModel;

            Loaded += VerifyCodePage_Loaded;
        }

        /// <summary>
        /// The order of the panel's children sets the digit order, and Cast throws if the panel
        /// holds any child that is not a TextBox.
        /// </summary>
        private IEnumerable<TextBox> TextBoxs => this.TextBoxsPanel.Children.Cast<TextBox>(); // 获取TextBoxs


        private void LogDebug(string message)
        {
            LogHelper.LoggerInstance.Debug(PcManagerSharedLib.LogConsts.ControlCenter + "-->" + message);
        }

        // 获取输入框内容
        private string? GetVerifyCode()
        {
            // Boxes "1","2","3","4" give "1234". Any empty box gives null, so partial input is
            // never sent.
            if (!TextBoxs.Any(d => d.Text.Length == 0)) 
            { 
                return string.Concat(TextBoxs.Select(d => d.Text));
            }

            return null;
        }

        /// <summary>
        /// 向投屏模块发送输入的验证码
        /// </summary>
        private void SendVirifyCode()
        {
            string? verifytCode = GetVerifyCode();
            if (verifytCode == null)
            {
                return;
            }
            else
            {
                MiracastWrapper.GetInstance().HandleInputVerifyCode(verifytCode);
                LogDebug(nameof(MiracastWrapper.HandleInputVerifyCode));

                // 输入完验证码之后
                for (var i = 0; i < TextBoxs.Count(); i++)
                {
                    // Clearing a box raises TextChanged again, but NumberRegex rejects the empty
                    // text, so the clear does not trigger another send.
                    TextBoxs.ElementAt(i).Text = "";
                }

                VerifyCode1stTextBox.Focus(FocusState.Programmatic);

                // Hides any earlier error and shows loading while the result is awaited.
                _viewModel.IsVerificationCodeError = false;
                _viewModel.IsLoading = true;
            }
        }

        /// <summary>
        ///  限制输入为数字
        /// </summary>
        private bool NumberRegex(object sender, TextChangedEventArgs e)
        {
            var textBox = sender as TextBox;
          
            // 如果是无效输入,清空文本框
            if (textBox.Text.Length != 1) 
            { 
                // Any length other than one, such as an empty box after deletion or pasted text,
                // clears the box and rejects the input.
                textBox.Text = string.Empty;
                textBox.SelectionStart = 0; // 重置光标位置
                return false;
            }

            // With exactly one character, only the digit branch can match: "7" passes, while "-",
            // "." or "a" fail.
            var regx = "-[0-9]+(.[0-9]+)?|[0-9]+(.[0-9]+)?";
            var match = Regex.Match(textBox.Text, regx);

            if (!match.Success)
            {
                // For a rejected character the caret normally sits just after it, so
                // SelectionStart 1 gives position 0.
                int cursorPosition = textBox.SelectionStart - 1; // 获取当前光标位置

                // 如果光标位置小于0，表示已经没有输入内容，直接返回
                if (cursorPosition < 0)
                {
                    // With the caret at the start, the text is left as it is and the input is
                    // rejected.
                    return false;
                }

                // 如果是无效输入,根据情况处理
                textBox.Text = string.Empty; // 清除文本
                textBox.SelectionStart = cursorPosition; // 将光标位置回退一个
            }

            return match.Success;
        }

        private void VerifyCodePage_Loaded(object sender, RoutedEventArgs e)
        {
            VerifyCode1stTextBox.Focus(FocusState.Programmatic);
        }

        /// <summary>
        /// TextBox -> TextChanged,输入完一个字符时触发
        /// </summary>
        private void OnTextBoxTextChanged(object sender, TextChangedEventArgs e)
        {
            // 正则表达式限制输入为数字
            if (!NumberRegex(sender, e))
            {
                return;
            }

            var textBox = sender as TextBox;
            
            // The array snapshot lets the handler reach the neighbouring box by index.
            TextBox[] textBoxes = TextBoxs.ToArray();
           
            for (var i = 0; i < textBoxes.Length; i++)
            {
                // Only boxes at index 0 to 2 pass focus forward, so a box at index 3 or later
                // keeps focus.
                if (ReferenceEquals(textBox, textBoxes[i])
                    && textBox.Text.Length == 1
                    && i < 3)
                {
                    textBoxes[i + 1].Focus(FocusState.Programmatic);
                    break;
                }
            }

            // Runs on every accepted digit, but sends only when every box is filled.
            SendVirifyCode();
        }

        /// <summary>
        /// delete回退事件
        /// </summary>
        private void OnTextBoxPreviewKeyDown(object sender, KeyRoutedEventArgs e)
        {
            // PreviewKeyDown runs before the box handles the key, so a box that still holds a
            // digit deletes it and keeps focus; the next Backspace then moves back.
            if (e.Key == VirtualKey.Back)
            {
                var textBox = sender as TextBox;

                TextBox[] textBoxes = TextBoxs.ToArray();

                for (var i = 0; i < textBoxes.Length; i++)
                {
                    if (ReferenceEquals(textBox, textBoxes[i])
                        && textBox.Text.Length == 0
                        && i > 0)
                    {
                        textBoxes[i - 1].Focus(FocusState.Programmatic);
                        break;
                    }
                }
            }
        }


        /// <summary>
        /// 点击其他空白位置，光标回到第一个输入框的第一个位置
        /// </summary>
        private void RootPanel_GotFocus(object sender, RoutedEventArgs e)
        {
            // Focuses the first empty box so digits are entered in order; if every box is filled,
            // focus is left where it is.
            foreach (var item in TextBoxs)
            {
                if (  item.Text.Length == 0 )
                {
                    item.Focus(FocusState.Programmatic);

                    break;
                }
            }
        }

        private void VerifyCodeErrStackPanel_DataContextChanged(FrameworkElement sender, DataContextChangedEventArgs args)
        {
            // Reacts only when the new data context is the boolean true.
            if (args.NewValue is bool b && b)
            {
                Task.Run(() =>
                {
                    UIDispathHelper.TryEnqueue(async () =>
                    {
                        // Keeps retrying every 500 ms until Focus reports success.
                        while (!VerifyCode1stTextBox.Focus(FocusState.Programmatic))
                        {
                            await Task.Delay(500);  // 等待确保界面已经刷新
                        }
                    });
                });
            }
        }
    }
}
