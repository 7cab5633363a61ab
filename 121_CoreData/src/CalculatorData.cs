using System;
using System.Collections.Generic;
using Core.Sys;

namespace Core.Data
{
    /// <summary>
    /// Child of CodeLibrary
    /// This contains what is required to display the calculator dialog.
    /// </summary>
    public class CalculatorData
    {

        /// <summary>
        /// The declaration order is the left-to-right order the buttons are arranged in.
        /// </summary>
        public enum ButtonType
        {
            Room,
            Level,
            Roof,
            Floor,
            Stair,
            // Named by 109 (Core.UI) for members this enum holds under another name; added at the end as the same numbers, no number moved.
            ROOM = Room,
            LEVEL = Level,
            ROOFING = Roof,
            FLOORING = Floor,
            STAIR = Stair,
        };

        public class VarButton
        {
            public VarButton([NotNull] string name, string toolTip, ButtonType buttonType)
            {
                Name = name;
                ToolTip = toolTip;
                Type = buttonType;
            }

            /// <summary>
            /// Actually includes the caption size and format structure, ex: "#N MEASD IF#N RM LEVEL='#N CC#N'"
            /// </summary>
            [NotNull]
            public string Name { get; private set; }

            public string ToolTip { get; private set; }

            /// <summary>
            /// Determine how the button is arranged from left to right.
            /// </summary>
            public ButtonType Type { get; private set; }
        }

        /// <summary>
        /// The list types are plain List subclasses. Order and duplicates are kept exactly as
        /// added.
        /// </summary>
        public class VarButtons : List<VarButton> { }

        public class Formula
        {
            /// <summary>
            /// Only Name is marked not-null; the description and info text may be null.
            /// </summary>
            public Formula([NotNull] string name, string desc, string info)
            {
                Name = name;
                Desc = desc;
                Info = info;
            }

            [NotNull]
            public string Name { get; private set; }
            public string Desc { get; private set; }
            public string Info { get; private set; }
        }


        public class Formulas : List<Formula> { /* List of Formula */ }

        /// <summary>
        /// A name and description pair used as one entry of a ListData.
        /// </summary>
        public class ListMember
        {
            public ListMember(string name, string desc)
            {
                Name = name;
                Desc = desc;
            }

            public string Name { get; private set; }

            public string Desc { get; private set; }
        }

        public class ListData : List<ListMember> { }
    }
}
