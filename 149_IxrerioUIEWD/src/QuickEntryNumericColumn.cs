/*
 * Binds the numeric column's data to the property named by NumericName, but only when no
 * DataMemberBinding exists yet, so an explicitly set binding is kept.
 */
using System.Windows.Data;
using Ixrerio.Busi.EDPL;

namespace Ixrerio.UI.EWD
{
    public class QuickEntryNumericColumn : QuickEntryDataColumn
    {
        #region Private Fields

        private string _numericName;

        #endregion

        #region Public Fields

        public string NumericName
        {
            get { return _numericName; }
            set
            {
                if (DataMemberBinding == null)
                {
                    DataMemberBinding = new Binding(value);
                }

                _numericName = value;
            }
        }

        #endregion
    }
}
