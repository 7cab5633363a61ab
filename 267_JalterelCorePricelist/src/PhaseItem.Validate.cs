/*
 * Serializable phase record holding an id, a description and predecessor ids. Its text form is
 * "id|desc|preds", with the predecessors comma-joined.
 */
using Jalterel.Core.Collections;
using Jalterel.Core.Calculations;
using Jalterel.Core.ResourceStrings;
using Jalterel.Core.ResourceStrings.Data;
using System.Runtime.Serialization;

namespace Jalterel.Core.Pricelist
{
	[DataContract]
	public class PhaseItem
	{
		private int _phaseID;
		private string _desc;
		private int[] _preds;

		public PhaseItem()
		{
		}

		[DataMember]
		public int PhaseID
		{
			get { return _phaseID; }
			set { _phaseID = value; }
		}

		[DataMember]
		public string Desc
		{
			get { return _desc; }
			set { _desc = value; }
		}

		[DataMember]
		public int[] Preds
		{
			get { return _preds; }
			set { _preds = value; }
		}

		/// <summary>
		/// Joins the ids with commas and no trailing separator. For example, {3, 7, 12} gives
		/// "3,7,12", an empty array gives "", and null gives "&lt;null&gt;".
		/// </summary>
		private static string IntArrayToString(int[] ints)
		{
			if (ints == null)
			    return "<null>";

			System.Text.StringBuilder builder = new System.Text.StringBuilder();
			for (int i = 0; i < ints.Length; i++)
			{
				builder.Append(ints[i]);
				if (i == ints.Length - 1)
					break;
				builder.Append(",");
			}
			return builder.ToString();
		}

        private static string ToString(PhaseItem value)
		{
			if (value == null)
			    return "<null>";

			// A null description or null predecessor array prints as "<null>". For example, id 2,
			// description "Demo" and predecessors {1} give "2|Demo|1".
			return string.Format("{0}|{1}|{2}",
			    value.PhaseID,
			    value.Desc ?? "<null>",
			    IntArrayToString(value.Preds) ?? "<null>");
		}

		public override string ToString()
		{
			return ToString(this) ?? "<null>";
		}
	}
}
