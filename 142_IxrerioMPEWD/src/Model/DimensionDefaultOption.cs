/*
 * Describes one dimension choice: a name, a width, length and height, a display name and a kind
 * taken from DimensionType. The LWH getter formats the sizes for display, in the order length,
 * width, height. IsDefault is derived from Type rather than stored, so changing Type also changes
 * IsDefault.
 */
using System;
using Ixrerio.Busi.EstimateData;

namespace Ixrerio.MP.EWD.Model
{
    public class DimensionDefaultOption
    {
        #region Members
        public const string CustomDefaultDimensionName = "Custom";
        public const string NoneDefaultDimensionName = "None";

        public enum DimensionType { Custom, None, Default }
        #endregion

        #region Properties
        public String Name { get; set; }
        public Double Width { get; set; }
        public Double Length { get; set; }
        public Double Height { get; set; }

        public String DisplayName { get; internal set; }
        /// <summary>
        /// Builds "(LxWxH)" from the current values. For example, Length 10, Width 5 and Height 8.5
        /// give "(10x5x8.5)". Each double is appended with the current culture's formatting.
        /// </summary>
        public String LWH
        {
            get
            {
                System.Text.StringBuilder builder = new System.Text.StringBuilder();
                builder.Append("(");
                builder.Append(Length);
                builder.Append("x");
                builder.Append(Width);
                builder.Append("x");
                builder.Append(Height);
                builder.Append(")");
                return builder.ToString();
            }
        }
        public DimensionType Type { get; set; }
        /// <summary>
        /// True only when Type is Default; Custom and None both give false.
        /// </summary>
        public Boolean IsDefault { get { return Type == DimensionType.Default; } }
        #endregion
    }
}
