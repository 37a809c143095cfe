/*
 * Builds function-button icon sources and rounds integers up to a multiple of ten.
 */
using System;
using Microsoft.UI.Xaml.Media.Imaging;
using PcControlCenter.Model.FunctionModels;

namespace PcControlCenter.Helper {
    class UtilsHelper {
        /// <summary>
        /// The path uses the enum name, e.g. Miracast opened gives Miracast_Opened.svg.
        /// </summary>
        public static SvgImageSource ConvertFuncStatusToIcon(EnumDefinition.FunctionType funcType, bool isOpened) {
            string stateStr = isOpened ? "Opened" : "Normal";
            return new SvgImageSource(new Uri($"ms-appx:///PcControlCenter/Assets/btnicon/{funcType}_{stateStr}.svg"));
        }

        /// <summary>
        /// 23 has remainder 3 and returns 30; 40 is returned unchanged.
        /// </summary>
        public static int GetNearestTenMultiple(int num) {
            int remainder = num % 10;
            if (remainder == 0) {
                return num;
            } else {
                return num + (10 - remainder);
            }
        }
    }
}
