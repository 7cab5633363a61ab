namespace Ixrerio.Data.SystemDoc
{
	using System.Collections.Generic;
	using Core.Sys;
	using Jalterel.Core.Project.SystemDoc;

	//======================
	/// <summary>
	/// Holds all RoofMeasurementDoc objects.  These objects contain the measurement
	/// information received from the measurement providers, including the
	/// sketch data, location, etc.
	/// </summary>
	public class RoofMeasurementsDoc : XactDocContainer<RoofMeasurementDoc>, IRoofMeasurementsDoc
	{
		private static readonly XMLTag TAG_NAME		= XMLTagStrings.GetTag ( "ROOF_MEASUREMENTS" );

		#region ==================================== PUBLIC METHODS =================================

		/// <summary>
		/// Null constructor for CDP
		/// </summary>
		public	RoofMeasurementsDoc ( ) : base ( TAG_NAME )
		{
		}

		/// <summary>
		/// Peer constructor for CDP
		/// </summary>
		/// <param name="peer"></param>
		public	RoofMeasurementsDoc ( XactDocContainer<RoofMeasurementDoc> peer ) : base ( peer )
		{
		}

		/// <summary>
		/// Parent constructor
		/// </summary>
		/// <param name="parent"></param>
		public	RoofMeasurementsDoc ( XactDoc parent ) : base ( parent, TAG_NAME )
		{
		}

		/// <summary>
		/// Assignment operator, necessary due to lacking templating capabilities in C#
		/// </summary>
		/// <param name="peer"></param>
		public void	Assign ( RoofMeasurementsDoc peer )
		{
			base.Assign ( peer );
		}

		public IList<IRoofMeasurementDoc> Items { get { return new XactDocList<IRoofMeasurementDoc, RoofMeasurementDoc>( this ); } }

		public IRoofMeasurementDoc CreateItem ( ) { return new RoofMeasurementDoc(); }

		/// <summary>
		/// Removes the measurement matching the passed in id
		/// </summary>
		/// <param name="id">the id of the subject being removed</param>
		public void Remove ( int id )
		{
			RoofMeasurementDoc d;
			// An id that does not match any child is ignored, so nothing is removed.
			if ( this.GetFromID ( id, out d ) )
			{
				base.Remove ( d );
			}
		}

		/// <summary>
		/// Retrieves the measurement in document matching passed in id.
		/// On return %doc is the document if found
		/// </summary>
		/// <param name="id">the id of the subject we search for</param>
		/// <param name="doc">the RoofMeasurementDoc we found</param>
		/// <returns>true if found</returns>
		public bool	GetFromID ( int id, out RoofMeasurementDoc doc )
		{
			// This is a linear scan that returns the first match. If ids were ever duplicated,
			// later matches would be hidden.
			if ( base.GetFirst ( out doc ) )
			{
				do
				{
					// A child with no id reads as 0, so searching for 0 can match a child that has
					// no id.
					if ( doc.ID == id )
					{
						return true;
					}
				}
				while ( base.GetNext ( ref doc ) );
			}
			// When nothing matches, doc is left holding whatever the last GetFirst or GetNext call
			// wrote to it.
			return false;
		}
		/// <summary>
		/// Returns next available ID for unique id generation.
		/// </summary>
		public int	NextAvailID
		{
			[SchemaMethod ( 
				 ExcludeFromSchema		= true 
				)]
			get
			{
				int largestID = 0;
				// One scratch document is reused for every child, so each ID is read before moving
				// on.
				RoofMeasurementDoc docTemp = new RoofMeasurementDoc();
				if ( base.GetFirstChild ( docTemp ) )
				{
					do
					{
						int tempId = docTemp.ID;
						if ( tempId > largestID )
						{
							largestID = tempId;
						}
					}
					while ( base.GetNextChild ( docTemp, docTemp ) );
				}
				// Returns the largest existing id plus one. For ids 1, 4 and 2 it returns 5, and
				// for an empty container it returns 1. Gaps are never reused.
				return ( largestID + 1 );
			}
		}
		#endregion

		// ==================================== HELPERS ================================================
		#region ==================================== HELPERS ================================================

		protected override Core.Sys.XMLTag EleTag { get { return TAG_NAME; } }

		#endregion
	}
}
