using System;
using System.Globalization;
using Core.Sys.NoRes;


namespace Core.Interface.ITables
{
	public class LanguageRecord
	{
		public readonly string Code;
		private readonly CultureInfo _specificCulture;
		private readonly CultureInfo _genericCulture;

		public LanguageRecord([NotNull] string code)
		{
			// Thanks Microsoft.
			// Their whole goal with these "Neutral" thingies, is to be able to show one value to people saying zh-CN and to people saying zh-HK
			// The problem is that their own type system can't figure out which one to show if you are specific and start at zh. So you have to
			// choose: specific or parent. Completely defeats the purpose.
			_specificCulture = CultureInfo.GetCultureInfo(code);
			_genericCulture = _specificCulture;
			while (!_genericCulture.IsNeutralCulture && _genericCulture != _genericCulture.Parent)
			{
				_genericCulture = _genericCulture.Parent;
			}
			
			Code = string.Compare(_specificCulture.Name, code, StringComparison.OrdinalIgnoreCase) == 0 ? _specificCulture.Name : code;
		}
	}
}
