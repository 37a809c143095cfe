// Stand-in for WPF-UI's Wpf.Ui.Tray.Controls.NotifyIcon (the package is not served): the tray icon is
// H.NotifyIcon.Wpf's TaskbarIcon, with the tray menu under the name Menu.
using System.Windows.Controls;
using H.NotifyIcon;

namespace Wpf.Ui.Tray.Controls
{
    public class NotifyIcon : TaskbarIcon
    {
        public ContextMenu Menu
        {
            get => ContextMenu;
            set => ContextMenu = value;
        }
    }
}
