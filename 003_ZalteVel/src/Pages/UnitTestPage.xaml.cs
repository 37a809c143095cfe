/*
 * Backs a test page whose buttons look up services from IocHelper.Services at click time and pass
 * the text box contents to file operation and search services. Search results come back through an
 * event on the search UI service, which the page subscribes to when it loads. The results are
 * written into the view model's history list on the UI thread. A click does nothing when the
 * service it asks for is not registered.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.Wpf;
using Windows.Storage.Streams;
using WinRT.Interop;
using ZalteVel.Helper;
using ZalteVel.ViewModels;
using MidaNor;
using ZalteVelSharedLib;

namespace ZalteVel.Pages;

/// <summary>
/// UnitTestPage.xaml 的交互逻辑
/// </summary>
public partial class UnitTestPage : Page
{
    private UnitTestViewModel view_model_;

    /// <summary>
    /// Created on first access; the constructor reads it when setting DataContext, so view_model_
    /// is already set before any handler below reads the field directly.
    /// </summary>
    public UnitTestViewModel ViewModel => view_model_ ??= new();

    public UnitTestPage()
    {
        InitializeComponent();
        DataContext = ViewModel;
        Loaded += UnitTestPage_Loaded;
    }


    private void UnitTestPage_Loaded(object sender, RoutedEventArgs e)
    {
        var search_ui_service = IocHelper.Services?.GetService<Services.UI.Interface.ISearchUIService>();
        // If ISearchUIService is not registered, this line throws a NullReferenceException rather
        // than skipping the subscription.
        search_ui_service!.OnSearchResultEvent += OnSearchResult;
    }


    void OnSearchResult(SearchRes obj)
    {
        // The bound ObservableCollection must be changed on the UI thread, so the update is queued
        // on the dispatcher; BeginInvoke returns without waiting for it.
        App.Current.Dispatcher.BeginInvoke(() =>
        {
            // Each result replaces the whole list rather than adding to it.
            view_model_.SearchHistoryInfo.SearchHistoryItems.Clear();
            int idx = 0;
            foreach (var item in obj.type_files)
            {
                // Entries are numbered from 1, so two results with paths a and b become "1: a" and
                // "2: b".
                view_model_.SearchHistoryInfo.SearchHistoryItems.Add($"{++idx}: {item.file_path}");
            }
        });
    }

    private void Login_Click(object sender, RoutedEventArgs e)
    {
    }

    private void Logout_Click(object sender, RoutedEventArgs e)
    {
    }

    private void pop_window(object sender, RoutedEventArgs e)
    {
        var dlg_service = IocHelper.Services.GetService<Services.UI.Interface.INotifyToastUIService>();
        if (dlg_service is not null)
        {
            // Builds a common toast with fixed sample title, body and button texts; both button
            // actions are empty lambdas.
            var model = dlg_service.GenerateToastModel(Helper.EnumDefinition.NotifyToastType.CommonNotifyType);
            model.SetToastMain("大标题", "大正文");
            model.SetToastButton("左按钮文本", "右按钮文本", () => { }, () => { });
            dlg_service.ShowCommonToast(model);
        }
    }


    private void FileOpenButton_Click(object sender, RoutedEventArgs e)
    {
        // Each file handler reads FilePathTextBox.Text at click time and passes it on as it is,
        // even when it is empty.
        IocHelper.Services?.GetService<Services.Business.Interface.IFileOperatorService>()?.Open(FilePathTextBox.Text);
    }

    private void RunExeAsAdministratorButton_Click(object sender, RoutedEventArgs e)
    {
        IocHelper.Services?.GetService<Services.Business.Interface.IFileOperatorService>()?.RunExeAsAdministrator(FilePathTextBox.Text);
    }

    private void FileOpenWithButton_Click(object sender, RoutedEventArgs e)
    {
        IocHelper.Services?.GetService<Services.Business.Interface.IFileOperatorService>()?.OpenWith(FilePathTextBox.Text);
    }


    private void FileRenameButton_Click(object sender, RoutedEventArgs e)
    {
        IocHelper.Services?.GetService<Services.Business.Interface.IFileOperatorService>()?.Rename(FilePathTextBox.Text, NewNameTextBox.Text);
    }

    private void FilePropertyButton_Click(object sender, RoutedEventArgs e)
    {
        IocHelper.Services?.GetService<Services.Business.Interface.IFileOperatorService>()?.Property(FilePathTextBox.Text);
    }

    private void FileSaveAsButton_Click(object sender, RoutedEventArgs e)
    {
        IocHelper.Services?.GetService<Services.Business.Interface.IFileOperatorService>()?.SaveAs(FilePathTextBox.Text);
    }
    private void SearchButton_Click(object sender, RoutedEventArgs e)
    {
        var search_service = IocHelper.Services?.GetService<Services.Business.Interface.ISearchService>(); ;
        SearchParam param = new();
        // Each search gets a random 64-bit query id from a new Random instance; the remaining
        // fields are fixed values used as they stand.
        param.query_id = new Random().NextInt64();
        param.key_word = SearchTextBox.Text;
        param.file_type = 1;
        param.drive_type = 1;
        param.extra_data = "d";
        search_service?.OnSearch(param);
    }

    private void FileCopyToClipBoardButton_Click(object sender, RoutedEventArgs e)
    {
        IocHelper.Services?.GetService<Services.Business.Interface.IFileOperatorService>()?.CopyToClipBoard(FilePathTextBox.Text);
    }

    private void ClearSearchHistoryButton_Click(object sender, RoutedEventArgs e)
    {
        IocHelper.Services?.GetService<Services.Business.Interface.ISearchService>()?.ClearSearchHistory("");
    }

    private void FileOpenFolderButton_Click(object sender, RoutedEventArgs e)
    {
        IocHelper.Services?.GetService<Services.Business.Interface.IFileOperatorService>()?.OpenFolder(FilePathTextBox.Text);
    }

    private void GetSearchHistoryButton_Click(object sender, RoutedEventArgs e)
    {
        // The fixed arguments 11 and an empty string are passed as they stand.
        IocHelper.Services?.GetService<Services.Business.Interface.ISearchService>()?.OnGetSearchHistories(11, "");
    }
}
