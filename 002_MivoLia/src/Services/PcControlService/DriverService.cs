/*
 * Runs an automatic driver-update cycle from replies that HandleDriverServiceResponse dispatches
 * by method name. A "scan_drivers" reply passes its progress and scan type to
 * AutoUpdateDriversModel. A "get_drivers_detail" reply resets three static lists, queues each
 * out-of-date, auto-update driver or sub-driver other than BIOS, and asks the model to repair
 * their hardware ids. Each "repair_driver" reply records one id as succeeded or failed; once the
 * tallies match the queue, the model either offers a restart or posts a false result to the web.
 * Any exception, such as a missing JSON property, is only logged.
 */
using PcControlCenter.Models.ToastModels;
using PcManagerSharedLib;
using System.Text.Json;

namespace MivoLia.Services.PcControlService;

public class DriverService
{
    private const string TAG = "DriverService";

    /// <summary>
    /// Hardware ids that reported "update_success" for the current queue. The list is static, so
    /// every caller shares it, and it is emptied on each detail reply.
    /// </summary>
    private static List<string> repairedIdList = new List<string>();
    /// <summary>
    /// Hardware ids that reported update_failed, download_failed or offline for the current queue.
    /// </summary>
    private static List<string> repairedIdFailedList = new List<string>();
    /// <summary>
    /// Cloned driver entries queued for repair. Its Count is the total that the success and failure
    /// tallies are compared against.
    /// </summary>
    private static List<JsonElement> autoUpdateList = new List<JsonElement>();

    /// <summary>
    /// Lazy&lt;T&gt; in its default mode builds the single instance once, even if several threads
    /// ask at the same time.
    /// </summary>
    private static readonly Lazy<DriverService> _instance = new(() =>
    {
        return new DriverService();
    });

    public static DriverService GetInstance()
    {
        return _instance.Value;
    }

