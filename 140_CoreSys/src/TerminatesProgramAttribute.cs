using System;

// ReSharper disable once CheckNamespace
namespace Core.Sys
{
	/// <summary>
	/// This custom attribute simply signals that the method it is attached to never
	/// returns normally, e.g. calls Environment.Exit() and never returns
	/// If a method marked with this attribute can return then the behavior is unknown,
	/// and the program is in an illegal unknown state.
	/// </summary>
	[AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
	// ReSharper disable ClassNeverInstantiated.Global
	public sealed class TerminatesProgramAttribute
		: Attribute
	{
		// -------------------- Constructors --------------------

		// ReSharper disable once MemberCanBeProtected.Global
		public TerminatesProgramAttribute()
		{
		}
	}
}
