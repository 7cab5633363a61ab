/*
 * A closed set of deductible feature modes, each holding a function that yields its resource key;
 * the private constructor makes the three static instances the only values.
 */
using System;

namespace Ixrerio.Busi.Features {
	public class DeductibleFeatures {

		private DeductibleFeatures(Func<string> toResourceKey) {
			ToResourceKey = toResourceKey;
		}
		
		public readonly Func<string> ToResourceKey;

		public static readonly DeductibleFeatures Default = new DeductibleFeatures(() => "Default");
		public static readonly DeductibleFeatures DeductibleCredit = new DeductibleFeatures(() => "DeductibleCredit");
		public static readonly DeductibleFeatures DeductibleCreditWithAvailable = new DeductibleFeatures(() => "DeductibleCreditWithAvailable");
	}
}
