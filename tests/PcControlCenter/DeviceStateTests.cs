/*
 * Checks the control center's value converters and device-state bookkeeping against enum inputs.
 * Icon converters map synergy flags to corner-icon paths: the index and plain converters map
 * PadScreenClone to different files. The device converter adds a theme suffix or returns an app's
 * own icon. Visibility converters read an optional parameter that hides, inverts or names a flag.
 * DeviceSynergyStage keeps state flags alongside per-state sub-states. The tracking helper gives
 * text labels for states, device types and clusters.
 */
using Microsoft.UI.Xaml;
using PcControlCenter.Converters;
using PcControlCenter.Helper;
using PcControlCenter.Helper.ontrack;
using PcControlCenter.Model.DeviceModels;
using PcControlCenter.ViewModels;
using Xunit;

namespace Tests.PcControlCenter
{
    public class DeviceStateTests
    {
        /// <summary>
        /// The prefix of every expected icon path below.
        /// </summary>
        private const string Icons = "ms-appx:///PcControlCenter/Assets/Images/CornerIcons/";

        [Fact]
        public void CornerIconsFollowTheFlagPriority()
        {
            var index = new IndexSynergyStateToIcon();
            // With Camera and PhoneCall both set, Camera wins. A value that is not a synergy state
            // gives None.svg.
            Assert.Equal(Icons + "Camera.svg", index.Convert(DeviceSynergyState.PhoneCamera | DeviceSynergyState.PhoneCall, null, null, ""));
            Assert.Equal(Icons + "CastClone.svg", index.Convert(DeviceSynergyState.PadScreenClone, null, null, ""));
            Assert.Equal(Icons + "None.svg", index.Convert("junk", null, null, ""));
            // The plain converter maps PadScreenClone to PhoneCast.svg, where the index converter
            // gave CastClone.svg.
            Assert.Equal(Icons + "PhoneCast.svg", new SynergyStateToIcon().Convert(DeviceSynergyState.PadScreenClone, null, null, ""));

            var device = new DeviceToSynergyStateIcon();
            var stage = new DeviceSynergyStage();
            stage.SetState(DeviceSynergyState.PhoneCall | DeviceSynergyState.PadShare);
            // PhoneCall|PadShare picks PhoneCall, and the "_dark" parameter goes before ".svg".
            Assert.Equal(Icons + "PhoneCall_dark.svg", device.Convert(stage, null, "_dark", ""));
            stage.State = DeviceSynergyState.PhoneCast;
            stage.OnScreenApp.Icon = "C:\\app.png";
            // For PhoneCast with an on-screen app icon set, that path comes back unchanged.
            Assert.Equal("C:\\app.png", device.Convert(stage, null, null, ""));
        }

        [Fact]
        public void StatesShowTheirElements()
        {
            var synergy = new SynergyStateToVisibility();
            Assert.Equal(Visibility.Visible, synergy.Convert(DeviceSynergyState.PadShare, null, null, ""));
            // PadShare is visible by default but hidden under the "top" parameter; NetCollab is
            // hidden either way.
            Assert.Equal(Visibility.Collapsed, synergy.Convert(DeviceSynergyState.PadShare, null, "top", ""));
            Assert.Equal(Visibility.Collapsed, synergy.Convert(DeviceSynergyState.NetCollab, null, null, ""));

            var failed = new ConnectFailedToVisibility();
            Assert.Equal(Visibility.Visible, failed.Convert(DeviceConnectState.Error, null, null, ""));
            // "Neg" inverts the result for the same Error state.
            Assert.Equal(Visibility.Collapsed, failed.Convert(DeviceConnectState.Error, null, "Neg", ""));

            var feature = new DeviceFeatureStateToVisibility();
            // The parameter names a feature flag; Visible only when the value contains it.
            Assert.Equal(Visibility.Visible, feature.Convert(DeviceFeatureType.Hotspot | DeviceFeatureType.Mirror, null, "Mirror", ""));
            Assert.Equal(Visibility.Collapsed, feature.Convert(DeviceFeatureType.Hotspot, null, "Mirror", ""));

            var toggle = new ItemFuncStateToControlState();
            // Opening maps to an on toggle and Error to off; turning the toggle on maps back to
            // Opening.
            Assert.Equal(true, toggle.Convert(FuncItemState.Opening, null, null, ""));
            Assert.Equal(false, toggle.Convert(FuncItemState.Error, null, null, ""));
            Assert.Equal(FuncItemState.Opening, toggle.ConvertBack(true, null, null, ""));
        }

        [Fact]
        public void SynergyStageKeepsFlagsAndSubStates()
        {
            var stage = new DeviceSynergyStage();
            stage.SetSubWorkState(DeviceSynergyState.PhoneCall, DeviceSubWorkState.Openning);
            // The second sub-state for PhoneCall replaces the first.
            stage.SetSubWorkState(DeviceSynergyState.PhoneCall, DeviceSubWorkState.Openned);
            stage.SetSubWorkState(DeviceSynergyState.PhoneCast, DeviceSubWorkState.Failed);
            Assert.True(stage.HasState(DeviceSynergyState.PhoneCall));
            // Failed for PhoneCast sets no flag and reads back as Normal, so the combined check
            // fails.
            Assert.False(stage.HasState(DeviceSynergyState.PhoneCall | DeviceSynergyState.PhoneCast));
            Assert.Equal(DeviceSubWorkState.Openned, stage.GetSubWorkState(DeviceSynergyState.PhoneCall));
            Assert.Equal(DeviceSubWorkState.Normal, stage.GetSubWorkState(DeviceSynergyState.PhoneCast));

            stage.ClearState(DeviceSynergyState.PhoneCall);
            Assert.Equal(DeviceSynergyState.None, stage.State);
            // Clearing PhoneCall leaves no flags, yet one sub-state entry stays.
            Assert.Single(stage.SubWorkStates);
        }

        [Fact]
        public void TrackingLabelsForDevicesAndStates()
        {
            // One shared helper instance.
            var convert = Singleton<OneTrackConvertHelper>.Instance;
            Assert.Equal("屏幕镜像", convert.ConvertSyncState(DeviceSynergyState.TVCastClone));
            Assert.Equal("屏幕镜像", convert.ConvertSyncState(DeviceSynergyState.PadCastClone));
            // Both clone states share one label, and a mix of PhoneCall and PadShare gets the
            // normal-state label.
            Assert.Equal("正常", convert.ConvertSyncState(DeviceSynergyState.PhoneCall | DeviceSynergyState.PadShare));
            Assert.Equal("平板", convert.ConvertDeviceType(DeviceType.Pad));
            // Car has no label and yields an empty string.
            Assert.Equal("", convert.ConvertDeviceType(DeviceType.Car));
            Assert.Equal("网络协同", convert.ConvertClusterType(EnumDefinition.DeviceListClusterType.ForHotSpot));
        }
    }
}
