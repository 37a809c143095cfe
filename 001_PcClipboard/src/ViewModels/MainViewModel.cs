/*
 * Turns lists of clipboard records pushed from the business layer into item view models for the
 * clipboard window, and turns user actions on those items back into calls on
 * App.PcClipboardBusinessService. RefreshDataList runs on the UI dispatcher and keeps at most 20
 * records. It classifies each record by the kinds of its thumbnail entries and builds thumbnails
 * from local paths, Base64 strings or icon resources, then swaps the whole Models collection and
 * clears IsLoading. The commands pass the bound item's SeqId and DeviceId back to the service, and
 * the label helpers map item kind and source to the strings sent with click and page-leave
 * reports. DataCount mirrors the count into the tray tooltip, and RemindVisible is persisted
 * through LocalSettingsHelper.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using PcClipboard.Helper;
using PcClipboard.Models;
using PcCSharpIPC.IPCDataProtocol;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace PcClipboard.ViewModels
{
    public class MainViewModel : ObservableObject
    {
        #region 绑定字段

        ObservableCollection<ClipDataModel> _models;
        /// <summary>
        /// The getter creates an empty collection on first read, so bindings never see null.
        /// RefreshDataList replaces the whole collection through the setter instead of editing it
        /// in place.
        /// </summary>
        public ObservableCollection<ClipDataModel> Models
        {
            get
            {
                if (_models == null)
                {
                    _models = new ObservableCollection<ClipDataModel>();
                }
                return _models;
            }
            set => SetProperty(ref _models, value);
        }

        bool _isPasting;
        /// <summary>
        /// NotifyIconViewModel.ClickCommand reads this and ignores tray clicks while it is true.
        /// </summary>
        public bool IsPasting
        {
            get
            {
                return _isPasting;
            }
            set => SetProperty(ref _isPasting, value);
        }

        int _dataCount;
        public int DataCount
        {
            get { return _dataCount; }
            // Raises no change notification and only updates the tray tooltip. Zero shows
            // TipNoData, and any other value formats TipText with the count, so 5 shows TipText
            // with 5 filled in.
            private set
            {
                _dataCount = value;
                App.NotifyViewModel.ToolTipText = _dataCount > 0 ? string.Format(Properties.Resources.TipText, _dataCount) : Properties.Resources.TipNoData;
            }
        }

        bool _remindVisible;
        public bool RemindVisible
        {
            get
            {
                return _remindVisible;
            }
            // Every assignment is also written to local settings, so a reminder hidden by
            // HideMessageCommand stays hidden after a restart.
            private set
            {
                SetProperty(ref _remindVisible, value);
                Helper.LocalSettingsHelper.RemindVisible = value;
            }
        }

        bool _isLoading;
        public bool IsLoading
        {
            get { return _isLoading; }
            set
            {
                // Logged before SetProperty, so the entry is written even when the value does not
                // change.
                Log($"IsLoading changed-new:{value},old:{_isLoading}");
                SetProperty(ref _isLoading, value);
            }
        }

        public Action<bool> SetTrayIconVisibleAction;
        #endregion

        #region 上层调用方法

        public MainViewModel()
        {
            // Sets the field rather than the property, so loading the saved value neither writes
            // it back to settings nor raises a notification.
            _remindVisible = Helper.LocalSettingsHelper.RemindVisible;
        }

        /// <summary>
        /// Builds one item per record from the first 20 records. A record with an empty thumbnail
        /// list, or with a single entry whose type the switch does not handle, yields no item, so
        /// Models can be shorter than DataCount. For example, 25 records with one empty record
        /// among the first 20 give a DataCount of 20 and 19 items.
        /// </summary>
        public void RefreshDataList(List<ThumbnailData> datas)
        {
            LogHelper.Debug(nameof(MainViewModel), $"RefreshDataList-datas.Count:{datas?.Count}");
            try
            {
                // Invoke runs the body synchronously on the UI thread, so the collection and
                // bitmaps are created on the thread that owns the bound controls, and the caller
                // waits for it. An exception thrown inside reaches the catch below, which only
                // logs it and leaves IsLoading and Models unchanged.
                Application.Current.Dispatcher.Invoke(() =>
                {
                    var newCollection = new ObservableCollection<ClipDataModel>();

                    // Null and empty input both clear the list and the count.
                    if (datas == null || datas.Count == 0)
                    {
                        Log("No data received");
                        DataCount = 0;
                        Models = newCollection;
                        IsLoading = false;
                        return;
                    }

                    // Taken from the number of records, not from the number of items that are
                    // actually built.
                    DataCount = Math.Min(20, datas.Count); // 更新计数时也限制上限

                    foreach (var itemData in datas.Take(20).ToList())
                    {
                        ClipDataModel data = null;
                        var count = itemData.ThumbnailDataList.Count;
                        // Records with several entries are tested in a fixed order: all images,
                        // then all video file names, then any HTML or all text, then images mixed
                        // with text, and otherwise files. The first match wins, so a record
                        // holding HTML and images becomes a TextModel.
                        if (count > 1)
                        {
                            Log("Mutiple Files");
                            // Only the first entry is used. For local records its FileName is read
                            // as a semicolon-separated path list, and for remote records its
                            // TransferData is decoded as Base64.
                            if (itemData.ThumbnailDataList.Count(d => d.DataType == ThumbnailDataType.ImageData) == count)
                            {
                                data = new ClipDataModel
                                {
                                    DataType = DataTypes.ImageType,
                                    Title = string.Format(Properties.Resources.ImagesTitle, count),
                                    ThumbImages = itemData.Source == CopySource.Local ? ReadImages(itemData.ThumbnailDataList[0].FileName) : ReadImagesFromBytes(itemData.ThumbnailDataList[0].TransferData)
                                };
                                Log("All Images");
                            }
                            else if (itemData.ThumbnailDataList.Count(d => FileTypeHelper.Instance.IsVideoFile(d.FileName)) == count)
                            {
                                // The thumbnail is always decoded from the first entry's
                                // TransferData, whatever the copy source.
                                data = new ClipDataModel
                                {
                                    DataType = DataTypes.VideoType,
                                    Title = string.Format(Properties.Resources.VideoTitle, count),
                                    ThumbImages = ReadImagesFromBytes(itemData.ThumbnailDataList[0].TransferData),
                                };
                                Log("All Videos");
                            }
                            else if (itemData.ThumbnailDataList.Any(d => d.DataType == ThumbnailDataType.HtmlText) || itemData.ThumbnailDataList.Count(d => d.DataType == ThumbnailDataType.TextData) == count)
                            {
                                // Title is the first text entry's data, or null when the record
                                // has HTML but no text entry.
                                data = new TextModel()
                                {
                                    Title = itemData.ThumbnailDataList.FirstOrDefault(d => d.DataType == ThumbnailDataType.TextData)?.TransferData
                                };
                                Log("HTML text");
                            }
                            else if (itemData.ThumbnailDataList.Any(d => d.DataType == ThumbnailDataType.ImageData) && itemData.ThumbnailDataList.Any(d => d.DataType == ThumbnailDataType.TextData))
                            {
                                // Title is the first non-blank text. The thumbnail comes from the
                                // first image entry and is null when that entry carries no data.
                                data = new MixedModel()
                                {
                                    Title = itemData.ThumbnailDataList.FirstOrDefault(d => d.DataType == ThumbnailDataType.TextData && !string.IsNullOrWhiteSpace(d.TransferData))?.TransferData,
                                    ThumbImages = ReadImagesFromBytes(itemData.ThumbnailDataList.FirstOrDefault(d => d.DataType == ThumbnailDataType.ImageData)?.TransferData)
                                };
                                Log("Bratelix Notepad");
                            }
                            else
                            {
                                // Icons are built from at most the first three entries, while
                                // FileName keeps only the first entry's name.
                                data = new ClipDataModel
                                {
                                    DataType = DataTypes.FileType,
                                    Title = string.Format(Properties.Resources.FilesTitle, count),
                                    FileName = itemData.ThumbnailDataList[0].FileName,
                                    ThumbImages = GetFilesImage(itemData.ThumbnailDataList.Take(3))
                                };
                                Log("All Files");
                            }
                            // Set after every multi-entry branch. ConvertDataContentType reads it
                            // to choose the plural labels.
                            data.IsMultipleFile = true;
                        }
                        else
                        {
                            Log("Single File");
                            var firstData = itemData.ThumbnailDataList.FirstOrDefault();
                            if (firstData != null)
                            {
                                switch (firstData.DataType)
                                {
                                    case ThumbnailDataType.ImageData:
                                        // Local images load their FileName as paths and show only
                                        // the file-name part as title. Remote images decode
                                        // TransferData and show FileName unchanged.
                                        data = new ClipDataModel
                                        {
                                            DataType = DataTypes.ImageType,
                                            FileName = firstData.FileName,
                                            ThumbImages = itemData.Source == CopySource.Local ? ReadImages(firstData.FileName) : ReadImagesFromBytes(firstData.TransferData),
                                            Title = itemData.Source == CopySource.Local ? Path.GetFileName(firstData.FileName) : firstData.FileName,
                                        };
                                        break;
                                    case ThumbnailDataType.FileData:
                                        data = new ClipDataModel
                                        {
                                            FileName = firstData.FileName,
                                            Title = itemData.Source == CopySource.Local ? Path.GetFileName(firstData.FileName) : firstData.FileName,
                                        };

                                        // A video file name becomes a video item only when a
                                        // Base64 thumbnail came with it; otherwise it is shown
                                        // with the file-type icon.
                                        if (FileTypeHelper.Instance.IsVideoFile(firstData.FileName) && !string.IsNullOrEmpty(firstData.TransferData))
                                        {
                                            data.DataType = DataTypes.VideoType;
                                            data.ThumbImages = ReadImagesFromBytes(firstData.TransferData);
                                        }
                                        else
                                        {
                                            data.DataType = DataTypes.FileType;
                                            data.ThumbImages = GetFilesImage(itemData.ThumbnailDataList.Take(1));
                                        }
                                        break;
                                    case ThumbnailDataType.TextData:
                                        // Only the single-text case copies IsCompleteData.
                                        data = new TextModel()
                                        {
                                            Title = firstData.TransferData,
                                            IsCompleteData = firstData.IsCompleteData
                                        };
                                        break;
                                    case ThumbnailDataType.HtmlText:
                                        // A lone HTML entry becomes a MixedModel with the HTML
                                        // text as title and no thumbnail.
                                        data = new MixedModel()
                                        {
                                            Title = firstData.TransferData,
                                        };

                                        break;
                                }
                                if (data != null)
                                {
                                    data.IsMultipleFile = false;
                                }
                                Log($"DataType:{firstData.DataType}");
                            }
                        }

                        if (data != null)
                        {
                            // These identity fields are what the commands later send back to the
                            // service to name the item.
                            data.SeqId = itemData.SeqId;
                            data.DeviceId = itemData.DeviceId;
                            data.DataSource = itemData.Type;
                            data.CopySource = itemData.Source;
                            data.DeviceName = itemData.DeviceName;
                            newCollection.Add(data);
                        }
                    }
                    // Assigning a new collection raises a single change notification instead of
                    // one per added item.
                    Models = newCollection;
                    IsLoading = false;
                    Log("Set IsLoading false");
                });
            }
            catch (Exception ex)
            {
                LogHelper.Error($"{nameof(MainViewModel)}.{nameof(RefreshDataList)}", ex.Message + ex.StackTrace);
            }
        }

        #endregion

        #region 命令

        public ICommand DeleteCommand
        {
            get
            {
                // Each read of the property returns a new RelayCommand. The parameter is the bound
                // item, and a null item does nothing.
                return new RelayCommand<ClipDataModel?>(dataModel =>
                {
                    if (dataModel != null)
                    {
                        // When the service is not set, the null-conditional call is skipped, but
                        // the log line is still written.
                        App.PcClipboardBusinessService?.HandleDeleteItem(dataModel.SeqId, dataModel.DeviceId);
                        Log($"DeleteCommand--seqid:{dataModel.SeqId},deviceId:{dataModel.DeviceId}");
                    }
                });
            }
        }

        public ICommand PasteCommand
        {
            get
            {
                return new RelayCommand<ClipDataModel?>(dataModel =>
                {
                    if (dataModel != null)
                    {
                        // Starts the paste with a flag telling the service whether the item came
                        // from this machine, then reports the click with the source and content
                        // labels and a null third argument.
                        App.PcClipboardBusinessService?.HandleStartPaste(dataModel.SeqId, dataModel.DeviceId, dataModel.CopySource == CopySource.Local);
                        App.PcClipboardBusinessService?.HandleItemClick(ConvertDataSource(dataModel.DataSource, dataModel.CopySource), ConvertDataContentType(dataModel), null);
                        Log($"PasteCommand--seqid:{dataModel.SeqId},deviceId:{dataModel.DeviceId}");
                    }
                });
            }
        }

        public ICommand CopyCommand
        {
            get
            {
                return new RelayCommand<ClipDataModel?>(dataModel =>
                {
                    if (dataModel != null)
                    {
                        // Only the item identity is sent; the service does the copy.
                        App.PcClipboardBusinessService?.HandleStartCopy(dataModel.SeqId, dataModel.DeviceId);
                        Log($"CopyCommand--seqid:{dataModel.SeqId},deviceId:{dataModel.DeviceId}");
                    }
                });
            }
        }

        public ICommand HideMessageCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    // Goes through the property setter, so the hidden state is also saved to
                    // settings.
                    RemindVisible = false;
                });
            }
        }

        public ICommand OpenLinkCommand
        {
            get
            {
                return new RelayCommand<ClipDataModel?>(dataModel =>
                {
                    try
                    {
                        if (dataModel != null)
                        {
                            // Remote items let the service open the link. Local items must have a
                            // title that TryGetWebUri accepts, and the URI is then opened through
                            // the shell. The click report after this runs whether or not a link
                            // was opened.
                            if (dataModel.CopySource == CopySource.Remote)
                            {
                                App.PcClipboardBusinessService?.HandleOpenRemoteUrl(dataModel.SeqId, dataModel.DeviceId);
                            }
                            else if (TryGetWebUri(dataModel.Title, out Uri? webUri) && webUri != null)
                            {
                                Process.Start(new ProcessStartInfo(webUri.AbsoluteUri) { UseShellExecute = true });
                            }
                            else
                            {
                                Log($"OpenLinkCommand 非网址:{dataModel.Title}");
                            }
                            App.PcClipboardBusinessService?.HandleItemClick(ConvertDataSource(dataModel.DataSource, dataModel.CopySource), "文字", "网址跳转按钮");
                        }
                    }
                    catch (Exception ex)
                    {
                        // Exceptions, for example from Process.Start, are logged with the title.
                        // When the throw comes before the click report, that report is skipped.
                        Log($"OpenLinkCommand 失败{dataModel.Title},ex:" + ex.Message);
                    }
                });
            }
        }

        public ICommand HideWindowCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    // Hides the window rather than closing it, then reports the current items as a
                    // JSON array of objects with ContentType and DataSource. The relaxed encoder
                    // keeps the non-ASCII labels unescaped.
                    Application.Current?.MainWindow?.Hide();
                    App.PcClipboardBusinessService?.HandlePageLeave(JsonSerializer.Serialize(Models.Select(d => new { ContentType = ConvertDataContentType(d), DataSource = ConvertDataSource(d.DataSource, d.CopySource) }), new JsonSerializerOptions
                    {
                        WriteIndented = false,
                        Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping
                    }));
                    Log("HideWindowCommand");
                });
            }
        }

        #endregion

        #region 库函数

        /// <summary>
        /// Decodes each Base64 string into a 42 by 42 bitmap. Null or empty input returns null, and
        /// any exception, such as invalid Base64, also returns null. A string whose length is not a
        /// multiple of four stops the loop and returns the array as filled so far, so two strings
        /// whose second has length 10 give an image and then null.
        /// </summary>
        private BitmapImage?[]? ReadImagesFromBytes(string[]? transferDatas)
        {
            if (transferDatas == null || transferDatas.Length == 0)
            {
                return null;
            }

            BitmapImage?[] images = new BitmapImage[transferDatas.Length];
            try
            {
                for (int i = 0; i < images.Length; i++)
                {
                    if (transferDatas[i].Length % 4 != 0)
                    {
                        return images;
                    }

                    byte[] buffer = Convert.FromBase64String(transferDatas[i]);
                    var bitmapImage = new BitmapImage();
                    using (MemoryStream ms = new MemoryStream(buffer))
                    {
                        bitmapImage.BeginInit();
                        // OnLoad reads the whole stream during EndInit, so the image stays usable
                        // after the using block disposes the MemoryStream.
                        bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                        bitmapImage.StreamSource = ms;
                        bitmapImage.DecodePixelHeight = 42;
                        bitmapImage.DecodePixelWidth = 42;
                        bitmapImage.EndInit();
                    }
                    images[i] = bitmapImage;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error($"{nameof(MainViewModel)}.{nameof(ReadImagesFromBytes)}", ex.Message + ex.StackTrace);
                images = null;
            }
            return images;
        }
        /// <summary>
        /// Wraps a single string in a one-element array. Null or empty input returns null without
        /// decoding.
        /// </summary>
        private BitmapImage?[]? ReadImagesFromBytes(string? transferData)
        {
            if (string.IsNullOrEmpty(transferData))
            {
                return null;
            }
            return ReadImagesFromBytes(new string[] { transferData });
        }

        /// <summary>
        /// Splits the value on semicolons and loads each path that exists, leaving null slots for
        /// missing paths. For example, two paths where only the second exists give null and then an
        /// image. On an exception the array is returned as filled up to that point.
        /// </summary>
        private ImageSource?[] ReadImages(string? url)
        {
            var paths = url.Split(';');
            var images = new ImageSource?[paths.Length];
            try
            {
                for (int i = 0; i < images.Length; i++)
                {
                    var path = paths[i];
                    if (File.Exists(path))
                    {
                        images[i] = LoadImage(path);
                    }
                }

            }
            catch (Exception ex)
            {
                LogHelper.Error($"{nameof(MainViewModel)}.{nameof(ReadImages)}", ex.Message + ex.StackTrace);
            }
            return images;
        }

        /// <summary>
        /// Decodes the file at 42 by 42 and freezes the bitmap. If decoding fails, either through
        /// the DecodeFailed event or an exception, the shared ImageFileImage drawing resource is
        /// returned instead.
        /// </summary>
        private ImageSource? LoadImage(string path)
        {
            var image = new BitmapImage();
            var isFailed = false;
            try
            {
                image.DecodeFailed += (s, e) =>
                {
                    isFailed = true;
                };
                image.BeginInit();
                image.UriSource = new Uri(path);
                image.DecodePixelHeight = 42;
                image.DecodePixelWidth = 42;
                image.CacheOption = BitmapCacheOption.OnLoad;
                image.EndInit();
                image.Freeze(); // 使 BitmapImage 跨线程可用

            }
            catch (Exception ex)
            {
                isFailed = true;
                LogHelper.Error($"{nameof(MainViewModel)}.{nameof(LoadImage)}", ex.Message + ex.StackTrace);
            }
            if (!isFailed)
            {
                return image;
            }

            return ResourceHelper.Instance.FindResource("ImageFileImage") as DrawingImage;
        }

        /// <summary>
        /// Sets no cache option or decode size. Errors are only logged, and the BitmapImage is
        /// returned even when its initialisation threw.
        /// </summary>
        private BitmapImage LoadImageFromWeb(string imageUrl)
        {
            var image = new BitmapImage();
            try
            {
                image.BeginInit();
                image.UriSource = new Uri(imageUrl, UriKind.Absolute);
                image.EndInit();
            }
            catch (Exception ex)
            {
                LogHelper.Error($"{nameof(MainViewModel)}.{nameof(LoadImageFromWeb)}", $"加载失败，imgUrl is {imageUrl}" + ",ex:" + ex.Message);
            }
            return image;
        }

        /// <summary>
        /// Matches img tags with a double-quoted src attribute and takes the text up to the next
        /// quote. It loads at most maxImages of them, in document order.
        /// </summary>
        private List<BitmapImage> ExtractImagePaths(string html, int maxImages)
        {
            List<BitmapImage> imageSources = new List<BitmapImage>();
            MatchCollection matches = Regex.Matches(html, @"<img[^>]+src=""(.*?)""", RegexOptions.IgnoreCase);

            for (int i = 0; i < matches.Count && i < maxImages; i++)
            {
                if (matches[i].Groups.Count > 1)
                {
                    imageSources.Add(LoadImageFromWeb(matches[i].Groups[1].Value));
                }
            }

            return imageSources;
        }

        private static bool TryGetWebUri(string? text, out Uri? uri)
        {
            uri = null;
            if (string.IsNullOrWhiteSpace(text))
            {
                return false;
            }
            var value = text.Trim();
            if (!Uri.TryCreate(value, UriKind.Absolute, out uri) && !Uri.TryCreate("http://" + value, UriKind.Absolute, out uri))
            {
                return false;
            }
            return uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps;
        }

        /// <summary>
        /// Looks up a resource named by the file type followed by FileImage. The result is null
        /// when no such resource exists or it is not a DrawingImage.
        /// </summary>
        internal DrawingImage? GetFileTypeIcon(string fileName)
        {
            var fileType = FileTypeHelper.Instance.GetFileType(fileName);
            return ResourceHelper.Instance.FindResource(fileType + "FileImage") as DrawingImage;
        }

        /// <summary>
        /// Makes one slot per entry. Image entries get the generic image icon, other entries get
        /// their type icon, and null entries leave a null slot. ElementAt re-enumerates the
        /// sequence for each index, so a deferred Take is evaluated again on every pass.
        /// </summary>
        internal DrawingImage?[] GetFilesImage(IEnumerable<ClipboardThumbnailData> thumbnailDataList)
        {
            var count = thumbnailDataList.Count();
            var images = new DrawingImage[count];
            for (int i = 0; i < count; i++)
            {
                var data = thumbnailDataList.ElementAt(i);
                if (data != null)
                {
                    if (data.DataType == ThumbnailDataType.ImageData)
                    {
                        images[i] = ResourceHelper.Instance.FindResource("ImageFileImage") as DrawingImage;
                    }
                    else
                    {
                        images[i] = GetFileTypeIcon(data.FileName);
                    }
                }
            }
            return images;
        }

        /// <summary>
        /// Maps the device kind to the label sent in reports. Computer is split by CopySource into
        /// the local-machine label and the computer label, and unknown kinds fall back to the
        /// local-machine label.
        /// </summary>
        private string ConvertDataSource(ClipboardSyncDataSource dataSource, CopySource copySource) => dataSource switch
        {
            ClipboardSyncDataSource.Pad => "平板",
            ClipboardSyncDataSource.Tv => "电视",
            ClipboardSyncDataSource.MobilPhone => "手机",
            ClipboardSyncDataSource.Computer => copySource switch
            {
                CopySource.Local => "本机",
                CopySource.Remote => "电脑",
                _ => "本机"
            },
            _ => "本机",
        };

        /// <summary>
        /// File and image items get a plural label when IsMultipleFile is true and the singular
        /// file or image label otherwise. Video items and any unlisted type get the file label.
        /// </summary>
        private static string ConvertDataContentType(ClipDataModel dataModel) => dataModel.DataType switch
        {
            DataTypes.TextType => "文字",
            DataTypes.MixedType => "图文",
            DataTypes.FileType => (dataModel.IsMultipleFile == false ? "文件" : null) ?? (dataModel.IsMultipleFile ? "多个文件" : "文件"),
            DataTypes.ImageType => (dataModel.IsMultipleFile == false ? "图片" : null) ?? (dataModel.IsMultipleFile ? "多个图片" : "文件"),
            _ => "文件",
        };

        /// <summary>
        /// Writes at debug level, tagged with the class name.
        /// </summary>
        void Log(string message) => LogHelper.Debug(nameof(MainViewModel), message);

        #endregion
    }
}
