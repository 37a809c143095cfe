/*
 * A user control whose button foreground reflects a Navigated flag: blue when true, gray when
 * false. Navigated drives recoloring through both its setter and a change callback. DisplayContent
 * and NavigationCommand are stored dependency properties with null defaults and no callback.
 */
using Microsoft.UI;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Controls.Primitives;
using Microsoft.UI.Xaml.Data;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Navigation;
using Windows.Foundation;
using Windows.Foundation.Collections;

namespace MivoLia.UserControls;

public sealed partial class NavigationButton : UserControl
{
    public NavigationButton()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Assigning a new value through this property recolors twice, once in the change callback and
    /// once in the setter. Assigning the same value recolors only in the setter, since the callback
    /// fires only on a change.
    /// </summary>
    public bool Navigated
    {
        get => (bool)GetValue(NavigatedProperty);
        // The foreground is also set by the property-changed callback, so a value applied by
        // binding or style through SetValue recolors the button too.
        set
        {
            SetValue(NavigatedProperty, value);
            UpdateForeground(value);
        }
    }

    /// <summary>
    /// CurBtn is cast to Button, so the cast throws if it is any other element. Each call allocates
    /// a new opaque brush instead of reusing one.
    /// </summary>
    private void UpdateForeground(bool navigated)
    {
        if (navigated)
            ((Button)CurBtn).Foreground = new SolidColorBrush(Windows.UI.Color.FromArgb(255, 52, 130, 255));
        else
            ((Button)CurBtn).Foreground = new SolidColorBrush(Windows.UI.Color.FromArgb(255, 153, 153, 153));
    }

    /// <summary>
    /// The default is false, so reading the getter before any assignment unboxes safely to bool.
    /// </summary>
    public static readonly DependencyProperty NavigatedProperty =
            DependencyProperty.Register("Navigated", typeof(bool), typeof(NavigationButton), new PropertyMetadata(false, OnNavigatedChanged));

    private static void OnNavigatedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        var button = (NavigationButton)d;
        // Skips recoloring when CurBtn is null, so a change that arrives before the named button
        // exists has no visible effect here.
        if (button.CurBtn == null)
            return;
        button.UpdateForeground((bool)e.NewValue);
    }

    public string DisplayContent
    {
        get => (string)GetValue(DisplayContentProperty);
        set => SetValue(DisplayContentProperty, value);
    }

    public static readonly DependencyProperty DisplayContentProperty =
        DependencyProperty.Register("DisplayContent", typeof(string), typeof(NavigationButton), new PropertyMetadata(null));

    public System.Windows.Input.ICommand NavigationCommand
    {
        get => (System.Windows.Input.ICommand)GetValue(NavigationCommandProperty);
        set => SetValue(NavigationCommandProperty, value);
    }

    public static readonly DependencyProperty NavigationCommandProperty =
        DependencyProperty.Register("NavigationCommand", typeof(System.Windows.Input.ICommand), typeof(NavigationButton), new PropertyMetadata(null));
}