    public void HandleDriverServiceResponse(string method, string response, long queryId, int errorCode)
    {
        try
        {
            if (method.Equals("scan_drivers"))
            {
                var jsonElem = WebViewService.GetDataFromResponse(response);
                jsonElem = jsonElem.GetProperty("progress");
                int progress = jsonElem.GetInt32();

                jsonElem = WebViewService.GetDataFromResponse(response);
                jsonElem = jsonElem.GetProperty("scan_type");
                string ScanType = jsonElem.ToString();

                // The parsed progress and scan type are handed on unchanged. Any follow-up request
                // is up to the model.
                AutoUpdateDriversModel.GetInstance().GetDriversDetail(progress, ScanType);

                LogHelper.Debug(TAG, $"HandleDriverServiceResponse,progress:{progress},status:{ScanType}");
            }
            else if (method.Equals("get_drivers_detail"))
            {
                // a new scan's detail: the queue and the results of the last one are done with
                autoUpdateList.Clear();
                repairedIdList.Clear();
                repairedIdFailedList.Clear();
                var jsonElem = WebViewService.GetDataFromResponse(response);
                jsonElem = jsonElem.GetProperty("status");
                // Any status other than "abnormal" means there is nothing to repair, and the model
                // is told the cycle ended with false.
                if (jsonElem.ToString() == "abnormal")
                {
                    jsonElem = WebViewService.GetDataFromResponse(response);
                    var driversInfos = jsonElem.GetProperty("driver_info");
                    if (driversInfos.GetArrayLength() > 0)
                    {
                        foreach (var driverInfo in driversInfos.EnumerateArray())
                        {
                            jsonElem = driverInfo.GetProperty("driver_name");
                            string driverName = jsonElem.GetString();

                            jsonElem = driverInfo.GetProperty("driver_status");
                            string driverStatus = jsonElem.GetString();

                            jsonElem = driverInfo.GetProperty("auto_update");
                            bool driverUpdateStatus = jsonElem.GetBoolean();

                            jsonElem = driverInfo.GetProperty("auto_restart");
                            bool driverRestartStatus = jsonElem.GetBoolean();

                            // For example, an entry with auto_update true, driver_status
                            // "out_of_date" and name "Audio" is queued. The same entry named
                            // "BIOS" is skipped, and so is any entry whose auto_update is false.
                            if (driverUpdateStatus && driverStatus == "out_of_date" && driverName != "BIOS")
                            {
                                // Clone gives an element that does not depend on the parsed
                                // response document, so the queued entry stays readable while
                                // later repair replies arrive.
                                autoUpdateList.Add(driverInfo.Clone());
                                LogHelper.Debug(TAG, $"HandleDriverServiceResponse,driver_name:{driverName},auto_restart:{driverRestartStatus}");
                            }

                            // sub_list is read whether or not the parent was queued. If it is
                            // missing, GetProperty throws, the catch logs the error, and the
                            // detail is abandoned with the lists already cleared.
                            var subList = driverInfo.GetProperty("sub_list");
                            if (subList.GetArrayLength() > 0)
                            {
                                foreach (var subInfo in subList.EnumerateArray())
                                {
                                    jsonElem = subInfo.GetProperty("driver_name");
                                    string subDriverName = jsonElem.GetString();

                                    jsonElem = subInfo.GetProperty("driver_status");
                                    string subDriverStatus = jsonElem.GetString();

                                    jsonElem = subInfo.GetProperty("auto_update");
                                    bool subDriverUpdateStatus = jsonElem.GetBoolean();

                                    jsonElem = subInfo.GetProperty("auto_restart");
                                    bool subDriverRestartStatus = jsonElem.GetBoolean();

                                    if (subDriverUpdateStatus && subDriverStatus == "out_of_date" && subDriverName != "BIOS")
                                    {
                                        autoUpdateList.Add(subInfo.Clone());
                                        LogHelper.Debug(TAG, $"HandleDriverServiceResponse,sub_driver_name:{subDriverName},sub_auto_restart:{subDriverRestartStatus}");
                                    }
                                }
                            }
                        }
                    }
                    if (autoUpdateList.Count > 0)
                    {
                        // Every queued entry must carry a string hardware_id. These ids are later
                        // matched against repair replies and in IsAutoRestart.
                        List<string> hardwareIdList = autoUpdateList.Select(item => item.GetProperty("hardware_id").GetString()).ToList();
                        AutoUpdateDriversModel.GetInstance().StartRepairDriver(hardwareIdList);
                    }
                    else
                    {
                        // Drivers were abnormal, but none qualified for automatic update, so no
                        // repair is started.
                        AutoUpdateDriversModel.GetInstance().PostRegisterScanDriverToWeb(false);
                        LogHelper.Debug(TAG, "HandleDriverServiceResponse,noupdate");
                    }
                }
                else
                {
                    AutoUpdateDriversModel.GetInstance().PostRegisterScanDriverToWeb(false);
                    LogHelper.Debug(TAG, "HandleDriverServiceResponse,norepair");
                }
            }
            else if (method.Equals("repair_driver"))
            {
                var jsonElem = WebViewService.GetDataFromResponse(response);
                jsonElem = jsonElem.GetProperty("driver_status");
                string driverStatus = jsonElem.ToString();

                jsonElem = WebViewService.GetDataFromResponse(response);
                jsonElem = jsonElem.GetProperty("hardware_id");
                string id = jsonElem.ToString();
                if (driverStatus == "update_success")
                {
                    repairedIdList.Add(id);
                    LogHelper.Debug(TAG, "HandleDriverServiceResponse,repairhardwaresuccessId:" + id);
                }

                // Any other status, such as an intermediate one, records nothing but still reaches
                // the count checks below.
                if (driverStatus == "update_failed" || driverStatus == "download_failed" || driverStatus == "offline")
                {
                    repairedIdFailedList.Add(id);
                    LogHelper.Debug(TAG, "HandleDriverServiceResponse,repairhardwarefailedId:" + id);
                }

                // Every queued driver failed. For example, with a queue of 3 and 3 failures, the
                // cycle ends with false. An empty queue also matches here, because 0 equals 0.
                if (autoUpdateList.Count == repairedIdFailedList.Count)
                {
                    AutoUpdateDriversModel.GetInstance().PostRegisterScanDriverToWeb(false);
                    LogHelper.Debug(TAG, "HandleDriverServiceResponse,repairFailed");
                }
                else if (autoUpdateList.Count == repairedIdList.Count)
                {
                    if (IsAutoRestart())
                    {
                        AutoUpdateDriversModel.GetInstance().ResetComputerPopUp();
                    }
                    else
                    {
                        AutoUpdateDriversModel.GetInstance().PostRegisterScanDriverToWeb(false);
                        LogHelper.Debug(TAG, "HandleDriverServiceResponse,AutoRestart:false");
                    }
                }
                else if (autoUpdateList.Count == repairedIdList.Count + repairedIdFailedList.Count)
                {
                    if (repairedIdList.Count > 0)
                    {
                        if (IsAutoRestart())
                        {
                            AutoUpdateDriversModel.GetInstance().ResetComputerPopUp();
                        }
                        else
                        {
                            AutoUpdateDriversModel.GetInstance().PostRegisterScanDriverToWeb(false);
                            LogHelper.Debug(TAG, "HandleDriverServiceResponse,AutoRestart:false");
                        }
                    }
                    else
                    {
                        AutoUpdateDriversModel.GetInstance().PostRegisterScanDriverToWeb(false);
                        LogHelper.Debug(TAG, "HandleDriverServiceResponse,repairFailed");
                    }
                }
            }
        }
        catch (Exception e)
        {
            // Nothing is posted to the web on this path, so a cycle that throws here is left
            // without a final result.
            LogHelper.Debug(TAG, $"HandleDriverServiceResponse,Message:{e.Message}");
        }
    }

    /// <summary>
    /// Returns true as soon as any successfully repaired id matches a queued entry whose
    /// auto_restart is true. Failed ids are never checked. For example, if ids A and B succeed and
    /// only B's entry has auto_restart true, the loop returns true when it reaches B.
    /// </summary>
    private bool IsAutoRestart()
    {
        bool isRestart = false;
        foreach (string id in repairedIdList)
        {
            foreach (JsonElement que in autoUpdateList)
            {
                if (que.TryGetProperty("hardware_id", out JsonElement idElement) && idElement.GetString() == id
                    && que.TryGetProperty("auto_restart", out JsonElement autoElement) && autoElement.GetBoolean())
                {
                    isRestart = true;
                    return isRestart;
                }
            }
        }
        return isRestart;
    }
}
