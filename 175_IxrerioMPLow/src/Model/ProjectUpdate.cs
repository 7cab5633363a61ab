/*
 * Exposes a static, settable callback, EstimateUpdated, that takes a string and EstData.
 */
using System;
using Ixrerio.Busi.EstimateData;

namespace Ixrerio.MP.Low.Model
{
	public class ProjectUpdate
	{
		public static Action<string, EstData> EstimateUpdated { get; set; }
	}
}
