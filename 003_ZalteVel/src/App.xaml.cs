using System.Windows;
using System.Windows.Interop;
using ZalteVel.Helper;
using ZalteVelSharedLib;

namespace ZalteVel;

public partial class App : Application
{
    /// <summary>
    /// Held for the whole run: its owner is the single running instance.
    /// </summary>
    private Mutex single_instance_;

    protected override void OnStartup(StartupEventArgs e)
    {
        base.OnStartup(e);
        MainHelper.InitLogger();
        var helper = MainHelper.GetInstance();
        helper.ProcessCommandLine(e.Args);

        single_instance_ = new Mutex(true, AppConsts.AppName, out bool first);
        if (!first)
        {
            // A second start hands its search, or else its wish to be seen, to the running window.
            if (!string.IsNullOrEmpty(helper.Args.SearchQuery))
                MainHelper.SendNLSearchMsg(helper.Args.SearchQuery);
            else if (!helper.Args.ActivateService)
                MainHelper.SendShowWindowMsg("");
            Shutdown();
            return;
        }

        IocHelper.Init();
        SystemEventsHelper.Init();
        MainWindow = new MainWindow();
        // Started by the main program only to bring the search up: the window stays hidden until a
        // message asks for it, but gets its handle so that it can be found.
        if (helper.Args.ActivateService)
            new WindowInteropHelper(MainWindow).EnsureHandle();
        else
            MainWindow.Show();
    }
}
