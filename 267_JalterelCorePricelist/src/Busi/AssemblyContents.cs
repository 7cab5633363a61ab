namespace Jalterel.Core.Pricelist.Busi {
	/// <summary>
	///     Contains information about a material component or a supporting event in
	///     the context of an assembly (LABOR ONLY).
	/// </summary>
	public struct AssemblyContents {
		/// <summary>
		///     Represents the CDC of a component.
		/// </summary>
		public string component;

		/// <summary>
		///     Contains the component's yield in the context of the assembly.
		/// </summary>
		public double directYield;

		/// <summary>
		///     Represents the CDC of a supporting event.
		/// </summary>
		public string supportingEvent;

	}
}
