/*
 * Holds one account's id, name, avatar image and image padding as observable properties; each
 * setter goes through SetProperty, so bound WPF views are notified only when a value actually
 * changes.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;

using System.Windows;
using System.Windows.Media;

namespace ZalteVel.Models;

public class AccountModel : ObservableObject
{
    private string _id;
    public string Id
    {
        get => _id;
        set => SetProperty(ref _id, value);
    }

    private string _name;
    public string Name
    {
        get => _name;
        set => SetProperty(ref _name, value);
    }

    private ImageSource _avatarSource;
    public ImageSource AvatarSource
    {
        get => _avatarSource;
        set => SetProperty(ref _avatarSource, value);
    }

    /// <summary>
    /// Starts at a uniform -5 on all four sides rather than zero.
    /// </summary>
    private Thickness _imagePadding = new Thickness(-5);
    public Thickness ImagePadding
    {
        get => _imagePadding;
        set => SetProperty(ref _imagePadding, value);
    }


    public AccountModel()
    {

    }
}
