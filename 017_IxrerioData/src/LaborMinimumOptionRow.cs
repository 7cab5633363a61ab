/*
 * Describes one labor minimum option row. Its values are a name, a line number, a reference id, an
 * in-estimate flag and a coverage name, all set in the constructor. Equals compares only name and
 * line number.
 */
#region Using directives

using System;

#endregion

namespace Ixrerio.Data
{
    public class LaborMinimumOptionRow : IEquatable<LaborMinimumOptionRow>
    {
        public LaborMinimumOptionRow(string name, int lineNumber, int refID, bool labMinInEst, string coverageName)
        {
            Name = name;
            LineNumber = lineNumber;
            RefID = refID;
            LabMinInEst = labMinInEst;
            CoverageName = coverageName;
        }

        public string Name { get; set; }
        public int LineNumber { get; set; }
        public int RefID { get; set; }
        public bool LabMinInEst { get; set; }
        public string CoverageName { get; set; }

        public string LaborMinToolTipText
        {
            get
            {
                if (LineNumber > 0 || !String.IsNullOrEmpty(CoverageName))
                    return String.Format("({0}, {1}) {2}", LineNumber, CoverageName, Name);
                return Name;
            }
        }


        #region IEquatable<LaborMinimumOptionRow> Members

        public bool Equals(LaborMinimumOptionRow other)
        {
            return (Name == other.Name) && (LineNumber == other.LineNumber);
        }

        #endregion
    }
}
