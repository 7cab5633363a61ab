/*
 * Holds a labelled tri-state boolean that starts as null and raises ValueChanged only when the
 * value actually changes, including moves between null and true or false.
 */
namespace Shared.Project
{
	using System;

	public class BooleanDataFieldModel
	{
		private bool? _booleanValue;

		public string Label { get; set; }
		public bool? BooleanValue
		{
			get
			{
				return this._booleanValue;
			}
			set
			{
				if (value != this._booleanValue)
				{
					this._booleanValue = value;
					if (ValueChanged != null)
					{
						ValueChanged(value);
					}
				}
			}
		}

		public bool Enabled { get; set; }
		public bool CanHaveNullValue { get; set; }
		public Action<bool?> ValueChanged;

		public BooleanDataFieldModel()
		{
			this._booleanValue = null;
		}
	}
}
