using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;

namespace PcClipboard.Controls
{
    /// <summary>
    /// A spinning ring, shown only while IsActive.
    /// </summary>
    public class LoadingIndicator : ContentControl
    {
        public static readonly DependencyProperty IsActiveProperty = DependencyProperty.Register(
            nameof(IsActive), typeof(bool), typeof(LoadingIndicator), new PropertyMetadata(false, (d, e) => ((LoadingIndicator)d).UpdateState()));

        private readonly RotateTransform rotate = new RotateTransform();

        public bool IsActive
        {
            get => (bool)GetValue(IsActiveProperty);
            set => SetValue(IsActiveProperty, value);
        }

        public LoadingIndicator()
        {
            Content = new Ellipse
            {
                Stroke = Brushes.DodgerBlue,
                StrokeThickness = 3,
                StrokeDashArray = new DoubleCollection { 6, 3 },
                RenderTransformOrigin = new Point(0.5, 0.5),
                RenderTransform = rotate
            };
            UpdateState();
        }

        private void UpdateState()
        {
            Visibility = IsActive ? Visibility.Visible : Visibility.Collapsed;
            var spin = IsActive ? new DoubleAnimation(0, 360, TimeSpan.FromSeconds(1)) { RepeatBehavior = RepeatBehavior.Forever } : null;
            rotate.BeginAnimation(RotateTransform.AngleProperty, spin);
        }
    }
}
