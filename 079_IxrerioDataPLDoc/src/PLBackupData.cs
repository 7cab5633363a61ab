/*
 * Holds only a price list name, set directly or through the one-argument constructor.
 */
namespace Ixrerio.Data.PLDoc
{
	using Core.Sys;
	using Core.Data;
	using Ixrerio.Data.ProjPLShared;
	using Sketch;

	[ClassCertified(NoMonetaryCalculations = true)]
	public class PLBackupData
	{
		#region clone constructors
		public PLBackupData()
		{ }

		public PLBackupData(string plName)
		{
			this.PLName = plName;
		}
		#endregion clone constructors

		public string PLName
		{
			get;
			set;
		}
	}
}
