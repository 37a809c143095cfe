/*
 * A templated control whose dependency properties carry a tile's text, icon, command and two open
 * flags. Changing Opening or Opened runs one shared static callback that picks a visual state,
 * records it in _curState through UpdateStates and animates to it. OnApplyTemplate replays the
 * recorded state without transitions once the template exists, and wires Tapped so that a tap
 * first marks FuncType in the ClickedTypes map and then runs ExCommand with a null parameter.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Media.Imaging;
using PcControlCenter.Helper;
using static PcControlCenter.Helper.EnumDefinition;
using PcControlCenter.Helper.onetrack;
using System.Windows.Input;

namespace PcControlCenter.Controls.CustomControl;

/// <summary>
/// Function tile of the control center: icon, description, error tip and command of one
/// function, shown in the visual state Normal, Opening or Opened. The split buttons derive from it
/// and drive their own hover and press states through _curState and UpdateStates.
/// </summary>
[TemplateVisualState(Name = "Normal", GroupName = "CommonStates")]
[TemplateVisualState(Name = "Opening", GroupName = "CommonStates")]
[TemplateVisualState(Name = "Opened", GroupName = "CommonStates")]
public class SingleFuncButton : Control
{
    public static readonly DependencyProperty DescriptionProperty =
        DependencyProperty.Register(nameof(Description), typeof(string), typeof(SingleFuncButton), new PropertyMetadata(string.Empty));

    public static readonly DependencyProperty ErrorTipTextProperty =
        DependencyProperty.Register(nameof(ErrorTipText), typeof(string), typeof(SingleFuncButton), new PropertyMetadata(string.Empty));

    public static readonly DependencyProperty ExCommandProperty =
        DependencyProperty.Register(nameof(ExCommand), typeof(ICommand), typeof(SingleFuncButton), new PropertyMetadata(null));

    public static readonly DependencyProperty FuncTypeProperty =
        DependencyProperty.Register(nameof(FuncType), typeof(FunctionType), typeof(SingleFuncButton), new PropertyMetadata(default(FunctionType)));

    public static readonly DependencyProperty IconSourceProperty =
        DependencyProperty.Register(nameof(IconSource), typeof(SvgImageSource), typeof(SingleFuncButton), new PropertyMetadata(null));

    /// <summary>
    /// Both open flags share OnOpenStateChanged, which reads the two current values together; with
    /// both false by default the tile starts in Normal.
    /// </summary>
    public static readonly DependencyProperty OpenedProperty =
        DependencyProperty.Register(nameof(Opened), typeof(bool), typeof(SingleFuncButton), new PropertyMetadata(false, OnOpenStateChanged));

    public static readonly DependencyProperty OpeningProperty =
        DependencyProperty.Register(nameof(Opening), typeof(bool), typeof(SingleFuncButton), new PropertyMetadata(false, OnOpenStateChanged));

    /// <summary>
    /// Name of the visual state the button is in.
    /// </summary>
    protected string _curState = "Normal";

    public SingleFuncButton()
    {
        // Points template lookup at the style keyed on this type; a derived control that sets its
        // own key gets its own style instead.
        DefaultStyleKey = typeof(SingleFuncButton);
    }

    public string Description
    {
        get => (string)GetValue(DescriptionProperty);
        set => SetValue(DescriptionProperty, value);
    }

    public string ErrorTipText
    {
        get => (string)GetValue(ErrorTipTextProperty);
        set => SetValue(ErrorTipTextProperty, value);
    }

    public ICommand ExCommand
    {
        get => (ICommand)GetValue(ExCommandProperty);
        set => SetValue(ExCommandProperty, value);
    }

    public FunctionType FuncType
    {
        get => (FunctionType)GetValue(FuncTypeProperty);
        set => SetValue(FuncTypeProperty, value);
    }

    public SvgImageSource IconSource
    {
        get => (SvgImageSource)GetValue(IconSourceProperty);
        set => SetValue(IconSourceProperty, value);
    }

    public bool Opened
    {
        get => (bool)GetValue(OpenedProperty);
        set => SetValue(OpenedProperty, value);
    }

    public bool Opening
    {
        get => (bool)GetValue(OpeningProperty);
        set => SetValue(OpeningProperty, value);
    }

    /// <summary>
    /// The split buttons override this and hook their own parts; the plain tile runs its command
    /// when tapped anywhere.
    /// </summary>
    protected override void OnApplyTemplate()
    {
        base.OnApplyTemplate();
        // Unsubscribing first keeps a template applied more than once from adding a second
        // handler, which would run the command twice per tap.
        Tapped -= OnButtonTapped;
        Tapped += OnButtonTapped;
        // A state set before the template loaded had no parts to act on; replaying _curState here
        // without transitions puts the new template into it at once.
        UpdateStates(_curState, false);
    }

    protected void UpdateStates(string state, bool useTransitions)
    {
        // Recorded even when GoToState finds no matching state, so OnApplyTemplate can replay it
        // later.
        _curState = state;
        VisualStateManager.GoToState(this, state, useTransitions);
    }

    private void OnButtonTapped(object sender, TappedRoutedEventArgs e)
    {
        // The update delegate also returns true, so the entry for FuncType ends up true whether
        // this tap is its first or a repeat.
        Singleton<OneTrackControlCenter>.Instance.ClickedTypes.AddOrUpdate(FuncType, true, (k, o) => true);
        ExCommand?.Execute(null);
    }

    private static void OnOpenStateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        var button = (SingleFuncButton)d;
        // Opening wins over Opened: Opening true and Opened true gives Opening, Opening false and
        // Opened true gives Opened, and both false gives Normal.
        button.UpdateStates(button.Opening ? "Opening" : button.Opened ? "Opened" : "Normal", true);
    }
}
