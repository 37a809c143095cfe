/*
 * Holds fixed COM identifiers used with Windows Imaging Component: the imaging factory's class ID
 * and two 32-bit-per-pixel pixel format IDs.
 */
using System;

namespace PcControlCenter.Helper.DXGIHelper.WIC
{
    internal class WICTools
    {
        public static Guid CLSID_WICImagingFactory = new Guid("{cacaf262-9370-4615-a13b-9f5539da4c0a}");
        public static Guid GUID_WICPixelFormat32bppBGR = new Guid(0x6fddc324, 0x4e03, 0x4bfe, 0xb1, 0x85, 0x3d, 0x77, 0x76, 0x8d, 0xc9, 0x0e);
        public static Guid GUID_WICPixelFormat32bppPBGRA = new Guid(0x6fddc324, 0x4e03, 0x4bfe, 0xb1, 0x85, 0x3d, 0x77, 0x76, 0x8d, 0xc9, 0x10);
    }
}
