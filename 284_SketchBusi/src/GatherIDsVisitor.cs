using System;
using Sketch.CoreEnumerations;
using Sketch.Sys;

namespace Sketch.Busi
{
	/// <summary>
	/// Collects each distinct ID once, in visit order, with its object; a repeated ID sets
	/// HasDuplicates and keeps only the first object.
	/// </summary>
	public class GatherIDsVisitor : Visitor
	{
		public bool HasDuplicates = false;
		public SktIDs _ids = new SktIDs(Array.Empty<SktID>());
		public Bases _bases = new Bases();

		public override Sys.ResultCodes VisitObject(Base obj)
		{
			// This check must run before the add below, or every ID would count as a duplicate.
			if (_ids.Contains(obj.ID))
			{
				HasDuplicates = true;
			}

			if ( !_ids.Contains(obj.ID))
			{
			  _ids.Add(obj.ID);
			  _bases.Add(obj);
			}

		  if (obj.HasChildren())
		  {
			  return obj.SendVisitorToAllChildren(this);
		  }
		  return Sys.ResultCodes.RC_OK;
		}

	}

	//This visitor will return a list of all the symbol ID's so they can all be validated to be present in the Symbol catalog
	//All legacy references will be redirected to a new symbol ID
	public class GatherSymbolIDsVisitor : Visitor
	{
		public System.Collections.Generic.HashSet<int> IDs = new System.Collections.Generic.HashSet<int>();
		
		public override Sys.ResultCodes VisitObject(Base obj)
		{
			//verify children for symbol ID's
			if (obj.IsA(TypeID.Sector))
			{
				Sector sector = obj as Sector;

				// Zero or negative symbol IDs mean no symbol and are not collected.
				if (sector != null && sector.SymbolID > 0)
				{
					int symID = sector.SymbolID;
					if (Sys.Symbols.IsLegacy(symID))
					{
						// The sector is rewritten in place, so running this visitor changes the
						// drawing as well as gathering IDs.
						symID = Sys.Symbols.GetRedirect(symID);
						sector.SymbolID = symID;
					}
					IDs.Add(symID);
				}
			}

			if (obj.IsA(TypeID.RefPoint))
			{
				RefPoint rp = obj as RefPoint;

				if (rp != null && rp.SymbolID > 0)
				{
					int symID = rp.SymbolID;
					if (Sys.Symbols.IsLegacy(symID))
					{
						symID = Sys.Symbols.GetRedirect(symID);
						rp.SymbolID = symID;
					}
					IDs.Add(symID);
				}
			}

			//Gotta snoop children too
			if (obj.HasChildren())
			{
				return obj.SendVisitorToAllChildren(this);
			}
			return Sys.ResultCodes.RC_OK;
		}
	}
}
