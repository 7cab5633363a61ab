/*
 * Contract for an option's data: names, chosen option and value, id and choice arrays, and
 * measurement and SKU flags. Only MeasureString and OptID are settable.
 */
using Jalterel.Core.Collections;


namespace Core.Data
{
	public interface IOptionData
	{
		bool ExcludeRemoveAct { get; }

		bool Measurement { get; }

		string MeasureString { get; set; }

		string Name { get; }

		int OptID { get; set; }

		int Option { get; }

		int[] OptionIDs { get; }

		string[] Options { get; }

		bool ReadOnly { get; }

		bool SKU { get; }

		string SkuString { get; }

		string UIName { get; }

		object Value { get; }

		bool Unspecified { get; }
	}
}
