// PLACEHOLDER for the Lottie-generated loading animation, whose animation file is not in the tree:
// a blank source, so a player showing it draws nothing.
using Microsoft.UI.Composition;
using Microsoft.UI.Xaml.Controls;

namespace AnimatedVisuals;

public sealed class Loading_light : IAnimatedVisualSource
{
    public IAnimatedVisual TryCreateAnimatedVisual(Compositor compositor, out object diagnostics)
    {
        diagnostics = null;
        return null;
    }
}
