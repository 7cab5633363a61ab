/*
 * Marker attribute for parameters, allowed once per parameter and inherited.
 */
using System;

namespace Core.Sys
{
[AttributeUsage(System.AttributeTargets.Parameter, AllowMultiple = false, Inherited = true)]
	public sealed class InvokerParameterNameAttribute : Attribute
	{
	}
}
