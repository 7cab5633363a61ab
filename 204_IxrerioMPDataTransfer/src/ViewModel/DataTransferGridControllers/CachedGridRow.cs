/*
 * Wraps one transfer item as a grid row. The row works out its shown name, profile name and
 * description once, in the constructor, so the grid binds to plain properties. The description
 * depends on the item's data type: macros go through the state's translator, resource items are
 * parsed for their command type, and every other type shows the raw description. Rows sort by
 * name, ignoring case. The attached converter turns a row back into the item it wraps.
 */
using System;
using System.ComponentModel;
using Core.Data;
using Core.Sys;
using Ixrerio.Busi;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Data;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.DataTransfer.ViewModel.DataTransferGridControllers
{
    [TypeConverter(typeof(CachedGridRowConverter))]
    public class CachedGridRow : ISmartListRow
    {
        public CachedGridRow([NotNull] XfrItem xfrItem, [NotNull] IXm8State xm8State)
        {
            XfrItem = xfrItem;
            // With a null item the constructor stops here, and Name, Profile and Description stay
            // null.
            if (XfrItem == null) return;
            
            Name = XfrItem.DisplayCode(xm8State);
            Profile = ProfileUtils.GetProfileName(XfrItem.ProfileCode, xm8State.CoreTables);

            SetDisplayDescription(xm8State);
        }

        private void SetDisplayDescription(IXm8State xm8State)
        {
            switch (XfrItem.DataType)
            {
                case XfrDataType.Macro:
                    string code = XfrItem.Code;
                    string desc = XfrItem.Desc;
                    Description = xm8State.Translator.MacroDescToDisplay(code, desc);
                    break;
                case XfrDataType.ProjMgmtResource:
                    string name;
                    string cmdType;

                    int rowType;
                    // When parsing fails, the raw description is used as the command type, so the
                    // row still shows text. Either way only the command type is shown.
                    if (!XfrData.ParseSchedulableResourceDescription(XfrItem.Desc, out rowType, out cmdType,
                                                                     out name))
                    {
                        cmdType = XfrItem.Desc;
                    }

                    Description = cmdType;
                    break;
                default:
                    Description = XfrItem.Desc;
                    break;
            }
        }

        public string Description { get; private set; }

        public string FileName
        {
            get
            {
                // A null or empty override both become an empty string, so the grid never receives
                // null from this property.
                return !string.IsNullOrEmpty(XfrItem.FilenameOverride) ? XfrItem.FilenameOverride : string.Empty;
            }
        }

        public string Name { get; private set; }

        public string Profile { get; private set; }

        public XfrItem XfrItem { get; private set; }

        /// <summary>
        /// The grid sorts the cached rows by the name it shows.
        /// </summary>
        public int CompareTo(object obj)
        {
            var rhs = obj as CachedGridRow;
            // A null or non-row argument returns 1, so this row sorts after it. "abc" and "ABC"
            // compare as equal under the current culture.
            return rhs == null ? 1 : string.Compare(Name, rhs.Name, StringComparison.CurrentCultureIgnoreCase);
        }
    }

    public class CachedGridRowConverter : TypeConverter
    {
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            // Only conversion to XfrItem is added here. Every other destination type is left to
            // the base converter.
            if (destinationType == typeof(XfrItem))
            {
                return true;
            }

            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            CachedGridRow cachedGridRow = value as CachedGridRow;

            // A row is returned as the item it wraps. Any other value goes to the base converter.
            if (cachedGridRow != null)
            {
                return cachedGridRow.XfrItem;
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
