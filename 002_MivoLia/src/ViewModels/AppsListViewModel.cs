using CommunityToolkit.Mvvm.ComponentModel;

namespace MivoLia.ViewModels;

/// <summary>
/// The apps of the apps-list pop-up, grouped by the first letter of their name (the page's navigation letters).
/// </summary>
public class AppsListViewModel : ObservableObject
{
    private static readonly AppsListViewModel s_instance = new();

    public List<GroupInfoList> AppsList { get; private set; } = new();

    public static AppsListViewModel GetInstance(List<AppModel> apps)
    {
        s_instance.AppsList = apps
            .Where(app => !string.IsNullOrEmpty(app.AppName))
            .GroupBy(app => char.ToUpperInvariant(app.AppName[0]))
            .OrderBy(group => group.Key)
            .Select(group => new GroupInfoList(group.OrderBy(app => app.AppName, StringComparer.CurrentCultureIgnoreCase)) { Key = group.Key })
            .ToList();
        return s_instance;
    }
}
