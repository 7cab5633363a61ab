using System;

namespace Core.Sys
{
	/// <summary>
	/// May be applied more than once to the same method, one contract string each.
	/// </summary>
	[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
	public sealed class ContractAnnotationAttribute : Attribute
	{
		/// <summary>
		/// Defaults ForceFullStates to false.
		/// </summary>
		public ContractAnnotationAttribute(string contract)
			: this(contract, false)
		{
		}
 
		public ContractAnnotationAttribute(string contract, bool forceFullStates)
		{
			Contract = contract;
			ForceFullStates = forceFullStates;
		}
 
		/// <summary>
		/// Properties have private setters, so values are fixed once construction finishes.
		/// </summary>
		public string Contract { get; private set; }
		public bool ForceFullStates { get; private set; }
	}

	/// <summary>
	/// Indicates that collection or enumerable value does not contain null elements.
	/// </summary>
	/// <example>
	/// <code>
	/// [NotNull]
	/// [ItemNotNull]
	/// public object[] Foo()
	/// {
	///   return new object[] {};
	/// }
	/// object[] bar = Foo();
	/// string s = bar[0];           // Warning: Possible 'System.NullReferenceException'
	/// </code>
	/// </example>
	[AttributeUsage(AttributeTargets.Delegate | AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Parameter | AttributeTargets.Method)]
	public sealed class ItemNotNullAttribute : Attribute {}
}
