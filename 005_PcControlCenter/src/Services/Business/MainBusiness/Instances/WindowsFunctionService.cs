/*
 * Launches Windows tools and bundled programs as separate processes. The tool shortcuts and the
 * search bar go through OpenProcess, which uses the shell so bare names like calc.exe resolve, and
 * which logs any start failure. The AI search app starts directly from the application folder.
 */
using PcControlCenter.Services.Business.MainBusiness.Interfaces;
using PcManagerSharedLib;
using System;
using System.Diagnostics;

namespace PcControlCenter.Services.Business.MainBusiness.Instances
{
    public class WindowsFunctionService : IWindowsFunctionService
    {
        void IWindowsFunctionService.OpenCalculator()
        {
            OpenProcess("calc.exe");
        }

        void IWindowsFunctionService.OpenNotebook()
        {
            OpenProcess("notepad.exe");
        }

        void IWindowsFunctionService.OpenScreenShot()
        {
            OpenProcess("snippingtool.exe");
        }

        void IWindowsFunctionService.OpenTaskManager()
        {
            OpenProcess("taskmgr.exe");
        }

        void IWindowsFunctionService.OpenBratelixAISearch()
        {
            var path = AppDomain.CurrentDomain.BaseDirectory +@"Search\BratelixAISearch.exe";
            var psi = new ProcessStartInfo
            {
                FileName = path,
                UseShellExecute = false,
            };
            // UseShellExecute false is required for EnvironmentVariables to take effect. Removing
            // this variable keeps the child from inheriting this process's WebView2 data folder,
            // and start errors here are not caught.
            psi.EnvironmentVariables.Remove("WEBVIEW2_USER_DATA_FOLDER");
            Process.Start(psi);
        }

        void IWindowsFunctionService.OpenBratelixAISearchBar(string path)
        {
            OpenProcess(path);
        }

        private void OpenProcess(string processName)
        {
            try
            {
                // With the shell, bare program names resolve through the system path, so no
                // directory is needed.
                Process.Start(new ProcessStartInfo
                {
                    FileName = processName,
                    UseShellExecute = true
                });
            }
            catch (Exception ex)
            {
                LogHelper.Error("WindowsFunctionService ProcessStartInfo", ex.Message + ex.StackTrace);
            }

        }
    }
}
