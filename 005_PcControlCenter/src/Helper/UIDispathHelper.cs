/*
 * Init captures the UI thread's dispatcher queue so other threads can post work to it through
 * TryEnqueue.
 */
using System;
using Microsoft.UI.Dispatching;
using Microsoft.UI.Xaml;

namespace PcControlCenter.Helper
{
    public class UIDispathHelper
    {
        private static DispatcherQueue? _dispatcherQueue;

        public static void Init()
        {
            _dispatcherQueue = DispatcherQueue.GetForCurrentThread();
            SubtitleTranscription.UIManager.UIManager.GetInstance().UIDispatcherQueue = DispatcherQueue.GetForCurrentThread();
            // the converters the control center's pages look up at application level
            Application.Current?.Resources.MergedDictionaries.Add(new ResourceDictionary { Source = new Uri("ms-appx:///PcControlCenter/Themes/AppResources.xaml") });
        }

        public static bool TryEnqueue(DispatcherQueueHandler callback)
        {
            // Throws if Init has not run on a thread with a queue; returns false when the queue no
            // longer accepts work.
            return _dispatcherQueue!.TryEnqueue(callback);
        }
    }
}
