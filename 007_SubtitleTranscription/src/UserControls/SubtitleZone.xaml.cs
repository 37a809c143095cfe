/*
 * Every dependency property below is registered with one shared change callback, so a change to
 * any of them (text, font, layout type, work state or language) runs RefreshZone. RefreshZone
 * recomputes the row heights, the pane visibilities, the shown history and time tip, the text
 * languages and the font metrics in one pass. It also writes some of those same properties, and a
 * write that changes a value re-enters RefreshZone; the nested pass computes the same values, so
 * it settles. Both scroll viewers report to one handler that keeps RollBackView, and RefreshZone
 * reads that flag last to decide whether to jump both panes to their final line.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using SubtitleTranscription.Utils;

namespace SubtitleTranscription.UserControls
{
    /// <summary>
    /// The caption area of the subtitle window: the saved text and the live line of the original and
    /// of the translation, the status text while nothing is being transcribed, and the time of the
    /// last saved line. The panes follow SubtitleZoneType; the text keeps scrolling to the newest line
    /// unless the user has scrolled back.
    /// </summary>
    public sealed partial class SubtitleZone : UserControl
    {
        /// <summary>
        /// The handlers are attached after InitializeComponent, because OriginScroll and
        /// TranslationScroll exist only once the markup has been loaded.
        /// </summary>
        public SubtitleZone()
        {
            this.InitializeComponent();
            OriginScroll.ViewChanged += Scroll_ViewChanged;
            TranslationScroll.ViewChanged += Scroll_ViewChanged;
        }

        /// <summary>
        /// T is both the registered property type and the default's type, so it must match the cast
        /// in the matching CLR property; each property gets OnZoneChanged as its callback.
        /// </summary>
        private static DependencyProperty Register<T>(string name, T defaultValue)
        {
            return DependencyProperty.Register(name, typeof(T), typeof(SubtitleZone), new PropertyMetadata(defaultValue, OnZoneChanged));
        }

        public static readonly DependencyProperty PreOriginalTxtProperty = Register(nameof(PreOriginalTxt), "");
        public static readonly DependencyProperty NewOriginalTxtProperty = Register(nameof(NewOriginalTxt), "");
        public static readonly DependencyProperty PreTranslationTxtProperty = Register(nameof(PreTranslationTxt), "");
        public static readonly DependencyProperty NewTranslationTxtProperty = Register(nameof(NewTranslationTxt), "");
        /// <summary>
        /// Font size and line height are stored as int and become double when RefreshZone assigns
        /// them to the text blocks.
        /// </summary>
        public static readonly DependencyProperty ZoneFontSizeProperty = Register(nameof(ZoneFontSize), 18);
        public static readonly DependencyProperty ZoneLineHeightProperty = Register(nameof(ZoneLineHeight), 30);
        /// <summary>
        /// By default both panes are shown and the zone starts suspended, so the status panes are
        /// visible until SubtitleWorkState becomes kWorking.
        /// </summary>
        public static readonly DependencyProperty SubtitleZoneTypeProperty = Register(nameof(SubtitleZoneType), SubtitleZoneType.kShowBotnZones);
        public static readonly DependencyProperty SubtitleWorkStateProperty = Register(nameof(SubtitleWorkState), SubtitleWorkState.kSuspend);
        public static readonly DependencyProperty SubtitleZoneLanguageProperty = Register(nameof(SubtitleZoneLanguage), DllHelper.LanguageType.kZhcn);
        public static readonly DependencyProperty OriginalSuspendTxtProperty = Register(nameof(OriginalSuspendTxt), "");
        public static readonly DependencyProperty TranslationSuspendTxtProperty = Register(nameof(TranslationSuspendTxt), "");
        /// <summary>
        /// The type argument is spelled out because a null default gives the compiler nothing to
        /// infer it from.
        /// </summary>
        public static readonly DependencyProperty PreOriginTxtsProperty = Register<List<StringBuilder>>(nameof(PreOriginTxts), null);
        public static readonly DependencyProperty PreTranslationTxtsProperty = Register<List<StringBuilder>>(nameof(PreTranslationTxts), null);
        public static readonly DependencyProperty TimeTipListsProperty = Register<List<List<string>>>(nameof(TimeTipLists), null);
        public static readonly DependencyProperty HistoryOriginalTxtProperty = Register(nameof(HistoryOriginalTxt), "");
        public static readonly DependencyProperty HistoryTranslationTxtProperty = Register(nameof(HistoryTranslationTxt), "");
        public static readonly DependencyProperty OriginTxtZoneVisibilityProperty = Register(nameof(OriginTxtZoneVisibility), Visibility.Visible);
        public static readonly DependencyProperty OriginSuspendZoneVisibilityProperty = Register(nameof(OriginSuspendZoneVisibility), Visibility.Visible);
        public static readonly DependencyProperty TranslationTxtZoneVisibilityProperty = Register(nameof(TranslationTxtZoneVisibility), Visibility.Visible);
        public static readonly DependencyProperty TranslationSuspendZoneVisibilityProperty = Register(nameof(TranslationSuspendZoneVisibility), Visibility.Visible);
        public static readonly DependencyProperty TimeTipTxtProperty = Register(nameof(TimeTipTxt), "");

        public string PreOriginalTxt { get => (string)GetValue(PreOriginalTxtProperty); set => SetValue(PreOriginalTxtProperty, value); }
        public string NewOriginalTxt { get => (string)GetValue(NewOriginalTxtProperty); set => SetValue(NewOriginalTxtProperty, value); }
        public string PreTranslationTxt { get => (string)GetValue(PreTranslationTxtProperty); set => SetValue(PreTranslationTxtProperty, value); }
        public string NewTranslationTxt { get => (string)GetValue(NewTranslationTxtProperty); set => SetValue(NewTranslationTxtProperty, value); }
        public int ZoneFontSize { get => (int)GetValue(ZoneFontSizeProperty); set => SetValue(ZoneFontSizeProperty, value); }
        public int ZoneLineHeight { get => (int)GetValue(ZoneLineHeightProperty); set => SetValue(ZoneLineHeightProperty, value); }
        public SubtitleZoneType SubtitleZoneType { get => (SubtitleZoneType)GetValue(SubtitleZoneTypeProperty); set => SetValue(SubtitleZoneTypeProperty, value); }
        public SubtitleWorkState SubtitleWorkState { get => (SubtitleWorkState)GetValue(SubtitleWorkStateProperty); set => SetValue(SubtitleWorkStateProperty, value); }
        public DllHelper.LanguageType SubtitleZoneLanguage { get => (DllHelper.LanguageType)GetValue(SubtitleZoneLanguageProperty); set => SetValue(SubtitleZoneLanguageProperty, value); }
        public string OriginalSuspendTxt { get => (string)GetValue(OriginalSuspendTxtProperty); set => SetValue(OriginalSuspendTxtProperty, value); }
        public string TranslationSuspendTxt { get => (string)GetValue(TranslationSuspendTxtProperty); set => SetValue(TranslationSuspendTxtProperty, value); }
        /// <summary>
        /// Every 2048-character chunk of the saved text; the view shows the last one (PreOriginalTxt).
        /// </summary>
        public List<StringBuilder> PreOriginTxts { get => (List<StringBuilder>)GetValue(PreOriginTxtsProperty); set => SetValue(PreOriginTxtsProperty, value); }
        public List<StringBuilder> PreTranslationTxts { get => (List<StringBuilder>)GetValue(PreTranslationTxtsProperty); set => SetValue(PreTranslationTxtsProperty, value); }
        /// <summary>
        /// The time tips of each chunk, one per saved original line.
        /// </summary>
        public List<List<string>> TimeTipLists { get => (List<List<string>>)GetValue(TimeTipListsProperty); set => SetValue(TimeTipListsProperty, value); }
        public string HistoryOriginalTxt { get => (string)GetValue(HistoryOriginalTxtProperty); set => SetValue(HistoryOriginalTxtProperty, value); }
        public string HistoryTranslationTxt { get => (string)GetValue(HistoryTranslationTxtProperty); set => SetValue(HistoryTranslationTxtProperty, value); }
        public Visibility OriginTxtZoneVisibility { get => (Visibility)GetValue(OriginTxtZoneVisibilityProperty); set => SetValue(OriginTxtZoneVisibilityProperty, value); }
        public Visibility OriginSuspendZoneVisibility { get => (Visibility)GetValue(OriginSuspendZoneVisibilityProperty); set => SetValue(OriginSuspendZoneVisibilityProperty, value); }
        public Visibility TranslationTxtZoneVisibility { get => (Visibility)GetValue(TranslationTxtZoneVisibilityProperty); set => SetValue(TranslationTxtZoneVisibilityProperty, value); }
        public Visibility TranslationSuspendZoneVisibility { get => (Visibility)GetValue(TranslationSuspendZoneVisibilityProperty); set => SetValue(TranslationSuspendZoneVisibilityProperty, value); }
        public string TimeTipTxt { get => (string)GetValue(TimeTipTxtProperty); set => SetValue(TimeTipTxtProperty, value); }

        /// <summary>
        /// True while the user has scrolled back from the newest line; the text then stays where it is.
        /// </summary>
        public bool RollBackView { get; set; }
        /// <summary>
        /// These are plain properties recomputed on every RefreshZone and raise no change
        /// notification of their own.
        /// </summary>
        public bool OriginVisible { get; set; } = true;
        public bool TranslationVisible { get; set; } = true;

        private static void OnZoneChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((SubtitleZone)d).RefreshZone();
        }

        private void RefreshZone()
        {
            // Only kOnlyShowTranslationZone hides the original and only kOnlyShowOriginZone hides
            // the translation; any other type, such as kShowBotnZones, shows both.
            OriginVisible = SubtitleZoneType != SubtitleZoneType.kOnlyShowTranslationZone;
            TranslationVisible = SubtitleZoneType != SubtitleZoneType.kOnlyShowOriginZone;
            // The status text is shown in every work state except kWorking.
            bool showState = SubtitleWorkState != SubtitleWorkState.kWorking;
            // Star heights let the visible rows split the space: with both shown each gets 1* and
            // half the height; with one hidden it gets 0* and the other row takes everything.
            OriginRow.Height = new GridLength(OriginVisible ? 1 : 0, GridUnitType.Star);
            TranslationRow.Height = new GridLength(TranslationVisible ? 1 : 0, GridUnitType.Star);
            OriginTxtZoneVisibility = OriginVisible ? Visibility.Visible : Visibility.Collapsed;
            TranslationTxtZoneVisibility = TranslationVisible ? Visibility.Visible : Visibility.Collapsed;
            // A status pane needs its text pane to be visible as well as a non-working state, so
            // hiding a pane also hides its status text.
            OriginSuspendZoneVisibility = OriginVisible && showState ? Visibility.Visible : Visibility.Collapsed;
            TranslationSuspendZoneVisibility = TranslationVisible && showState ? Visibility.Visible : Visibility.Collapsed;

            // Only the last chunk is shown; earlier chunks in PreOriginTxts and PreTranslationTxts
            // are not read here.
            HistoryOriginalTxt = PreOriginalTxt;
            HistoryTranslationTxt = PreTranslationTxt;
            // Gives the last tip of the last chunk, or "" when the list is null, has no chunks, or
            // its last chunk is empty; for example [[a, b], [c]] gives "c" and [[a], []] gives "".
            TimeTipTxt = TimeTipLists?.LastOrDefault()?.LastOrDefault() ?? "";

            // The original pane speaks the chosen language, the translation pane the other one.
            bool zh = SubtitleZoneLanguage == DllHelper.LanguageType.kZhcn;
            // Any language other than kZhcn is treated as English in both panes.
            OriginTxt.Language = zh ? "zh-CN" : "en-US";
            TranslationTxt.Language = zh ? "en-US" : "zh-CN";
            foreach (TextBlock text in new[] { OriginTxt, TranslationTxt, OriginSuspend, TranslationSuspend })
            {
                text.FontSize = ZoneFontSize;
                text.LineHeight = ZoneLineHeight;
            }

            // The panes are moved only while the user sits at the bottom; after a scroll back, new
            // text arrives without moving the view.
            if (!RollBackView)
            {
                ScrollToEnd(OriginScroll);
                ScrollToEnd(TranslationScroll);
            }
        }

        private static void ScrollToEnd(ScrollViewer scroll)
        {
            // Layout is updated first so ScrollableHeight already includes the text just set;
            // otherwise the jump would use the old height and stop short of the newest line.
            scroll.UpdateLayout();
            // Null horizontal offset and zoom keep their current values; the final true makes the
            // jump without animation.
            scroll.ChangeView(null, scroll.ScrollableHeight, null, true);
        }

        private void Scroll_ViewChanged(object sender, ScrollViewerViewChangedEventArgs e)
        {
            // Intermediate events during a drag or an animated scroll are skipped, so only the
            // resting position decides the flag.
            if (!e.IsIntermediate)
            {
                var scroll = (ScrollViewer)sender;
                // Either viewer can set the flag, and it stops auto-scrolling of both panes; for
                // example, with ScrollableHeight 400, an offset of 380 sets it true and 400 sets
                // it false, and content shorter than the viewport (0 and 0) leaves it false.
                RollBackView = scroll.VerticalOffset < scroll.ScrollableHeight;
            }
        }
    }
}
