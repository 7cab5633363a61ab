using Core.Data.Res;
using Core.Sys;
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Core.Data
{
    /// <summary>
    /// Defines a row in a smart list
    /// </summary>
    [DataContractAttribute]
    public abstract class SmartListRow : IExcelExportable, ISmartListRow, IComparable, INotifyPropertyChangedHandler, INotifyPropertyChanged
    {
        /// <summary>
        /// The keys for this row.
        /// </summary>
        public abstract string[] ColumnKeys { get; }

        /// <summary>
        /// Gets the value for a column.
        /// </summary>
        /// <param name="columnName">Name of the column.</param>
        /// <returns>the value for the column</returns>
        [CanBeNull]
        public abstract object GetColVal([NotNull] string columnName);
        /// <summary>
        /// text for when the row is dragged.
        /// </summary>
        [DataMember]
        public string DragDisplay { get; set; }
        #region INotifyPropertyChanged Members
        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Forces a change event.
        /// </summary>
        /// <param name="name">The name.</param>
        public void OnChange(string name)
        {
            // The handler is copied to a local first, so a handler removed on another thread
            // between the null check and the call cannot cause a null reference.
            var ev = PropertyChanged;
            if (ev != null)
            {
                ev(this, new PropertyChangedEventArgs(name));
            }
        }
        /// <summary>
        /// Forces a change event.
        /// </summary>
        /// <param name="propertyExpression">The expression.</param>
        public void OnChange<T>(System.Linq.Expressions.Expression<Func<T>> propertyExpression)
        {
            INotifyPropertyChangedExtensions.OnChange<T>(this, propertyExpression);
        }
        #endregion
        /// <summary>
        /// Compares to.
        /// </summary>
        /// <param name="obj">The object.</param>
        public virtual int CompareTo([CanBeNull] object obj)
        {
            // The sort compares the key values from GetKeys in column order, stopping at the first
            // column that is not equal.
            if (obj is SmartListRow rhs)
            {
                var sorts = rhs.GetKeys();
                var thisKeys = GetKeys();
                int thisLength = thisKeys.Length;
                if (sorts.Length != thisLength)
                {
                    // Rows with different key counts are ordered by count alone, and their values
                    // are never compared.
                    return sorts.Length - thisLength;
                }

                int result = 0;
                for (int i = 0; i < thisLength; i++)
                {
                    var rhsVal = sorts[i] as IComparable;
                    var val = thisKeys[i] as IComparable;

                    // When both values in a column are non-comparable or null, that column is
                    // skipped and counts as equal.
                    if (val != null || rhsVal != null)
                    {
                        if (val == null)
                        {
                            // This returns 1 when this row's value is missing, so rows without a
                            // comparable value sort after rows that have one.
                            return 1; //bad rows are below good rows.
                        }

                        if (rhsVal == null)
                        {
                            return -1; //this is a good row, the passed row is above it.
                        }

                        // CompareTo on the built-in types throws when the two values are of
                        // different types, so columns in the same position must hold matching
                        // types.
                        result = val.CompareTo(rhsVal);

                        if (result != 0)
                        {
                            break;
                        }
                    }
                }
                return result;
            }

            // Anything that is not a SmartListRow, including null, sorts after this row.
            return -1;
        }

        /// <summary>
        /// Gets the keys for the row.
        /// </summary>
        /// <returns>the keys for the row.</returns>
        [NotNull]
        public object[] GetKeys()
        {
            // The result has one entry per key, in ColumnKeys order, and CompareTo relies on that
            // order.
            string[] keys = ColumnKeys;

            var objKeys = new object[keys.Length];
            for (int i = 0; i < keys.Length; i++)
            {
                objKeys[i] = GetColVal(keys[i]);
            }

            return objKeys;
        }
    }
}
