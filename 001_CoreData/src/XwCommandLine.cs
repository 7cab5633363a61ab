/*
 * Keeps a process-wide map from each ParameterID to its list of values, created empty the first
 * time Parameters is read. GetStartedBy returns the first StartedBy value, or null when the key is
 * missing, maps to null or maps to an empty list. IsStartedByXiWrapper compares that value to
 * "xiwrapper", ignoring case.
 */
using System;
using System.Collections.Generic;

namespace Core.Data
{
	public class XwCommandLine
	{
		private static Dictionary<ParameterID, List<string>> _parameters;
		public static Dictionary<ParameterID, List<string>> Parameters
		{
			get
			{
				if (_parameters == null)
				{
					InitializeParameters();
				}
				return _parameters;
			}
		}

		private static void InitializeParameters()
		{
			_parameters = new Dictionary<ParameterID, List<string>>();
		}

		public static bool Contains(ParameterID id)
		{
			return Parameters.ContainsKey(id);
		}

		public static string GetStartedBy()
		{
			List<string> values;
			if (Parameters.TryGetValue(ParameterID.StartedBy, out values) && values != null && values.Count > 0)
			{
				return values[0];
			}
			return null;
		}

		public static bool IsStartedByXiWrapper()
		{
			string startedBy = GetStartedBy();
			return !string.IsNullOrEmpty(startedBy) && string.Compare(startedBy, "xiwrapper", StringComparison.OrdinalIgnoreCase) == 0;
		}
	}
}
