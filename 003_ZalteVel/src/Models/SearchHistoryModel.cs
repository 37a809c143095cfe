/*
 * Wraps a bindable list of search history strings that the constructor creates empty; replacing
 * the whole list raises a property change, while adding or removing items raises collection
 * changes.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using System.Collections.ObjectModel;


namespace ZalteVel.Models;

public class SearchHistoryModel : ObservableObject
{
    private ObservableCollection<string> _searchHistoryItems;

    public SearchHistoryModel()
    {
        _searchHistoryItems = new();
    }

    public ObservableCollection<string> SearchHistoryItems
    {
        get => _searchHistoryItems;
        set => SetProperty(ref _searchHistoryItems, value);
    }
}
