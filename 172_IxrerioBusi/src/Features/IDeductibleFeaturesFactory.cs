using System;
using Jalterel.Core.Project;
using Ixrerio.Data;
using AvailableEnum = Core.Interface.ITables.AvailableEnum;

namespace Ixrerio.Busi.Features
{
	/// <summary>
	/// Describes the API for a service that can create a DeductibleFeatures object, 
	/// based on available features overall, plus several activation or deactivation factors.
	/// </summary>
	public interface IDeductibleFeaturesFactory
    {
		/// <summary>
		/// Create a new DeductibleFeatures object.
		/// </summary>
        DeductibleFeatures MakeDeductibleFeatures(Func<AvailableEnum, bool> isAvail, bool showAvailableDeductibleCredit);
    }
}
