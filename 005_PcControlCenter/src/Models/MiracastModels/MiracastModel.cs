/*
 * Holds bindable data for two kinds of Miracast list entries. MiracastModel describes a selectable
 * option with a title, description, image, checked state and synergy state. MiracastWindowModel
 * describes a window by its handle, title, icon and captured image. Both derive from
 * ObservableObject, so setters that go through SetProperty raise change notifications for bound
 * views. Each type receives its command through the constructor, where the command may be left
 * null.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Microsoft.UI.Xaml.Media.Imaging;
using PcControlCenter.Model.DeviceModels;
using System;
using System.Windows.Input;

namespace PcControlCenter.Models.MiracastModels;
public class MiracastModel: ObservableObject
{
    protected string _title;
    protected string _imagePath;
    protected string _description;
    protected bool _isChecked;
    protected DeviceSynergyState _deviceSynergyState;

    public string Title
    {
        get => _title;
        set=>SetProperty(ref _title,value);
    }

    public string Description { get => _description; set=>SetProperty(ref _description,value); }
    public string ImagePath { get => _imagePath;set=>SetProperty(ref _imagePath,value); }

    /// <summary>
    /// Unlike the other properties, this setter assigns the field directly, so changing
    /// SynergyState after construction raises no change notification.
    /// </summary>
    public DeviceSynergyState SynergyState { get => _deviceSynergyState;set=>_deviceSynergyState=value; }

    public bool IsChecked { get => _isChecked; set=>SetProperty(ref _isChecked,value); }

    /// <summary>
    /// This is get-only and is assigned only when the constructor receives a non-null command, so
    /// it stays null for entries built without one.
    /// </summary>
    public ICommand ButtonAction { get; }
    public MiracastModel(string title, string description, string imagePath,bool isChecked, DeviceSynergyState deviceSynergyState, ICommand command = null)
    {
        Title = title;
        Description = description;
        ImagePath = imagePath;
        IsChecked = isChecked;
        SynergyState = deviceSynergyState;
        if(command != null)
        {
            ButtonAction = command;
        }
    }
}




public class MiracastWindowModel:ObservableObject
{
    private IntPtr _hwnd;
    private string _windowTitle;
    private WriteableBitmap _windowIcon;
    private WriteableBitmap _windowCapture;

    /// <summary>
    /// This is read-only; the handle is fixed at construction and never raises a notification.
    /// </summary>
    public IntPtr HWnd => _hwnd;

    public string WindowTitle { get => _windowTitle; set=>SetProperty(ref _windowTitle ,value); }

    public WriteableBitmap WindowIcon { get => _windowIcon; set => SetProperty(ref _windowIcon, value); }

    public WriteableBitmap WindowCapture { get => _windowCapture; set => SetProperty(ref _windowCapture, value); }

    public ICommand WindowMiracastCommand { get; set; }

    public MiracastWindowModel(IntPtr hwnd, string windowTitle, WriteableBitmap windowIcon, WriteableBitmap windowCapture,ICommand windowCastCommand=null)
    {
        _hwnd = hwnd;
        WindowTitle=windowTitle;
        WindowIcon=windowIcon;
        WindowCapture=windowCapture;
        WindowMiracastCommand = windowCastCommand;
    }


}
