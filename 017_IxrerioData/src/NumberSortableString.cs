using System;
using Core.Sys;

namespace Ixrerio.Data
{
    /// <summary>
    /// Display text paired with a numeric key. Sorting uses the number, and the text is what is
    /// shown.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class NumberSortableString : IComparable
	{
		[NotNull]
		readonly string		_display;
		readonly double		_sortVal;

		public NumberSortableString ( [NotNull] string display, double sortVal )
		{
			_display	= display;
			_sortVal	= sortVal;
		}

		public static implicit operator double([NotNull] NumberSortableString nss)
		{
			return nss._sortVal;
		}

		public static implicit operator string([NotNull] NumberSortableString nss)
		{
			return nss._display;
		}

		public override string ToString()
		{
			return _display;
		}

		public int CompareTo(object obj)
		{
			var target = obj as NumberSortableString;
			if ( target != null)
			{
				int ret = SysMath.CompareDoubles( _sortVal, target._sortVal );
				
				// for the min and max val lit cost items we are comparing on string not their values
				// this is to compare the min/max cost val items among themselves..
				if(  ret == 0  && ( _sortVal == double.MaxValue || _sortVal == double.MinValue ))
					return string.Compare( _display, target._display );

				return ret;
			}
			
			// Anything that is not a NumberSortableString, including null, makes this instance
			// sort first.
			return -1;
		}
	}
	
}
