// PLACEHOLDER for the Lottie-generated loading animation, whose animation file is not in the tree:
// a blank source, so a player showing it draws nothing.
using Microsoft.UI.Composition;
using Microsoft.UI.Xaml.Controls;

namespace AnimatedVisuals;

public sealed class Loading_light : IAnimatedVisualSource
{
    // the members a Lottie-generated source shows to XAML: no frames, no markers
    public double FrameCount => 0;

    public double Framerate => 60;

    public TimeSpan Duration => TimeSpan.Zero;

    public IReadOnlyDictionary<string, double> Markers { get; } = new Dictionary<string, double>();

    public IAnimatedVisual TryCreateAnimatedVisual(Compositor compositor, out object diagnostics)
    {
        diagnostics = null;
        return null;
    }
}
