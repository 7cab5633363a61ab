/*
 * Bundles a source and a target price list with each side's labor component document, so the pair
 * can travel as one model. Either document may be null. The constructor stores all four arguments
 * unchanged and checks none of them, and the properties can only be set from inside this class.
 */
using Core.Sys;
using Ixrerio.Busi.PL;
using Ixrerio.Data.PLDoc;


namespace Ixrerio.MP.PLCompareMerge.Model
{
	public class LaborComponentInfoModel : IModel
	{
		#region Public Methods

		public LaborComponentInfoModel
			(
				[NotNull] PriceList sourcePL,
				[NotNull] PriceList targetPL,
				[CanBeNull] LaborComponentDoc labCmpSource,
				[CanBeNull] LaborComponentDoc labCmpTarget
			)
		{
			SourcePL					= sourcePL;
			TargetPL					= targetPL;
			SourceLaborComponents		= labCmpSource;
			TargetLaborComponents		= labCmpTarget;
		}

		#endregion //Public Methods


		#region Properties

		[NotNull]
		internal PriceList SourcePL { get; private set; }

		[NotNull]
		internal PriceList TargetPL { get; private set; }
		
		[CanBeNull]
		internal LaborComponentDoc SourceLaborComponents { get; private set; }

		[CanBeNull]
		internal LaborComponentDoc TargetLaborComponents { get; private set; }

		#endregion //Properties
	}
}
