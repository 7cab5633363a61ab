using System.Collections.Generic;
using System.Drawing;
using Jalterel.Core.Project.Report;

namespace Jalterel.Core.Report
{
	/// <summary>
	/// Print object of a GraphicToken: the base token data plus the image and its placement.
	/// </summary>
	public class GraphicTokenPO : TokenPO
	{
		private byte[] _imageBytes;
		private EnumSizeMode _sizeMode;
		private EnumImageAlign _imageAlign = EnumImageAlign.Normal;

		public GraphicTokenPO()
		{
		}

		public GraphicTokenPO(GraphicToken t, List<Color> colorTable, List<Font> fontTable)
		{
			LoadFromGraphicToken(t, colorTable, fontTable);
		}

		/// <summary>
		/// The image array is shared with the token, not cloned.
		/// </summary>
		public void LoadFromGraphicToken(GraphicToken t, List<Color> colorTable, List<Font> fontTable)
		{
			LoadFromToken(t, colorTable, fontTable);
			_sizeMode = t.SizeMode;
			_imageBytes = t.ImageBytes;
			_imageAlign = t.ImageAlign;
		}

		public EnumSizeMode SizeMode
		{
			get { return _sizeMode; }
			set { _sizeMode = value; }
		}

		public byte[] ImageBytes
		{
			get { return _imageBytes; }
			set { _imageBytes = value; }
		}

		public EnumImageAlign ImageAlign
		{
			get { return _imageAlign; }
			set { _imageAlign = value; }
		}
	}
}
