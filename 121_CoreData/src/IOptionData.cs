/*
 * Declares the read-write surface of an option entry: its name and UI name, the selected option
 * with its ID list, measurement and SKU strings, a value and several flags.
 */
using System;

namespace Core.Data
{
    public interface IOptionData
    {
        bool ExcludeRemoveAct { get; set; }
        bool Measurement { get; set; }
        string MeasureString { get; set; }
        String Name { get; set; }
        int OptID { get; set; }
        int Option { get; set; }
        int[] OptionIDs { get; set; }
        String[] Options { get; set; }
        bool ReadOnly { get; set; }
        bool SKU { get; set; }
        String SkuString { get; set; }
        string UIName { get; set; }
        Object Value { get; set; }
        bool Unspecified { get; set; }
    }
}
