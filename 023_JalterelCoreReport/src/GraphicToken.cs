using System;
using System.Drawing;
using System.IO;
using Jalterel.Core.Project.Report;

namespace Jalterel.Core.Report
{
	/// <summary>
	/// Token that prints an image, held as bytes (from the template's Image attribute) or named by
	/// CurrentValue as a file path.
	/// </summary>
	public class GraphicToken : Token
	{
		private byte[] _imageBytes = null;
		private EnumSizeMode _sizeMode = EnumSizeMode.StretchImage;
		private EnumImageAlign _imageAlign = EnumImageAlign.Normal;

		/// <summary>
		/// Graphic flags start at Token's NEXT_FLAG_BIT (12).
		/// </summary>
		const uint DONT_PRINT			= 0x00001000;
		const uint SIZE_TO_CONTENTS		= 0x00002000;
		const uint HORIZONTAL_ITERATION	= 0x00004000;

		public GraphicToken(OrientationData orientationData)
			: base(orientationData)
		{
			Type = TokenType.Graphic;
		}

		public EnumSizeMode SizeMode
		{
			get { return _sizeMode; }
			set { _sizeMode = value; }
		}

		public EnumImageAlign ImageAlign
		{
			get { return _imageAlign; }
			set { _imageAlign = value; }
		}

		public byte[] ImageBytes
		{
			get { return _imageBytes; }
			set { _imageBytes = value; }
		}

		public bool DontPrint
		{
			get { return TestFlag(DONT_PRINT); }
			set { SetFlag(DONT_PRINT, value); }
		}

		/// <summary>
		/// The token's height follows its image (see ReSize).
		/// </summary>
		public bool SizeToContents
		{
			get { return TestFlag(SIZE_TO_CONTENTS); }
			set { SetFlag(SIZE_TO_CONTENTS, value); }
		}

		public bool HorizontalIteration
		{
			get { return TestFlag(HORIZONTAL_ITERATION); }
			set { SetFlag(HORIZONTAL_ITERATION, value); }
		}

		/// <summary>
		/// For a size-to-contents token, sets the height from the image's proportions at the
		/// token's width; with no image the token collapses to no height. Other tokens keep their
		/// size.
		/// </summary>
		public void ReSize()
		{
			if (!SizeToContents)
				return;

			if (_imageBytes == null || _imageBytes.Length == 0)
			{
				Height = 0;
				return;
			}

			using (var ms = new MemoryStream(_imageBytes, false))
			using (Image image = Image.FromStream(ms))
			{
				if (image.Width > 0)
					Height = Width * image.Height / image.Width;
			}
		}

		protected void CopyValues(GraphicToken t)
		{
			base.CopyValues(t);

			// Cloned so the copy and the source never share one array.
			t._imageBytes = _imageBytes == null ? null : (byte[])_imageBytes.Clone();
			t._sizeMode = _sizeMode;
			t._imageAlign = _imageAlign;
		}

		public override TokenBase Copy()
		{
			GraphicToken t = new GraphicToken(OrientationData);
			CopyValues(t);
			return t;
		}

		/// <summary>
		/// Only the size mode and alignment are taken; the image bytes stay as they are.
		/// </summary>
		public void PopulateFromLookup(GraphicToken relatedToken)
		{
			base.PopulateFromLookup(relatedToken);

			_sizeMode = relatedToken._sizeMode;
			_imageAlign = relatedToken._imageAlign;
		}
	}
}
