/*
 * Defines DimVars, a set of numeric dimension values filled from the symbol tree, and
 * Communication, a base class whose two virtual hooks do nothing unless a subclass overrides them.
 */
using Core.Sys;
using Core.Data;

namespace XV
{
	public class DimVars
	{
		///////////////////////////////////////////
		// These are stuck in XMIN when 
		// we calc sq. They are from the SYMBOL TREE.
		///////////////////////////////////////////

		public double C { get; set; }
		public double F { get; set; }
		public double HH { get; set; }
		public double PC { get; set; }
		public double PF { get; set; }
		public double LL { get; set; }
		public double LW { get; set; }
		public double SY { get; set; }
		public double W { get; set; }
		public double WC { get; set; }
		public double SW { get; set; }
		public double WW { get; set; }

		/// <summary>
		/// Stories is a double while cars is an int, so a fractional story count can be stored.
		/// </summary>
		public double NumberOfStories { get; set; }
		public int NumberOfCars { get; set; }
	}

	public class Communication
	{
		/// <summary>
		/// Empty on purpose in the base class, so calling it on a plain Communication has no
		/// effect.
		/// </summary>
		public virtual void Changed()
		{
		}
		
		public virtual void FinalNeedsRefresh()
		{
		}
	}
}
