/*
 * Extends the radio button with an icon URI and a description text, both dependency properties
 * that default to null.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Automation.Peers;
using Microsoft.UI.Xaml.Controls;
using System;

namespace PcControlCenter.Controls.CustomControl
{
    public class RadioItemControl : RadioButton
    {
        public static readonly DependencyProperty IconPathProperty =
            DependencyProperty.Register("IconPath", typeof(Uri), typeof(RadioItemControl), new PropertyMetadata(default));

        /// <summary>
        /// 图标路径
        /// </summary>
        public Uri IconPath
        {
            get => (Uri)GetValue(IconPathProperty);
            set => SetValue(IconPathProperty, value);
        }

        public static readonly DependencyProperty DescriptionProperty =
            DependencyProperty.Register("Description", typeof(string), typeof(RadioItemControl), new PropertyMetadata(default));

        /// <summary>
        /// 描述文本
        /// </summary>
        public string Description
        {
            get => (string)GetValue(DescriptionProperty);
            set => SetValue(DescriptionProperty, value);
        }

        /// <summary>
        /// The default style key is RadioButton, so the stock radio button style applies unless a
        /// style for this type is set explicitly. IconPath and Description appear only where such a
        /// style binds them.
        /// </summary>
        public RadioItemControl()
        {
            DefaultStyleKey = typeof(RadioButton);
        }

    }
}
