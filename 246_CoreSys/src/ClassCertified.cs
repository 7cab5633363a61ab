/*
 * A repeatable marker attribute for classes and structs, whose write-only settings record a review
 * value and a no-monetary-calculations flag.
 */
using System;
using Core.Sys.NoRes;

namespace Core.Sys
{
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct, AllowMultiple = true)]
	public sealed class ClassCertified : System.Attribute
	{
		bool noMonetaryCalculations;
		ClassReview review;
		public bool NoMonetaryCalculations { set { noMonetaryCalculations = value; } }
		public ClassReview Review { set { review = value; } }
	}
}
