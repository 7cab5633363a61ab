/*
 * Manages a list of custom graphics keyed by their Type string: copying the whole list, and
 * finding, deleting, renaming or adding one graphic. Lookups take the first graphic with an
 * exactly equal Type, so with duplicate types only the first is found, renamed or removed.
 */
using System.Linq;


namespace Jalterel.Core.Pricelist.Extensions
{
	public static class CustomGraphicsExtensions
	{
		public static void CopyTo( this ICustomGraphics source, ICustomGraphics dest )
		{
			dest.Items.Clear();
			foreach( var si in source.Items )
			{
				var di = dest.CreateItem();
				si.CopyTo( di );
				dest.Items.Add( di );
			}
		}

		public static ICustomGraphic GetCustomGraphic( this ICustomGraphics doc, string type )
		{
			return doc.Items.FirstOrDefault( graphic => graphic.Type == type );
		}

		public static void DeleteGraphic( this ICustomGraphics doc, string name )
		{
			var graphic = doc.GetCustomGraphic( name );
			doc.Items.Remove( graphic );
		}

		/// <summary>
		/// When oldName matches, that graphic is renamed and its image replaced in place; otherwise
		/// a new graphic named newName is appended.
		/// </summary>
		public static void AddEditGraphic( this ICustomGraphics doc, string oldName, string newName, byte[] image )
		{
			var graphic = doc.GetCustomGraphic( oldName );
			if (graphic != null)
			{
				graphic.Type = newName;
				graphic.Image = image;
				return;
			}

			doc.AddGraphic( image, newName );
		}

		public static void AddGraphic( this ICustomGraphics doc, byte[] image, string type )
		{
			var newGraphic = doc.CreateItem();
			newGraphic.Image = image;
			newGraphic.Type = type;
			doc.Items.Add( newGraphic );
		}

	}
}
