/*
 * Declares a templated control for a page status panel, exposing an image, a title, a description,
 * a button caption and a button command as dependency properties. The default style for
 * PageStateControl decides how they are shown.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using System;
using System.Windows.Input;

namespace PcControlCenter.Controls.CustomControl
{
    public sealed class PageStateControl : Control
    {
        /// <summary>
        /// Defaults to null, so no image URI is set until a caller assigns one.
        /// </summary>
        public static readonly DependencyProperty ImagePathProperty = DependencyProperty.Register(
                "ImagePath", typeof(Uri), typeof(PageStateControl), new PropertyMetadata(null));

        public Uri ImagePath
        {
            get { return (Uri)GetValue(ImagePathProperty); }
            set { SetValue(ImagePathProperty, value); }
        }

        /// <summary>
        /// The text properties default to an empty string rather than null, so bindings receive a
        /// string unless a caller sets null.
        /// </summary>
        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register(
                "Title", typeof(string), typeof(PageStateControl), new PropertyMetadata(string.Empty));

        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        public static readonly DependencyProperty DescriptionProperty = DependencyProperty.Register(
            "Description", typeof(string), typeof(PageStateControl), new PropertyMetadata(string.Empty));

        public string Description
        {
            get { return (string)GetValue(DescriptionProperty); }
            set { SetValue(DescriptionProperty, value); }
        }

        public static readonly DependencyProperty ButtonTextProperty = DependencyProperty.Register(
            "ButtonText", typeof(string), typeof(PageStateControl), new PropertyMetadata(string.Empty));

        public string ButtonText
        {
            get { return (string)GetValue(ButtonTextProperty); }
            set { SetValue(ButtonTextProperty, value); }
        }

        /// <summary>
        /// Defaults to null. This class never executes the command, so whatever invokes it has to
        /// come from the template.
        /// </summary>
        public static readonly DependencyProperty ButtonCommandProperty = DependencyProperty.Register(
            "ButtonCommand", typeof(ICommand), typeof(PageStateControl), new PropertyMetadata(null));

        public ICommand ButtonCommand
        {
            get { return (ICommand)GetValue(ButtonCommandProperty); }
            set { SetValue(ButtonCommandProperty, value); }
        }

        public PageStateControl()
        {
            // 将样式中的定义的风格与控件代码关联起来  
            this.DefaultStyleKey = typeof(PageStateControl);
        }
    }
}
