/*
 * Bundles a source and a target price list with each side's labor minimum document, so the pair
 * can travel as one model. The constructor accepts null for either document and stores all four
 * arguments unchanged. The properties can only be set from inside this class.
 */
using Core.Sys;
using Ixrerio.Busi.PL;
using Ixrerio.Data.PLDoc;

namespace Ixrerio.MP.PLCompareMerge.Model
{
	public class LaborMinimumInfoModel : IModel
	{
		#region Public Methods

		public LaborMinimumInfoModel(
					[NotNull] PriceList sourcePL,
					[NotNull] PriceList targetPL,
					[CanBeNull] PlMinimumDoc labMinSource,
					[CanBeNull] PlMinimumDoc labMinTarget
			)
		{
			SourcePL = sourcePL;
			TargetPL = targetPL;
			SourceLaborMinimum = labMinSource;
			TargetLaborMinimum = labMinTarget;
		}

		#endregion //Public Methods

		#region Properties

		[NotNull]
		internal PriceList SourcePL { get; private set; }

		[NotNull]
		internal PriceList TargetPL { get; private set; }

		[NotNull]
		internal PlMinimumDoc SourceLaborMinimum { get; private set; }

		[NotNull]
		internal PlMinimumDoc TargetLaborMinimum { get; private set; }

		#endregion //Properties

	}
}
