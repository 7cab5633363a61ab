/*
 * Turns values into display text: a PROP_GROUP_ID becomes the resource string that
 * PropGroupAttribute maps it to, and any other value uses its own ToString. GetFormat hands out
 * this object only when an ICustomFormatter is requested.
 */
using System;
using Sketch.Interface;
using Sketch.Data.Res;

namespace Sketch.UI.Controls
{
	public class CategoryFormatter : IFormatProvider, ICustomFormatter
	{
		public object GetFormat(Type formatType)
		{
			if (formatType == typeof(ICustomFormatter))
			{
				return this;
			}
			return null;
		}

		public string Format(string format, object arg, IFormatProvider formatProvider)
		{
			string ret;
			if (arg is PROP_GROUP_ID)
			{
				ret = RC.GetStr(PropGroupAttribute.GetRCID((PROP_GROUP_ID)arg));
			}
			else
			{
				ret = arg.ToString();
			}
			return ret;
		}
	}
}
