/*
 * Splits a function button into a left and a right grid, and each grid's pointer events step a
 * state machine over named visual states. The current state is read from the inherited _curState
 * and changed through UpdateStates. Each half has hover, press and release steps for both the
 * "Normal" and the "Opened" resting states. A tap on the left runs ExCommand and a tap on the
 * right runs RightExCommand, and both taps first record FuncType as clicked. OnApplyTemplate
 * attaches the halves through property setters that move their handlers, collapses the right half
 * when RightExCommand is null, and listens to the "CommonStates" group to swap the icon between
 * its Normal and Opened variants.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Media.Imaging;
using PcControlCenter.Helper;
using static PcControlCenter.Helper.EnumDefinition;
using PcControlCenter.Helper.onetrack;
using System;
using System.Linq;
using System.Windows.Input;
using Windows.UI.Core;

namespace PcControlCenter.Controls.CustomControl;

[TemplateVisualState(Name = "LeftPointerOver", GroupName = "CommonStates")]
[TemplateVisualState(Name = "LeftOpenedPointerOver", GroupName = "CommonStates")]
[TemplateVisualState(Name = "LeftPressWhole", GroupName = "CommonStates")]
[TemplateVisualState(Name = "LeftPressSplit", GroupName = "CommonStates")]
[TemplateVisualState(Name = "LeftOpenedPress", GroupName = "CommonStates")]
[TemplateVisualState(Name = "RightPointerOver", GroupName = "CommonStates")]
[TemplateVisualState(Name = "RightOpenedPointerOver", GroupName = "CommonStates")]
[TemplateVisualState(Name = "RightPress", GroupName = "CommonStates")]
[TemplateVisualState(Name = "RightOpenedPress", GroupName = "CommonStates")]
[TemplatePart(Name = "LeftFuncBtnElement", Type = typeof(Grid))]
[TemplatePart(Name = "RightFuncBtnElement", Type = typeof(Grid))]
[TemplatePart(Name = "FuncZone", Type = typeof(Grid))]
public class MultiFuncButton : SingleFuncButton
{
    /// <summary>
    /// Whether this is null is read in two places: in OnApplyTemplate it decides whether the right
    /// half is shown, and on a left press it picks LeftPressSplit or LeftPressWhole.
    /// </summary>
    public static readonly DependencyProperty RightExCommandProperty =
    DependencyProperty.Register("RightExCommand",
        typeof(ICommand),
        typeof(MultiFuncButton),
        new PropertyMetadata(null));

    /// <summary>
    /// Backing fields for the template parts; the two button grids are only assigned through their
    /// properties so that handlers follow them.
    /// </summary>
    private Grid _leftFuncBtnElement;
    private Grid _rightFuncBtnElement;
    private Grid _funcZone;

    public MultiFuncButton()
    {
        DefaultStyleKey = typeof(MultiFuncButton);
    }

    #region sender

    private void MultiFuncButton_Unloaded(object sender, RoutedEventArgs e)
    {
        var stateGroup = GetTemplateChild("CommonStates") as VisualStateGroup;
        if (stateGroup != null)
        {
            stateGroup.CurrentStateChanged -= OnCommonStateChanged;
        }

        if (_leftFuncBtnElement != null)
        {
            _leftFuncBtnElement.Tapped -= OnLeftButtonTapped;
            _leftFuncBtnElement.PointerEntered -= OnLeftBtnPointerEntered;
            _leftFuncBtnElement.PointerExited -= OnLeftBtnPointerExited;
            _leftFuncBtnElement.PointerPressed -= OnLeftFuncPointerPressed;
            _leftFuncBtnElement.PointerReleased -= OnLeftFuncPointerReleased;
        }

        if (_rightFuncBtnElement != null)
        {
            _rightFuncBtnElement.Tapped -= OnRightButtonTapped;
            _rightFuncBtnElement.PointerEntered -= OnRightBtnPointerEntered;
            _rightFuncBtnElement.PointerExited -= OnRightBtnPointerExited;
            _rightFuncBtnElement.PointerPressed -= OnRightFuncPointerPressed;
            _rightFuncBtnElement.PointerReleased -= OnRightFuncPointerReleased;
        }
    }

    /// <summary>
    /// Release returns a pressed state to the hover state of the same family, opened or not. Any
    /// other state, such as one already reset by an exit, is left unchanged.
    /// </summary>
    private void OnLeftFuncPointerReleased(object sender, PointerRoutedEventArgs e)
    {
        if (_curState == "LeftOpenedPress")
        {
            UpdateStates("LeftOpenedPointerOver", true);
        }
        else if (_curState == "LeftPressWhole" || _curState == "LeftPressSplit")
        {
            UpdateStates("LeftPointerOver", true);
        }
    }

    /// <summary>
    /// A press counts only from a hover or resting state. The opened family goes to
    /// LeftOpenedPress. Otherwise the highlight covers the whole button when there is no right
    /// command and only the left split when there is one.
    /// </summary>
    private void OnLeftFuncPointerPressed(object sender, PointerRoutedEventArgs e)
    {
        if (_curState == "LeftOpenedPointerOver" || _curState == "Opened")
        {
            UpdateStates("LeftOpenedPress", true);
        }
        else if (_curState == "LeftPointerOver" || _curState == "Normal")
        {
            if (RightExCommand == null)
            {
                UpdateStates("LeftPressWhole", true);
            }
            else
            {
                UpdateStates("LeftPressSplit", true);
            }
        }
    }

    /// <summary>
    /// AddOrUpdate stores true whether or not FuncType is already present. The command then runs
    /// with a null parameter, and nothing runs when ExCommand is null.
    /// </summary>
    private void OnLeftButtonTapped(object sender, TappedRoutedEventArgs e)
    {
        Singleton<OneTrackControlCenter>.Instance.ClickedTypes.AddOrUpdate(FuncType, true, (k, o) => true);
        ExCommand?.Execute(null);
    }

    /// <summary>
    /// Hover starts only from a resting state, so entering during any other state, such as
    /// "Opening", changes nothing.
    /// </summary>
    private void OnLeftBtnPointerEntered(object sender, PointerRoutedEventArgs e)
    {
        if (_curState == "Opened")
        {
            UpdateStates("LeftOpenedPointerOver", true);
        }
        else if (_curState == "Normal")
        {
            UpdateStates("LeftPointerOver", true);
        }
    }

    /// <summary>
    /// Leaving from a hover or a pressed state goes back to the matching resting state, so a drag
    /// out of the left half mid-press clears the pressed look.
    /// </summary>
    private void OnLeftBtnPointerExited(object sender, PointerRoutedEventArgs e)
    {
        if (_curState == "LeftOpenedPointerOver" || _curState == "LeftOpenedPress")
        {
            UpdateStates("Opened", true);
        }
        else if (_curState == "LeftPointerOver" || _curState == "LeftPressWhole" || _curState == "LeftPressSplit")
        {
            UpdateStates("Normal", true);
        }
    }

    /// <summary>
    /// Mirrors the left release, but the right half has a single RightPress state because there is
    /// no whole or split variant.
    /// </summary>
    private void OnRightFuncPointerReleased(object sender, PointerRoutedEventArgs e)
    {
        if (_curState == "RightOpenedPress")
        {
            UpdateStates("RightOpenedPointerOver", true);
        }
        else if (_curState == "RightPress")
        {
            UpdateStates("RightPointerOver", true);
        }
    }

    /// <summary>
    /// As on the left, only hover or resting states accept a press, and the opened family keeps its
    /// own pressed state.
    /// </summary>
    private void OnRightFuncPointerPressed(object sender, PointerRoutedEventArgs e)
    {
        if (_curState == "RightOpenedPointerOver" || _curState == "Opened")
        {
            UpdateStates("RightOpenedPress", true);
        }
        else if (_curState == "RightPointerOver" || _curState == "Normal")
        {
            UpdateStates("RightPress", true);
        }
    }

    private void OnRightBtnPointerEntered(object sender, PointerRoutedEventArgs e)
    {
        if (_curState == "Opened")
        {
            UpdateStates("RightOpenedPointerOver", true);
        }
        else if (_curState == "Normal")
        {
            UpdateStates("RightPointerOver", true);
        }
    }

    /// <summary>
    /// Includes the pressed states so that leaving mid-press falls back to "Opened" or "Normal".
    /// </summary>
    private void OnRightBtnPointerExited(object sender, PointerRoutedEventArgs e)
    {
        if (_curState == "RightOpenedPointerOver" || _curState == "RightOpenedPress")
        {
            UpdateStates("Opened", true);
        }
        else if (_curState == "RightPointerOver" || _curState == "RightPress")
        {
            UpdateStates("Normal", true);
        }
    }

    /// <summary>
    /// The click is recorded before the "Opening" check, so a tap during opening is still counted
    /// but does not run RightExCommand.
    /// </summary>
    private void OnRightButtonTapped(object sender, TappedRoutedEventArgs e)
    {
        Singleton<OneTrackControlCenter>.Instance.ClickedTypes.AddOrUpdate(FuncType, true, (k, o) => true);
        if (_curState == "Opening")
        {
            return;
        }
        RightExCommand?.Execute(null);
    }

    /// <summary>
    /// Rewrites the icon URI when the group enters "Opened" or "Normal". For example, a URI ending
    /// "Wifi_Normal.svg" becomes "Wifi_Opened.svg" on entering Opened. Replace runs with ignoreCase
    /// true, and the lower-cased Contains check skips URIs that already hold the target word in any
    /// case. A null or empty URI and all other states leave the icon unchanged.
    /// </summary>
    private void OnCommonStateChanged(object sender, VisualStateChangedEventArgs e)
    {
        var toState = e.NewState.Name;
        var iconUriStr = IconSource?.UriSource?.OriginalString;
        if (string.IsNullOrEmpty(iconUriStr))
        {
            return;
        }

        if (toState == "Opened")
        {
            if (iconUriStr.ToLower().Contains("opened"))
            {
                return;
            }
            IconSource = new SvgImageSource(new Uri(iconUriStr.Replace("Normal", "Opened", true, null)));
        }

        if (toState == "Normal")
        {
            if (iconUriStr.ToLower().Contains("normal"))
            {
                return;
            }
            IconSource = new SvgImageSource(new Uri(iconUriStr.Replace("Opened", "Normal", true, null)));
        }
    }

    #endregion sender

    public ICommand RightExCommand
    {
        get => (ICommand)GetValue(RightExCommandProperty);
        set => SetValue(RightExCommandProperty, value);
    }

    /// <summary>
    /// Template parts are assigned through the properties so that applying a template again moves
    /// the handlers to the new grids. RightExCommand is read only here, so the one-column or
    /// two-column layout is fixed each time the template is applied. The final call replays the
    /// current state without transitions so that the fresh template shows it.
    /// </summary>
    protected override void OnApplyTemplate()
    {
        LeftFuncBtnElement = GetTemplateChild("LeftFuncBtn") as Grid;
        RightFuncBtnElement = GetTemplateChild("RightFuncBtn") as Grid;
        _funcZone = GetTemplateChild(nameof(FuncZone)) as Grid;

        if (RightExCommand == null)
        {
            Grid.SetColumnSpan(LeftFuncBtnElement, 2);
            RightFuncBtnElement.Visibility = Visibility.Collapsed;
        }
        var stateGroup = GetTemplateChild("CommonStates") as VisualStateGroup;
        if (stateGroup != null)
        {
            stateGroup.CurrentStateChanged += OnCommonStateChanged;
        }

        UpdateStates(_curState, false);
    }

    /// <summary>
    /// The setter unhooks all five handlers from the previous grid before hooking them to the new
    /// one. A grid therefore never gets duplicate handlers, a dropped grid stops driving the
    /// button, and assigning null just detaches.
    /// </summary>
    private Grid LeftFuncBtnElement
    {
        get => _leftFuncBtnElement;
        set
        {
            if (_leftFuncBtnElement != null)
            {
                _leftFuncBtnElement.Tapped -= OnLeftButtonTapped;
                _leftFuncBtnElement.PointerEntered -= OnLeftBtnPointerEntered;
                _leftFuncBtnElement.PointerExited -= OnLeftBtnPointerExited;
                _leftFuncBtnElement.PointerPressed -= OnLeftFuncPointerPressed;
                _leftFuncBtnElement.PointerReleased -= OnLeftFuncPointerReleased;
            }

            _leftFuncBtnElement = value;

            if (_leftFuncBtnElement != null)
            {
                _leftFuncBtnElement.Tapped += OnLeftButtonTapped;
                _leftFuncBtnElement.PointerEntered += OnLeftBtnPointerEntered;
                _leftFuncBtnElement.PointerExited += OnLeftBtnPointerExited;
                _leftFuncBtnElement.PointerPressed += OnLeftFuncPointerPressed;
                _leftFuncBtnElement.PointerReleased += OnLeftFuncPointerReleased;
            }
        }
    }

    /// <summary>
    /// Same handler move as LeftFuncBtnElement, for the right half.
    /// </summary>
    private Grid RightFuncBtnElement
    {
        get => _rightFuncBtnElement;
        set
        {
            if (_rightFuncBtnElement != null)
            {
                _rightFuncBtnElement.Tapped -= OnRightButtonTapped;
                _rightFuncBtnElement.PointerEntered -= OnRightBtnPointerEntered;
                _rightFuncBtnElement.PointerExited -= OnRightBtnPointerExited;
                _rightFuncBtnElement.PointerPressed -= OnRightFuncPointerPressed;
                _rightFuncBtnElement.PointerReleased -= OnRightFuncPointerReleased;
            }

            _rightFuncBtnElement = value;

            if (_rightFuncBtnElement != null)
            {
                _rightFuncBtnElement.Tapped += OnRightButtonTapped;
                _rightFuncBtnElement.PointerEntered += OnRightBtnPointerEntered;
                _rightFuncBtnElement.PointerExited += OnRightBtnPointerExited;
                _rightFuncBtnElement.PointerPressed += OnRightFuncPointerPressed;
                _rightFuncBtnElement.PointerReleased += OnRightFuncPointerReleased;
            }
        }
    }

    /// <summary>
    /// Plain accessor for the "FuncZone" part; setting it replaces the reference and attaches no
    /// handlers.
    /// </summary>
    public Grid FuncZone { get => _funcZone; set => _funcZone = value; }
}
