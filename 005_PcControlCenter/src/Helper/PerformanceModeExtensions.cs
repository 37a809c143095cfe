/*
 * Converts PerformanceMode values to and from display text taken from their Description
 * attributes, and turns integers into modes. Both reverse conversions fall back to Smart instead
 * of throwing. Each value's description is found by reflection once and then served from a static
 * cache.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace PcControlCenter.Helper
{
    public static class PerformanceModeExtensions
    {
        // 缓存：存储枚举值与描述文本的映射关系
        private static readonly Dictionary<EnumDefinition.PerformanceMode, string> DescriptionCache = new();

        /// <summary>
        /// 获取枚举的描述文本（通过特性配置）
        /// </summary>
        public static string GetDescription(this EnumDefinition.PerformanceMode mode)
        {
            // 高性能：优先从缓存获取
            if (DescriptionCache.TryGetValue(mode, out var cachedDescription))
            {
                return cachedDescription;
            }

            // 反射获取特性并缓存结果
            var field = mode.GetType().GetField(mode.ToString());
            // For a value with no named member, ToString gives its number and GetField returns
            // null, so the description becomes that number as text, for example "99".
            var attribute = field?.GetCustomAttributes(typeof(DescriptionAttribute), false)
                .FirstOrDefault() as DescriptionAttribute;

            string description = attribute?.Description ?? mode.ToString();
            DescriptionCache[mode] = description; // 缓存结果

            return description;
        }

        /// <summary>
        /// 通过描述文本获取对应的枚举值（备用方法）
        /// </summary>
        public static EnumDefinition.PerformanceMode FromDescription(this string description)
        {
            // Linear search through the Enum.GetValues order, which fills the cache along the way;
            // if two members share a description, the first one in that order wins.
            foreach (var mode in Enum.GetValues(typeof(EnumDefinition.PerformanceMode)).Cast<EnumDefinition.PerformanceMode>())
            {
                if (mode.GetDescription() == description)
                {
                    return mode;
                }
            }

            // 未匹配时返回默认值
            return EnumDefinition.PerformanceMode.Smart;
        }

        /// <summary>
        /// 安全转换整数值到枚举（避免无效值异常）
        /// </summary>
        public static EnumDefinition.PerformanceMode FromValue(this int value)
        {
            // Only values that match a named member pass; any other int maps to Smart.
            if (Enum.IsDefined(typeof(EnumDefinition.PerformanceMode), value))
            {
                return (EnumDefinition.PerformanceMode)value;
            }

            // 返回默认值而不是抛异常（健壮性）
            return EnumDefinition.PerformanceMode.Smart;
        }
    }
}
