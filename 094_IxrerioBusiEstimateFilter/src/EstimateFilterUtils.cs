/*
 * Converts between comma-separated text and lists of strings or integers, in both directions.
 * Integer parsing and joining go through SysConvert, and null or empty results are turned into an
 * empty list or an empty string so callers never receive null.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using Core.Sys;

namespace Ixrerio.Busi.EstimateFilter
{
    public static class EstimateFilterUtils
    {
        [NotNull]
        public static List<string> StringToStringList([NotNull] string data)
        {
            // Empty entries are dropped, so "a,,b" yields two items and an empty input yields an
            // empty list; spaces around values are kept.
            return data.Split(new [] { ',' }, StringSplitOptions.RemoveEmptyEntries).ToList();
        }

        [NotNull]
        public static string StringListToString([NotNull] ObservableCollection<string> data)
        {
            string[] dataArray = data.ToArray();
            return string.Join(",", dataArray);
        }

        [NotNull]
        public static List<int> StringToIntList([NotNull] string data)
        {
            int[] dataArray = SysConvert.StringToIntArray(data);
            return dataArray != null ? dataArray.ToList() : new List<int>();            
        }

        [NotNull]
        public static string IntListToString([NotNull] ObservableCollection<int> data)
        {
            string result = SysConvert.IntArrayToString(data.ToArray());
            return !string.IsNullOrEmpty(result) ? result : string.Empty;
        }
    }
}
