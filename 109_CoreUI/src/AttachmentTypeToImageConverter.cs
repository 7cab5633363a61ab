/*
 * Maps an attachment type value to one of three icons embedded in the assembly, for use in a
 * one-way binding. Each icon's bytes are read from the manifest resource and turned into an image
 * by a BinaryImageConverter the first time it is asked for, then cached in a field of this
 * converter instance.
 */
using System;
using System.Text;
using System.Windows.Data;
using Core.Data;

namespace Core.UI
{
	public class AttachmentTypeToImageConverter : IValueConverter
	{
		private const string NOTE_IMAGE = "Core.UI.Images.note.png";
		private const string IMAGE_IMAGE = "Core.UI.Images.image.png";
		private const string SOUND_IMAGE = "Core.UI.Images.sound.png";

		private BinaryImageConverter converter = new BinaryImageConverter();
		private System.Windows.Media.ImageSource _noteImage = null;
		/// <summary>
		/// Built on first read and reused after that; each converter instance keeps its own copy.
		/// </summary>
		private System.Windows.Media.ImageSource NoteImage { get { return _noteImage ?? (_noteImage = converter.Convert(GetImageResource(NOTE_IMAGE), null, null, null) as System.Windows.Media.ImageSource); } }
		private System.Windows.Media.ImageSource _soundImage = null;
		private System.Windows.Media.ImageSource SoundImage { get { return _soundImage ?? (_soundImage = converter.Convert(GetImageResource(SOUND_IMAGE), null, null, null) as System.Windows.Media.ImageSource); } }
		private System.Windows.Media.ImageSource _imageImage = null;
		private System.Windows.Media.ImageSource ImageImage { get { return _imageImage ?? (_imageImage = converter.Convert(GetImageResource(IMAGE_IMAGE), null, null, null) as System.Windows.Media.ImageSource); } }

		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// The unboxing cast needs an AttachmentTypeEnum value; a value of any other type
			// throws here.
			var attType = (AttachmentTypeEnum)value;
			switch (attType)
			{
				case AttachmentTypeEnum.Image:
					return ImageImage;
				case AttachmentTypeEnum.Sound:
					return SoundImage;
				// Every value other than Image and Sound gets the note icon.
				default:
					return NoteImage;
			}
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			return new object();
		}

		internal static byte[] GetImageResource(string resource)
		{
			// The name must match the embedded resource name exactly; the buffer is sized to the
			// stream length so the whole file lands in one array.
			using (var stream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(resource))
			{
				var bytes = new byte[stream.Length];
				stream.Read(bytes, 0, (int)stream.Length);
				return bytes;
			}
		}
	}
}
