/*
 * Name-to-value store whose names are upper-cased on write. AddVar accepts only new names with
 * string, int or double values, while AddOrChangeVar overwrites and accepts any value.
 */
using System.Collections.Generic;
using System.Text;

namespace Sketch.Busi
{
	public class ScripterVariableCollection
	{
		readonly Dictionary<string, object> _vars = new Dictionary<string, object>();

		public ScripterErrorType AddVar(string name, object val)
		{
			string capsName = name.ToUpper();
			if (_vars.ContainsKey(capsName))
			{
				return ScripterErrorType.VariableAlreadySet;
			}

			if (!(val is string || val is int || val is double))
			{
				return ScripterErrorType.VariableTypeNotSupported;
			}

			_vars.Add(capsName, val);
			return ScripterErrorType.None;
		}

		public void AddOrChangeVar(string name, object val)
		{
			string capsName = name.ToUpper();
			_vars[capsName] = val;
		}

		public void AddOrChangeVars(ScripterVariableCollection varCollection)
		{
			foreach (var kvp in varCollection._vars)
			{
				AddOrChangeVar(kvp.Key, kvp.Value);
			}
		}

		public bool GetVar(string name, out object outVal)
		{
			// The name is not upper-cased here, so a lowercase name misses a variable that was
			// stored under its upper-cased form.
			return _vars.TryGetValue(name, out outVal);
		}

		public void Reset()
		{
			_vars.Clear();
		}

		public override string ToString()
		{
			var sb = new StringBuilder();
			foreach (var kvp in _vars)
			{
				sb.Append($"{kvp.Key} = {kvp.Value}\n");
			}

			return sb.ToString();
		}
	}
}
