/*
 * Drives a split function tile whose template has a left button, an optional right button and a
 * surrounding function zone, all Grids found in OnApplyTemplate. Each pointer handler reads the
 * inherited _curState string, picks the next visual state from the current one and applies it
 * through UpdateStates, so the three areas together form one state machine over Normal, Opened and
 * their hover and press variants. A tap runs ExCommand on the left or RightExCommand on the right,
 * after recording FuncType in the OneTrackControlCenter click table. When the CommonStates group
 * reaches Opened or Normal, the icon URI is rewritten to match.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Media.Imaging;
using Microsoft.UI.Xaml.Navigation;
using PcControlCenter.Helper;
using PcControlCenter.Helper.onetrack;
using System;
using System.Linq;
using System.Windows.Input;

namespace PcControlCenter.Controls.CustomControl
{
    [TemplatePart(Name = "LeftFuncBtnElement", Type = typeof(Grid))]
    [TemplatePart(Name = "RightFuncBtnElement", Type = typeof(Grid))]
    [TemplatePart(Name = "FuncZone", Type = typeof(Grid))]
    [TemplateVisualState(Name = "LeftPointerOver", GroupName = "CommonStates")]
    [TemplateVisualState(Name = "LeftOpenedPointerOver", GroupName = "CommonStates")]
    [TemplateVisualState(Name = "LeftPressWhole", GroupName = "CommonStates")]
    [TemplateVisualState(Name = "LeftPressSplit", GroupName = "CommonStates")]
    [TemplateVisualState(Name = "LeftOpenedPress", GroupName = "CommonStates")]
    [TemplateVisualState(Name = "RightPointerOver", GroupName = "CommonStates")]
    [TemplateVisualState(Name = "RightOpenedPointerOver", GroupName = "CommonStates")]
    [TemplateVisualState(Name = "RightPress", GroupName = "CommonStates")]
    [TemplateVisualState(Name = "RightOpenedPress", GroupName = "CommonStates")]
    public class MultiFuncHideRightButton : SingleFuncButton
    {
        /// <summary>
        /// Template grids cached behind the matching private properties, whose setters move the
        /// event handlers from the old element to the new one.
        /// </summary>
        private Grid _leftFuncBtnElement;
        private Grid _rightFuncBtnElement;
        private Grid _funcZone;

        public MultiFuncHideRightButton()
        {
            DefaultStyleKey = typeof(MultiFuncHideRightButton);
        }

        /// <summary>
        /// Detaches the same handlers that OnApplyTemplate and the property setters attach,
        /// checking each element for null because the template may never have been applied.
        /// </summary>
        private void MultiFuncButton_Unloaded(object sender, RoutedEventArgs e)
        {
            if (GetTemplateChild("CommonStates") is VisualStateGroup visualStateGroup)
            {
                visualStateGroup.CurrentStateChanged -= OnCommonStateChanged;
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

            if (_funcZone != null)
            {
                _funcZone.PointerEntered -= OnFuncZonePointerEntered;
                _funcZone.PointerExited -= OnFuncZonePointerExited;
            }
        }

        #region

        /// <summary>
        /// Command for the right half. If it is null when the template is applied, the control
        /// becomes a single wide button; see OnApplyTemplate.
        /// </summary>
        public static readonly DependencyProperty RightExCommandProperty =
         DependencyProperty.Register("RightExCommand", typeof(ICommand),
                                     typeof(MultiFuncButton),
                                     new PropertyMetadata(null));

        public ICommand RightExCommand
        {
            get => (ICommand)GetValue(RightExCommandProperty);
            set => SetValue(RightExCommandProperty, value);
        }

        #endregion

        /// <summary>
        /// Looks up the three parts by name and lets the property setters wire their handlers. Each
        /// part must exist as a Grid, because the setters and the null-command branch use the value
        /// without checking it. With no RightExCommand the left grid spans both columns and the
        /// right grid is collapsed; nothing in this class shows the right half again if the command
        /// is set later. The last UpdateStates call, without transitions, reapplies whatever state
        /// was current before the template was applied.
        /// </summary>
        protected override void OnApplyTemplate()
        {
            LeftFuncBtnElement = GetTemplateChild("LeftFuncBtn") as Grid;
            RightFuncBtnElement = GetTemplateChild("RightFuncBtn") as Grid;
            FuncZone = GetTemplateChild("FuncZone") as Grid;
            if (RightExCommand is null)
            {
                Grid.SetColumnSpan(LeftFuncBtnElement, 2);
                RightFuncBtnElement.Visibility = Visibility.Collapsed;
            }
            if (GetTemplateChild("CommonStates") is VisualStateGroup visualStateGroup)
            {
                visualStateGroup.CurrentStateChanged += OnCommonStateChanged;
            }
            UpdateStates(_curState, false);
        }




        #region 左按钮
        /// <summary>
        /// The setter unhooks the previous grid before hooking the new one, so a reapplied template
        /// neither leaves handlers on the old element nor runs them twice.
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
                _leftFuncBtnElement.Tapped += OnLeftButtonTapped;
                _leftFuncBtnElement.PointerEntered += OnLeftBtnPointerEntered;
                _leftFuncBtnElement.PointerExited += OnLeftBtnPointerExited;
                _leftFuncBtnElement.PointerPressed += OnLeftFuncPointerPressed;
                _leftFuncBtnElement.PointerReleased += OnLeftFuncPointerReleased;
            }
        }



        /// <summary>
        /// Returns a press to its hover state and keeps the opened or closed flavour:
        /// LeftOpenedPress becomes LeftOpenedPointerOver, and either closed press variant becomes
        /// LeftPointerOver.
        /// </summary>
        private void OnLeftFuncPointerReleased(object sender, PointerRoutedEventArgs e)
        {
            if (_curState == "LeftOpenedPress")
            {
                UpdateStates("LeftOpenedPointerOver", true);
                return;
            }
            if (_curState == "LeftPressWhole" || _curState == "LeftPressSplit")
            {
                UpdateStates("LeftPointerOver", true);
            }
        }

        /// <summary>
        /// A press from an opened hover or rest state goes to LeftOpenedPress. A press from a
        /// closed one picks LeftPressWhole when there is no right command, because the left grid
        /// then spans the tile, and LeftPressSplit otherwise. Any other current state is kept.
        /// </summary>
        private void OnLeftFuncPointerPressed(object sender, PointerRoutedEventArgs e)
        {
            if (_curState == "LeftOpenedPointerOver" || _curState == "Opened")
            {
                UpdateStates("LeftOpenedPress", true);
                return;
            }
            if (_curState == "LeftPointerOver" || _curState == "Normal")
            {
                if (RightExCommand is null)
                {
                    UpdateStates("LeftPressWhole", true);
                    return;
                }
                UpdateStates("LeftPressSplit", true);
            }
        }

        private void OnLeftButtonTapped(object sender, TappedRoutedEventArgs e)
        {
            // Adds or overwrites the FuncType entry with true in the tracking table, then runs the
            // left command if one is set.
            Singleton<OneTrackControlCenter>.Instance.ClickedTypes.AddOrUpdate(FuncType, true, (k, o) => true); ExCommand?.Execute(null);
        }

        /// <summary>
        /// Entering from the zone or from the right half maps opened-side states to
        /// LeftOpenedPointerOver and closed-side states to LeftPointerOver. Any other state is only
        /// written to the console and kept.
        /// </summary>
        private void OnLeftBtnPointerEntered(object sender, PointerRoutedEventArgs e)
        {
            if (_curState == "Opened" || _curState == "FuncZoneOpenedPointerOver" || _curState == "RightOpenedPointerOver")
            {
                UpdateStates("LeftOpenedPointerOver", true);
                return;
            }
            if (_curState == "Normal" || _curState == "FuncZonePointerOver" || _curState == "RightPointerOver")
            {
                UpdateStates("LeftPointerOver", true);
                return;
            }
            Console.WriteLine(_curState);
        }

        /// <summary>
        /// Leaving the left grid assumes the pointer moves onto the right half, so hover states
        /// switch to their right-side equivalents. If the pointer actually left the tile and the
        /// zone's exit handler runs afterwards, that handler maps RightOpenedPointerOver to Opened
        /// and RightPointerOver to Normal. A closed press dragged off the left half goes straight
        /// to Normal.
        /// </summary>
        private void OnLeftBtnPointerExited(object sender, PointerRoutedEventArgs e)
        {
            if (_curState == "LeftOpenedPointerOver" || _curState == "LeftOpenedPress")
            {
                UpdateStates("RightOpenedPointerOver", true);
                return;
            }
            if (_curState == "LeftPressWhole" || _curState == "LeftPressSplit")
            {
                UpdateStates("Normal", true);
                return;
            }
            if (_curState == "FuncZonePointerOver" || _curState == "LeftPointerOver")
            {
                UpdateStates("RightPointerOver", true);
            }
        }
        #endregion

        #region 右按钮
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
                _rightFuncBtnElement.Tapped += OnRightButtonTapped;
                _rightFuncBtnElement.PointerEntered += OnRightBtnPointerEntered;
                _rightFuncBtnElement.PointerExited += OnRightBtnPointerExited;
                _rightFuncBtnElement.PointerPressed += OnRightFuncPointerPressed;
                _rightFuncBtnElement.PointerReleased += OnRightFuncPointerReleased;
            }
        }

        /// <summary>
        /// Mirrors the left release: a right press goes back to the matching right hover state.
        /// </summary>
        private void OnRightFuncPointerReleased(object sender, PointerRoutedEventArgs e)
        {
            if (_curState == "RightOpenedPress")
            {
                UpdateStates("RightOpenedPointerOver", true);
                return;
            }
            if (_curState == "RightPress")
            {
                UpdateStates("RightPointerOver", true);
            }
        }

        /// <summary>
        /// There is a single closed press variant, RightPress, because the right half never spans
        /// the whole tile.
        /// </summary>
        private void OnRightFuncPointerPressed(object sender, PointerRoutedEventArgs e)
        {
            if (_curState == "RightOpenedPointerOver" || _curState == "Opened")
            {
                UpdateStates("RightOpenedPress", true);
                return;
            }
            if (_curState == "RightPointerOver" || _curState == "Normal")
            {
                UpdateStates("RightPress", true);
            }
        }

        /// <summary>
        /// Entering from the zone or from a rest state picks RightOpenedPointerOver or
        /// RightPointerOver. Any other state is kept.
        /// </summary>
        private void OnRightBtnPointerEntered(object sender, PointerRoutedEventArgs e)
        {
            if (_curState == "Opened" || _curState == "FuncZoneOpenedPointerOver")
            {
                UpdateStates("RightOpenedPointerOver", true);
                return;
            }
            if (_curState == "Normal" || _curState == "FuncZonePointerOver")
            {
                UpdateStates("RightPointerOver", true);
            }
        }

        /// <summary>
        /// The reverse of the left exit: leaving the right half assumes the pointer moved onto the
        /// left half. A closed right press dragged off becomes LeftPointerOver, whereas a closed
        /// left press dragged off becomes Normal.
        /// </summary>
        private void OnRightBtnPointerExited(object sender, PointerRoutedEventArgs e)
        {
            if (_curState == "RightOpenedPointerOver" || _curState == "RightOpenedPress")
            {
                UpdateStates("LeftOpenedPointerOver", true);
                return;
            }
            if (_curState == "FuncZonePointerOver" || _curState == "RightPointerOver" || _curState == "RightPress")
            {
                UpdateStates("LeftPointerOver", true);
            }
        }

        private void OnRightButtonTapped(object sender, TappedRoutedEventArgs e)
        {
            // The click is recorded even while the state is Opening; in that state only the right
            // command is skipped.
            Singleton<OneTrackControlCenter>.Instance.ClickedTypes.AddOrUpdate(FuncType, true, (k, o) => true);

            if (_curState == "Opening") return;

            RightExCommand?.Execute(null);
        }
        #endregion
        #region 功能区

        /// <summary>
        /// Outer grid of the template. Its enter and exit events separate hovering anywhere in the
        /// tile from the Normal and Opened rest states.
        /// </summary>
        public Grid FuncZone
        {
            get => _funcZone;

            set
            {
                if (_funcZone != null)
                {
                    _funcZone.PointerEntered -= OnFuncZonePointerEntered;
                    _funcZone.PointerExited -= OnFuncZonePointerExited;
                }
                _funcZone = value;
                _funcZone.PointerEntered += OnFuncZonePointerEntered;
                _funcZone.PointerExited += OnFuncZonePointerExited;
            }
        }

        /// <summary>
        /// Only the rest states react, so entering the zone while a button state is active keeps
        /// that state.
        /// </summary>
        private void OnFuncZonePointerEntered(object sender, PointerRoutedEventArgs e)
        {
            if (_curState == "Opened")
            {
                UpdateStates("FuncZoneOpenedPointerOver", true);
                return;
            }
            if (_curState == "Normal")
            {
                UpdateStates("FuncZonePointerOver", true);
            }
        }

        /// <summary>
        /// Any opened-side hover returns to Opened and any closed-side hover returns to Normal.
        /// Press states are left to the release handlers.
        /// </summary>
        private void OnFuncZonePointerExited(object sender, PointerRoutedEventArgs e)
        {
            if (_curState == "FuncZoneOpenedPointerOver" || _curState == "LeftOpenedPointerOver" || _curState == "RightOpenedPointerOver")
            {
                UpdateStates("Opened", true);
                return;
            }
            if (_curState == "LeftPointerOver" || _curState == "RightPointerOver" || _curState == "FuncZonePointerOver")
            {
                UpdateStates("Normal", true);
            }
        }
        #endregion


        /// <summary>
        /// Keeps the icon URI in step with the rest state by swapping the Normal and Opened
        /// substrings; for example, a path ending in Icon_Normal.svg becomes Icon_Opened.svg when
        /// Opened is reached. The contains check ignores case but Replace is case-sensitive, so
        /// only the capitalised words are swapped. If there is no icon path, or the new state is a
        /// hover or press state, nothing changes.
        /// </summary>
        private void OnCommonStateChanged(object sender, VisualStateChangedEventArgs e)
        {
            var stateName = e.NewState.Name;
            var path = IconSource?.UriSource?.OriginalString;
            if (string.IsNullOrEmpty(path))
            {
                return;
            }
            if (stateName == "Opened")
            {
                if (path.ToLower().Contains("opened"))
                {
                    return;
                }
                IconSource = new SvgImageSource(new Uri(path.Replace("Normal", "Opened")));
            }
            if (stateName == "Normal")
            {
                if (path.ToLower().Contains("normal"))
                {
                    return;
                }
                IconSource = new SvgImageSource(new Uri(path.Replace("Opened", "Normal")));
            }
        }
    }
}
