/*
 * Plain data holders for views: a navigation entry whose Navigated flag raises change
 * notification, an app record with id, name, path and icon, and an object list tagged with a Key
 * for grouping.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Microsoft.UI.Xaml.Media;
using System.Windows.Input;

namespace MivoLia.ViewModels;

public class AppNavigationModel : ObservableObject
{
    public string Display { get; set; }
    public ICommand NavigationCommand { get; set; }
    //是否跳转过
    private bool _navigated = false;
    public bool Navigated
    {
        get { return _navigated; }
        set
        {
            // SetProperty raises PropertyChanged only when the value differs; the other properties
            // here never notify, so later changes to them reach no binding.
            SetProperty(ref _navigated, value);
        }
    }
}

public class AppModel
{
    public string AppId { get; set; }

    public string AppName { get; set; }

    public string AppPath { get; set; }


    public ImageSource AppIcon { get; set; }

}

public class GroupInfoList : List<object>
{
    /// <summary>
    /// The items are copied into the list; Key stays null until set.
    /// </summary>
    public GroupInfoList(IEnumerable<object> items) : base(items)
    {
    }
    public object Key { get; set; }
}
