using System;
using System.IO;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Data.SystemDoc;

namespace Ixrerio.Interface.ITables
{
	public class GraphicsSelectionItem
	{
		public string Name { get; set; }
	};

	/// <summary>
	/// Graphic lookup that falls back to a built-in default name for each type when the requested
	/// graphic is missing.
	/// </summary>
	public class GraphicsInfo
	{
		public enum TypeEnum
		{
			PriceListItem		= 0,
			MIL                 = 3,
			// Named by 041, which no version of the enum held; added at the end, no number moved.
			DEFINITION = 4,
			Item = 5,
			TASK_IN_IRG = 6,
			XCONT = 7,
			// Named by 142 (Ixrerio.MP.EWD: the item image lookup), which no version of the enum held; added at the end, no number moved.
			SketchTool = 8,
			SearchResultItem = 9,
		};


		public static string DefaultPLGraphicName { get { return Ixrerio.Data.MiscStrings.PLDefaultItemGraphic; } }

		/**
		 *  \brief	Get the graphic or the default, if the specified graphic isn't found.
		 * 
         *  \param	xm8Tables
         *				   The IXM8Tables object
         *  \param  graphic
         *              Where to store the graphic.  Not null on successfully returning true.
	 */
		public static bool GetGraphicOrDefault(IXm8Tables xm8Tables, GraphicsInfo.TypeEnum type, string name, out MemoryStream graphic)
		{
			// graphic stays null on every path that returns false.
			graphic = null;
			if (xm8Tables == null)
			{
				return false;
			}

			if (xm8Tables.Graphics.SelectGraphic(type, name, out graphic))
			{
				return true;
			}

			// Default graphics
			string defaultName = null;
			// Only PriceListItem and MIL have a default; any other type fails when the first
			// lookup misses.
			switch (type)
			{
				case GraphicsInfo.TypeEnum.PriceListItem:
					defaultName = DefaultPLGraphicName;
					break;
				case GraphicsInfo.TypeEnum.MIL:
					defaultName = "XCONT";
					break;
			}
			if (defaultName == null)
			{
				return false;
			}
			return xm8Tables.Graphics.SelectGraphic(type, defaultName, out graphic);
		}
        
        /// <summary>
        /// Async form of GetGraphicOrDefault; onComplete receives null when there is no table and
        /// no graphic can be found.
        /// </summary>
        public static void GetGraphicOrDefaultAsync(IXm8Tables xm8Tables, GraphicsInfo.TypeEnum type, string name, Action<byte[]> onComplete)
        {
            if (xm8Tables == null)
            {
                onComplete(null);
                return;
            }

			xm8Tables.Graphics.SelectGraphicAsync(type, name, delegate(byte[] byteArray)
			                                                  	{
			                                                  		if (byteArray != null)
			                                                  		{
			                                                  			onComplete(byteArray);
			                                                  		}
			                                                  		else
			                                                  		{
			                                                  			// Default graphics
			                                                  			string defaultName = null;
			                                                  			switch (type)
			                                                  			{
			                                                  				case GraphicsInfo.TypeEnum.PriceListItem:
			                                                  					defaultName = DefaultPLGraphicName;
			                                                  					break;
											case GraphicsInfo.TypeEnum.MIL:
												defaultName = "XCONT";
												break;
										}

			                                                  			// For a type with no default, onComplete is called
			                                                  			// with null and then the lookup below still runs
			                                                  			// with a null name, so the callback can run twice.
			                                                  			if (defaultName == null)
			                                                  			{
			                                                  				onComplete(null);
			                                                  			}

			                                                  			xm8Tables.Graphics.SelectGraphicAsync(type, defaultName, onComplete);
			                                                  		}
			                                                  	});
        }

    }
}
