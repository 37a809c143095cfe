/*
 * Makes a button that swaps the image in its "BtnIcon" template part among three image sources. It
 * shows Normal once the template is applied and again when the pointer leaves, Hover when the
 * pointer enters, and Press when the pointer is pressed. The swaps happen only in these overrides,
 * so a later change to Normal, Hover or Press shows up at the next matching pointer event.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Media;

namespace PcControlCenter.Controls.CustomControl;

public sealed class ImageButton : Button
{
    #region 依赖属性

    public static readonly DependencyProperty NormalProperty =
     DependencyProperty.Register(nameof(Normal),
         typeof(ImageSource),
         typeof(ImageButton),
         new PropertyMetadata(null));

    public static readonly DependencyProperty PressProperty =
    DependencyProperty.Register(nameof(Press),
        typeof(ImageSource),
        typeof(ImageButton),
        new PropertyMetadata(null));

    public static readonly DependencyProperty HoverProperty =
    DependencyProperty.Register(nameof(Hover),
        typeof(ImageSource),
        typeof(ImageButton),
        new PropertyMetadata(null));

    #endregion 依赖属性

    #region 属性

    public ImageSource Normal
    {
        get => (ImageSource)GetValue(NormalProperty);
        set => SetValue(NormalProperty, value);
    }

    public ImageSource Press
    {
        get => (ImageSource)GetValue(PressProperty);
        set => SetValue(PressProperty, value);
    }

    public ImageSource Hover
    {
        get => (ImageSource)GetValue(HoverProperty);
        set => SetValue(HoverProperty, value);
    }

    #endregion 属性

    public ImageButton()
    {
        DefaultStyleKey = typeof(ImageButton);
    }

    /// <summary>
    /// Template part fetched in OnApplyTemplate; every pointer override writes its Source.
    /// </summary>
    private Image image;

    protected override void OnApplyTemplate()
    {
        base.OnApplyTemplate();
        image = GetTemplateChild("BtnIcon") as Image;
        image.Source = Normal;
    }

    protected override void OnPointerEntered(PointerRoutedEventArgs e)
    {
        base.OnPointerEntered(e);
        image.Source = Hover;
    }

    protected override void OnPointerExited(PointerRoutedEventArgs e)
    {
        base.OnPointerExited(e);
        image.Source = Normal;
    }

    /// <summary>
    /// The Press image stays shown after release until the pointer exits, which resets it to
    /// Normal.
    /// </summary>
    protected override void OnPointerPressed(PointerRoutedEventArgs e)
    {
        base.OnPointerPressed(e);
        image.Source = Press;
    }
}
