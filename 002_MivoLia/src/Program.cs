/*
 * Starts the app: it checks that the XAML runtime can run, sets up COM wrappers, then starts the
 * XAML application loop and creates App on the UI thread.
 */
using Microsoft.UI.Xaml;
using System;
using Microsoft.UI.Dispatching;
using WinRT;
using System.Runtime.InteropServices;
using PcManagerSharedLib;

namespace MivoLia;
public static class Program
{
            [global::System.Runtime.InteropServices.DllImport("Microsoft.ui.xaml.dll")]
            private static extern void XamlCheckProcessRequirements();

            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler", "3.0.0.2405")]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            [global::System.STAThreadAttribute]
            static void Main(string[] args)
            {
                XamlCheckProcessRequirements();
                ComWrappersSupport.InitializeComWrappers();
                global::Microsoft.UI.Xaml.Application.Start((p) => 
                {
                    // Installing a dispatcher-backed synchronization context before App is created
                    // makes awaits in UI code resume on the dispatcher thread.
                    var context = new DispatcherQueueSynchronizationContext(DispatcherQueue.GetForCurrentThread());
                    System.Threading.SynchronizationContext.SetSynchronizationContext(context);
                    new App();
                });
            }
}
