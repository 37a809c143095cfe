/*
 * Common-notification toast whose left button text counts down the seconds left before the toast
 * times out, refreshed once per second.
 */
using CommunityToolkit.Mvvm.Input;
using Microsoft.UI.Dispatching;
using PcControlCenter.Helper;
using static PcControlCenter.Helper.EnumDefinition;

namespace PcControlCenter.Models.ToastModels
{
    public class SetPowerToastModel : ToastModel
    {
        public SetPowerToastModel()
        {
            NotifyType = NotifyToastType.CommonNotifyType;
        }

        public void InitSetLeftButtonContentTimer()
        {
            // Without a timeout timer there is no countdown and the left button text stays
            // unchanged.
            if (_timeoutTick != null)
            {
                // Interval is in milliseconds, so 10000 gives 10. The ticks then show 9, 8 … 1,
                // and at 0 the per-second timer stops.
                var sec = _timeoutTick.Interval / 1000;
                var timer = new System.Timers.Timer(1000);
                timer.Elapsed += new System.Timers.ElapsedEventHandler((s, e) =>
                {
                    sec--;
                    if (sec > 0)
                    {
                        UpdateTime(sec);
                    }
                    else
                    {
                        timer.Stop();
                    }
                });
                timer.Start();
            }
        }

        private void UpdateTime(double sec)
        {
            // System.Timers.Timer raises Elapsed on a thread-pool thread, so the text update is
            // queued onto the UI thread.
            UIDispathHelper.TryEnqueue(() =>
            {
                LeftButtonContent = string.Format(ResourcesHelper.MainResources("FirstPowerSavePopUp/cancel"), sec);
            });
        }
    }
}
