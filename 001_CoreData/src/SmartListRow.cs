using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Core.Data
{
	/// <summary>
    /// This is mostly a help for data binding and has no knowledge of projects
	/// </summary>
	[DataContract]
	public abstract class SmartListRow : IComparable, INotifyPropertyChanged
    {
        [CanBeNull]
		public abstract object GetColumnValue([NotNull] string columnName);
        
        public abstract string[] ColumnKeys { get; }

        public event PropertyChangedEventHandler PropertyChanged;
		public void OnChange(string name) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));

        /// <summary>
        /// A place for the SmartListGrid to store whatever it deems the "Drag Display." This string will be what is displayed when a Smart List row
        /// is dragged outside the app. For example, moving an estimate smart list will have the same text as the Estimate Name field.
        /// </summary>
        [DataMember]
        public string DragDisplay { get; set; }

        #region IComparable
		
		public virtual int CompareTo([CanBeNull] object obj)
		{
            // Anything that is not a SmartListRow, null included, sorts before this row.
            if (!(obj is SmartListRow smartListRow))
				return -1;

			var otherKeys = smartListRow.GetKeys();
            var keys = GetKeys();

			int len = keys.Length;
			// Rows with different key counts order by count alone, before any values are compared.
			if (otherKeys.Length != len)
				return otherKeys.Length - len;

			int result = 0;
			for (int i = 0; result == 0 && i < len; i++)
			{
                // The names are swapped: thisObj holds the other row's key and otherObj holds this
                // row's key.
                var thisObj = otherKeys[i] as IComparable;
                var otherObj = keys[i] as IComparable;

				// Two null or non-comparable keys count as equal, and comparing moves on to the
				// next column.
				if ((otherObj != null) || (thisObj != null))
				{
					if (otherObj == null)
						return 1;

					if (thisObj == null)
						return -1;

					// The first column that differs decides the result; later columns are not
					// compared.
					result = otherObj.CompareTo(thisObj);
				}
			}

			return result;
		}

		#endregion

		[NotNull]
        public object[] GetKeys()
		{
            // The key values come back in ColumnKeys order, which is the order CompareTo depends
            // on.
            var keys = ColumnKeys;
			object[] ret = new object[keys.Length];
			for (int i = 0; i < keys.Length; i++)
			{
                ret[i] = GetColumnValue(keys[i]);
			}

			return ret;
		}
	}
}
