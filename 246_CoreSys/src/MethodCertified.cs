/*
 * A repeatable marker attribute for constructors, methods and properties, whose write-only
 * settings record a review value and a TranslateInBusi flag.
 */
using System;
using Core.Sys.NoRes;

namespace Core.Sys
{
	[AttributeUsage(AttributeTargets.Constructor | AttributeTargets.Method | AttributeTargets.Property, AllowMultiple = true)]
	public sealed class MethodCertified : Attribute
	{
		MethodReview _review;
		bool _translateInBusi;
		public MethodReview Review { set { _review = value; } }
		public bool TranslateInBusi { set { _translateInBusi = value; } }
	}
}
