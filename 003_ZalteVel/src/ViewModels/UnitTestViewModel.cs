using CommunityToolkit.Mvvm.ComponentModel;
using ZalteVel.Models;

namespace ZalteVel.ViewModels;

/// <summary>
/// The unit-test page's list: the paths of the latest search result.
/// </summary>
public class UnitTestViewModel : ObservableObject
{
    public SearchHistoryModel SearchHistoryInfo { get; } = new();
}
