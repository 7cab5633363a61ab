/*
 * Holds image bytes and a rotation in degrees kept within 0 to 359, raising PropertyChanged on
 * each set.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Ixrerio.Busi
{
	public class RotatableImage : INotifyPropertyChanged
	{
		private const int FULL_CIRCLE = 360;
		private byte[] _imageBytes;
		private int _rotation;

		public event PropertyChangedEventHandler PropertyChanged;

		public byte[] ImageBytes
		{
			get { return _imageBytes; }
			set
			{
				_imageBytes = value;
				OnChange("ImageBytes");
			}
		}

		public int Rotation
		{
			get { return _rotation; }
			set
			{
				// Negative values wrap backward: -90 gives Abs(360 - 90) % 360 = 270 and -360
				// gives 0, while 450 gives 90.
				_rotation = value < 0 ? Math.Abs(FULL_CIRCLE - Math.Abs(value) % FULL_CIRCLE) % FULL_CIRCLE : value % FULL_CIRCLE;
				OnChange("Rotation");
			}
		}

		private void OnChange(string name)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(name));
			}
		}
	}
}
