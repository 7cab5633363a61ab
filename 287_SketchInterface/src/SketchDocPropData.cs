/*
 * Serializable id, name and code record that raises PropertyChanged whenever a setter runs, even
 * if the value is unchanged.
 */
using System;
using System.ComponentModel;

namespace Sketch.Interface
{
	[Serializable]
	public class SketchDocPropData : INotifyPropertyChanged
	{
		long _id;
		string _name;
		string _code;

		#region INotifyPropertyChanged Members

		/// <summary>
		/// The field attribute keeps subscribed handlers out of serialized data.
		/// </summary>
		[field: NonSerializedAttribute()]
		public event PropertyChangedEventHandler PropertyChanged;

		#endregion

		#region Public Methods

		public long ID
		{
			set { _id = value; NotifyPropertyChanged("ID"); }
			get { return _id; }
		}

		public string Name
		{
			set { _name = value; NotifyPropertyChanged("Name"); }
			get { return _name; }
		}

		public string Code
		{
			set { _code = value; NotifyPropertyChanged("Code"); }
			get { return _code; }
		}

		#endregion

		public void NotifyPropertyChanged(string propName)
		{
			// Copying the delegate first means a handler removed after the null check cannot make
			// the call fail.
			PropertyChangedEventHandler handler = this.PropertyChanged;
			if (handler != null)
			{
				handler(this, new PropertyChangedEventArgs(propName));
			}
		}

		public override string ToString()
		{
			return Name;
		}
	}
}
