/*
 * A report token that holds an image as JPEG-encoded bytes, along with how the image is sized and
 * aligned. The bytes come from FillFromImage or from FillFromFile, which LoadGraphic calls with
 * the token's current value as the path. Copy clones the byte array, so a copy never shares it
 * with its source.
 */
using System;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using Core.Sys;
using Core.Data;

namespace Core.Rpt.Data
{
	/// <summary>
	/// GraphicToken.cs print a token with a script evaluator. 
	/// It derives from the Token
	/// </summary>
	public class GraphicToken : Token
	{
		private byte[] _imageBytes = null;
		private EnumSizeMode _sizeMode = EnumSizeMode.StretchImage;
		private EnumImageAlign _imageAlign = EnumImageAlign.Normal;

		/// <summary>
		/// Tested and set through TestFlag and SetFlag. It has the same value as TextToken's
		/// FORCE_UPPER_CASE, but the two do not clash because this class derives from Token, not
		/// TextToken.
		/// </summary>
		private const UInt32 DONT_PRINT	=	0x1000;  // 4096

		public GraphicToken()
		{
			Type = TokenType.Graphic;
		}

		public GraphicToken(bool userCreated)
		{
			Type = TokenType.Graphic;
			UserCreated = userCreated;
		}

		public EnumSizeMode SizeMode
		{
			get
			{
				return _sizeMode;
			}

			set
			{
				_sizeMode = value;
			}
		}

		public EnumImageAlign ImageAlign
		{
			get
			{
				return _imageAlign;
			}

			set
			{
				_imageAlign = value;
			}
		}

		public byte[] ImageBytes
		{
			get
			{
				return _imageBytes;
			}

			set
			{
				_imageBytes = value;
			}
		}

		public bool DontPrint
		{
			get
			{
				return TestFlag(DONT_PRINT);
			}
			set
			{
				SetFlag(DONT_PRINT, value);
			}
		}

		#region instance methods
		public void LoadGraphic()
		{
			this.FillFromFile(this.CurrentValue);
		}
		#endregion
		#region protected methods
		protected void CopyValues(GraphicToken t)
		{
			base.CopyValues(t);

			if (_imageBytes != null)
			{
				t._imageBytes = (byte[])_imageBytes.Clone();
			}
			else
			{
				t._imageBytes = null;
			}

			t._sizeMode = _sizeMode;
			t._imageAlign = _imageAlign;
		}
		#endregion
		#region public methods

		public void FillFromFile(string fileName)
		{
			try
			{
				// Any format the Bitmap can read is re-encoded as JPEG, and the using block
				// disposes the bitmap even when saving fails.
				using (Bitmap bmp = new Bitmap(fileName)) //use using to release it.
				{
					MemoryStream ms = new MemoryStream();
					bmp.Save(ms, ImageFormat.Jpeg);
					_imageBytes = ms.ToArray();
					ms.Close();
				}
			}
			catch(Exception)
			{
				// Any failure, from a missing file to an unreadable image, surfaces as this one
				// exception with the resource message, and the original exception is not kept.
				throw new Exception(Core.Data.Res.RS.INVALID_IMAGE);
			}
		}

		public void FillFromImage(Image image)
		{
			MemoryStream ms = new MemoryStream();
			image.Save(ms, ImageFormat.Jpeg);
			_imageBytes = ms.ToArray();
			ms.Close();
		}
		#endregion

		#region Copy
		public override TokenBase Copy()
		{
			GraphicToken t = new GraphicToken();

			CopyValues(t);

			return t;
		}
		#endregion

		public void PopulateFromLookup(GraphicToken relatedToken)
		{
			base.PopulateFromLookup(relatedToken);

			// Only sizing and alignment come from the lookup token; the image bytes stay as they
			// are.
			_sizeMode = relatedToken._sizeMode;
			_imageAlign = relatedToken._imageAlign;
		}
	}
}
