/*
 * Holds the graphic settings of a GraphicToken alongside what TokenPO loads. LoadFromGraphicToken
 * fills them after LoadFromToken has taken the common token values using the given color and font
 * tables.
 */
using System.Drawing;

using Core.Sys;
using Core.Data;

namespace Core.Rpt.Data
{
	public class GraphicTokenPO : TokenPO
	{
		#region instance variables
		/// <summary>
		/// Assigned the token's own array, so unlike GraphicToken.Copy this shares the bytes with
		/// the source token.
		/// </summary>
		private byte[] _imageBytes;
		/// <summary>
		/// With the parameterless constructor this stays at the enum's zero value, while alignment
		/// starts at Normal.
		/// </summary>
		private EnumSizeMode _sizeMode;
		private EnumImageAlign _imageAlign = EnumImageAlign.Normal;
		#endregion

		#region public instance methods
		public GraphicTokenPO() : base()
		{
		}

		public GraphicTokenPO( GraphicToken t, System.Collections.Generic.List<System.Drawing.Color> colorTable, System.Collections.Generic.List<System.Drawing.Font> fontTable )
			: base()
		{
			LoadFromGraphicToken( t,colorTable, fontTable );
		}

		
		#region load
		public void LoadFromGraphicToken( GraphicToken t, System.Collections.Generic.List<System.Drawing.Color> colorTable, System.Collections.Generic.List<System.Drawing.Font> fontTable )
		{
			LoadFromToken( t, colorTable, fontTable );
			this._sizeMode = t.SizeMode;
			this._imageBytes = t.ImageBytes;
			this._imageAlign = t.ImageAlign;
		}
		#endregion
		#region props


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
		#endregion
		#endregion
	}
}
