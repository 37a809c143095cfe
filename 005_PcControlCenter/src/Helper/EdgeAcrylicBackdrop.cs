/*
 * Provides a custom acrylic backdrop for a window. When a target connects, it builds a
 * DesktopAcrylicController with a light, mostly transparent tint, applies the default backdrop
 * configuration for that target, and attaches the target. When the target disconnects, it detaches
 * it and drops the controller.
 */
using Microsoft.UI.Composition.SystemBackdrops;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Media;
using Windows.UI;

namespace PcControlCenter.Helper
{
    public class EdgeAcrylicBackdrop : SystemBackdrop
    {
        private DesktopAcrylicController acrylicController;
        protected override void OnTargetConnected(Microsoft.UI.Composition.ICompositionSupportsSystemBackdrop connectedTarget, Microsoft.UI.Xaml.XamlRoot xamlRoot)
        {
            base.OnTargetConnected(connectedTarget, xamlRoot);
            acrylicController = new DesktopAcrylicController();
            // An alpha of 50 out of 255 in the tint colour, together with 0.2 tint and luminosity
            // opacity, lets most of the desktop behind show through.
            acrylicController.TintColor = Color.FromArgb((byte)50, (byte)247, (byte)247, (byte)247);
            acrylicController.TintOpacity = 0.2f;
            acrylicController.LuminosityOpacity = 0.2f;
            SystemBackdropConfiguration configuration = GetDefaultSystemBackdropConfiguration(connectedTarget, xamlRoot);
            acrylicController.SetSystemBackdropConfiguration(configuration);
            acrylicController.AddSystemBackdropTarget(connectedTarget);
        }

        protected override void OnTargetDisconnected(Microsoft.UI.Composition.ICompositionSupportsSystemBackdrop disconnectedTarget)
        {
            base.OnTargetDisconnected(disconnectedTarget);
            acrylicController.RemoveSystemBackdropTarget(disconnectedTarget);
            // Clearing the reference lets a later OnTargetConnected build a fresh controller.
            acrylicController = null;
        }
    }
}
