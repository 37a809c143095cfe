/*
 * Wraps a single web control for an online-service page: SetSource points it at a URL, and Close
 * shuts it down.
 */
using Microsoft.UI.Dispatching;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Input;
using PcManagerSharedLib;
using System;
using Windows.Foundation;
using Windows.Foundation.Collections;
using MivoLia.Services.Interfaces;
using MivoLia.Services;
using PcControlCenter.Services.UI;
using MivoLia.PopWindows;

namespace MivoLia.Pages
{
    public sealed partial class WebOnlineServicePage : Page
    {
        public WebOnlineServicePage()
        {
            this.InitializeComponent();
        }

        public void SetSource(string url)
        {
            string _url = url;
            // new Uri throws for a null, relative or malformed string, so callers must pass an
            // absolute URL.
            MyOnlineService.Source = new Uri(_url);
        }

        public void Close()
        {
            MyOnlineService.Close();
        }
    }
}
