/*
 * Defines a toggle button with three extra dependency properties, an icon URI, a loading flag and
 * a description text, for its default style to display; the checked state comes from ToggleButton.
 */
using System;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Controls.Primitives;

namespace PcControlCenter.Controls.CustomControl;

public class FuncItemBarControl : ToggleButton
{
    /// <summary>
    /// Null by default, and typed as Uri rather than as an image source.
    /// </summary>
    public static readonly DependencyProperty IconPathProperty =
    DependencyProperty.Register(nameof(IconPath),
        typeof(Uri),
        typeof(FuncItemBarControl),
        new PropertyMetadata(null));

    /// <summary>
    /// Defaults to false, so a new bar is not loading until this is set.
    /// </summary>
    public static readonly DependencyProperty IsLoadingProperty =
    DependencyProperty.Register(nameof(IsLoading),
        typeof(bool),
        typeof(FuncItemBarControl),
        new PropertyMetadata(false));

    /// <summary>
    /// Defaults to an empty string rather than null, so a binding to the text sees an empty value
    /// when nothing is set.
    /// </summary>
    public static readonly DependencyProperty DescriptionProperty =
    DependencyProperty.Register(nameof(Description),
        typeof(string),
        typeof(FuncItemBarControl),
        new PropertyMetadata(string.Empty));

    public FuncItemBarControl()
    {
        DefaultStyleKey = typeof(FuncItemBarControl);
    }

    private void FuncItemBarControl_Unloaded(object sender, RoutedEventArgs e)
    {
        var loadingPlayer = GetTemplateChild("LoadingPlayer") as AnimatedVisualPlayer;
        loadingPlayer.Stop();
        var animationPlayer = (loadingPlayer?.Source as AnimatedVisuals.Loading_dark);
        animationPlayer?.StopAnimatedVisual();
    }

    public Uri IconPath
    {
        get => (Uri)GetValue(IconPathProperty);
        set { SetValue(IconPathProperty, value); }
    }

    public bool IsLoading
    {
        get => (bool)GetValue(IsLoadingProperty);
        set => SetValue(IsLoadingProperty, value);
    }

    public string Description
    {
        get => (string)GetValue(DescriptionProperty);
        set => SetValue(DescriptionProperty, value);
    }
}
