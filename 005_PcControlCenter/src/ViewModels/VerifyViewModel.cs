/*
 * Holds the state of a verification-code window for a TV device and runs a 60-second countdown
 * from the moment the view model is built. CountdownSeconds drops by one each second, and
 * CountdownFinished is raised when it reaches zero. StopCountdown cancels the pending delay, so
 * the event is not raised.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using PcControlCenter.Model.DeviceModels;
using System;
using System.Threading;
using System.Threading.Tasks;
using Window = Microsoft.UI.Xaml.Window;
using System.Windows.Input;
using Microsoft.UI.Xaml;
using Windows.System;
using Windows.Foundation.Metadata;

namespace PcControlCenter.ViewModels;
public class VerifyViewModel : ObservableObject
{
    private DeviceTVModel _device;
    public DeviceTVModel Device
    {
        get
        {
            return _device;
        }
        set
        {
            SetProperty(ref _device, value);
        }
    }

    private CancellationTokenSource cancellationTokenSource;

    private bool _isVerificationCodeError;
    public bool IsVerificationCodeError
    {
        get
        {
            return _isVerificationCodeError;
        }
        set
        {
            SetProperty(ref _isVerificationCodeError, value);
        }
    }

    private bool _isLoading;
    public bool IsLoading
    {
        get
        {
            return _isLoading;
        }
        set
        {
            SetProperty(ref _isLoading, value);
        }
    }

    private int countdownSeconds = 60;

    public int CountdownSeconds
    {
        get { return countdownSeconds; }
        set
        {
            // Raises the change only when the value differs, which is the same check SetProperty
            // would make.
            if (countdownSeconds != value)
            {
                countdownSeconds = value;
                OnPropertyChanged(nameof(CountdownSeconds));
            }
        }
    }

    public ICommand CloseWindowCommand { get; set; }

    public VerifyViewModel()
    {
        // Not awaited; the constructor returns at the first delay, and by then the token source
        // already exists, so StopCountdown can cancel right away.
        StartCountdownAsync();
    }

    public void StopCountdown()
    {
        cancellationTokenSource?.Cancel();
    }
    private async Task StartCountdownAsync()
    {
        cancellationTokenSource = new CancellationTokenSource();
        while (CountdownSeconds > 0)
        {
            // Cancelling makes this delay throw inside the returned task, which ends the loop
            // before OnCountdownFinished.
            await Task.Delay(1000, cancellationTokenSource.Token);
            CountdownSeconds--;
        }
        OnCountdownFinished();
    }

    public event Action CountdownFinished;
    private void OnCountdownFinished()
    {
        CountdownFinished?.Invoke();
    }
}
