using Microsoft.UI.Dispatching;

namespace PcControlCenter.Helper
{
    public class UIDispathHelper
    {
        private static DispatcherQueue? _dispatcherQueue;

        /// <summary>
        /// Must be called on the UI thread; the queue of the calling thread is kept for later.
        /// </summary>
        public static void Init()
        {
            _dispatcherQueue = DispatcherQueue.GetForCurrentThread();
            SubtitleTranscription.UIManager.UIManager.GetInstance().UIDispatcherQueue = DispatcherQueue.GetForCurrentThread();
        }

        public static bool TryEnqueue(DispatcherQueueHandler callback)
        {
            // Calling this before Init throws, because the queue is still null.
            return _dispatcherQueue!.TryEnqueue(callback);
        }
    }
}
