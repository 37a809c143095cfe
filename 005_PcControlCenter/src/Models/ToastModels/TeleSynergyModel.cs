/*
 * Models an incoming or ongoing phone call shown as a toast, built on ToastModel with NotifyType
 * set to TeleSynergyType. Setting the phone number, name, call time or status also rewrites the
 * derived display strings PhoneInfo and StatusInfo, which are what the view binds to. Call buttons
 * are wired afterwards through SetRingCommand, which wraps the caller's four actions in
 * RelayCommands.
 */
using CommunityToolkit.Mvvm.Input;
using PcControlCenter.Helper;
using PcManagerSharedLib;
using System;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Input;
using NotifyToastType = PcControlCenter.Helper.EnumDefinition.NotifyToastType;
using TelephoneStatus = PcControlCenter.Helper.EnumDefinition.TelephoneStatus;

namespace PcControlCenter.Models.ToastModels;

/// <summary>
/// 短距离设备协同实体类
/// </summary>
public class TeleSynergyModel : ToastModel
{
    private bool _silence;
    private TelephoneStatus _telephoneStatus;
    private ICommand _answerCallCommand;
    private ICommand _rejectCallCommand;
    private ICommand _hangupCallCommand;
    private ICommand _setSilenceCommand;
    private string _phoneNumber = "";
    private string _phoneName = "";
    private string _deviceName = "";
    private string _phoneInfo = "";
    private string _statusInfo = "";
    private string _phoneTime = "";

    /// <summary>
    /// DeviceName is assigned before CurStatus because the Ringing branch of the CurStatus setter
    /// reads DeviceName into StatusInfo; in the reverse order the device name would be missing from
    /// the status text.
    /// </summary>
    public TeleSynergyModel(string phoneNumber, string deviceName, bool is_answered)
    {
        NotifyType = NotifyToastType.TeleSynergyType;
        PhoneNumber = phoneNumber;
        DeviceName = deviceName;
        CurStatus = is_answered ? TelephoneStatus.Answered : TelephoneStatus.Ringing;
    }
    public void SetRingCommand(Action answerCall, Action rejectCall, Action hangupCall, Action setSilence)
    {
        AnswerCallCommand = new RelayCommand(answerCall);
        RejectCallCommand = new RelayCommand(rejectCall);
        HangupCallCommand = new RelayCommand(hangupCall);
        SetSilenceCommand = new RelayCommand(setSilence);
    }
    public string PhoneNumber
    {
        get => _phoneNumber;
        set
        {
            // The regex groups each run of eleven digits as 3-4-4, so "13812345678" becomes "138
            // 1234 5678". Text with fewer than eleven consecutive digits passes through unchanged,
            // and every match is rewritten, not only the first.
            string format_phone = value;
            try
            {
                format_phone = Regex.Replace(format_phone, "(\\d{3})(\\d{4})(\\d{4})", "$1 $2 $3");
            }
            catch
            {
                // If Regex.Replace throws, for instance on a null value, the error is logged and
                // the finally block still stores the unformatted value.
                LogHelper.Error(GetType().Name, MethodBase.GetCurrentMethod().Name + ",phone_number:" + value + " format error.");
            }
            finally
            {
                SetProperty(ref _phoneNumber, format_phone);
                // PhoneInfo receives the formatted number, but the PhoneName setter also writes
                // PhoneInfo, so whichever of the two is set last is what the view shows.
                PhoneInfo = format_phone;
            }
        }
    }

    public string PhoneName
    {
        get => _phoneName;
        set
        {
            SetProperty(ref _phoneName, value);
            PhoneInfo = value;
        }
    }
    public string DeviceName
    {
        get => _deviceName;
        set => SetProperty(ref _deviceName, value);
    }

    public string PhoneInfo
    {
        get => _phoneInfo;
        set => SetProperty(ref _phoneInfo, value);
    }

    public string StatusInfo
    {
        get => _statusInfo;
        set => SetProperty(ref _statusInfo, value);
    }

    public string PhoneTime
    {
        get => _phoneTime;
        set
        {
            SetProperty(ref _phoneTime, value);
            // Setting the call time replaces StatusInfo with the localized answering text followed
            // by the time value as given.
            StatusInfo = ResourcesHelper.Resources("TeleCoopAnswering") + value;
        }
    }

    public bool Silence
    {
        get => _silence;
        set => SetProperty(ref _silence, value);
    }

    public TelephoneStatus CurStatus
    {
        get => _telephoneStatus;
        set
        {
            // The switch runs even when SetProperty reports no change, so reassigning Ringing
            // refreshes StatusInfo with the current DeviceName. Answered and any other state leave
            // StatusInfo as it was.
            SetProperty(ref _telephoneStatus, value);
            switch (_telephoneStatus)
            {
                case TelephoneStatus.Ringing:
                    StatusInfo = ResourcesHelper.Resources("TeleCoopComefrom") + DeviceName;
                    break;
                case TelephoneStatus.Answered:
                    break;
                default:
                    break;
            }
        }
    }
    public ICommand AnswerCallCommand
    {
        get => _answerCallCommand;
        set => SetProperty(ref _answerCallCommand, value);

    }

    public ICommand RejectCallCommand
    {
        get => _rejectCallCommand;
        set => SetProperty(ref _rejectCallCommand, value);
    }

    public ICommand HangupCallCommand
    {
        get => _hangupCallCommand;
        set => SetProperty(ref _hangupCallCommand, value);
    }
    public ICommand SetSilenceCommand
    {
        get => _setSilenceCommand;
        set => SetProperty(ref _setSilenceCommand, value);
    }
}
