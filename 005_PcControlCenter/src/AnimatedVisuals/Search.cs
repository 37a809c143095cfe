// PLACEHOLDER for the Lottie-generated searching animation of the device list, whose animation file is not in the
// tree: a blank source, so a player showing it draws nothing.
using Microsoft.UI.Composition;
using Microsoft.UI.Xaml.Controls;

namespace PcControlCenter.AnimatedVisuals;

public sealed class Search : IAnimatedVisualSource
{
    public IAnimatedVisual TryCreateAnimatedVisual(Compositor compositor, out object diagnostics)
    {
        diagnostics = null;
        return null;
    }

    public void StopAnimatedVisual()
    {
    }
}
