/*
 * A XAML markup extension that turns a resource key into display text: ProvideValue returns
 * ToString, which fetches the text through the subclass's GetString and formats it with up to five
 * positional arguments. When Key is null or empty, Literal's text, or an empty string, is returned
 * instead.
 */
using System;
using System.Linq;
using System.Windows.Markup;

namespace Sketch.Data.Res
{
	public abstract class SktUIStringBase : MarkupExtension
	{
		#region Properties

		/// <summary>
		/// Lets the first positional XAML argument set Key.
		/// </summary>
		[ConstructorArgument("key")]
		public string Key
		{
			get { return _key; }
			set { _key = value; }
		}

		public object Arg0
		{
			get { return _args[0]; }
			set { _args[0] = value; }
		}

		public object Arg1
		{
			get { return _args[1]; }
			set { _args[1] = value; }
		}

		public object Arg2
		{
			get { return _args[2]; }
			set { _args[2] = value; }
		}

		public object Arg3
		{
			get { return _args[3]; }
			set { _args[3] = value; }
		}

		public object Arg4
		{
			get { return _args[4]; }
			set { _args[4] = value; }
		}

		public object Literal { get; set; }

		#endregion


		#region Members Data

		private readonly object[] _args = new object[5];
		private string   _key;

		#endregion

		protected abstract string GetString(string key);

		#region Public Methods
		protected SktUIStringBase(string key)
		{
			_key = key;
		}

		protected SktUIStringBase()
		{
			_key = string.Empty;
		}

		public sealed override object ProvideValue(IServiceProvider serviceProvider)
		{
			return ToString();
		}

		public override string ToString()
		{
			if (!string.IsNullOrEmpty(Key))
			{
				string result;
				try
				{
					result = GetString(_key);
					// Formatting runs only if some argument is non-null with non-empty text;
					// otherwise a null lookup result becomes the _KEY_NOT_FOUND marker.
					var args = from v in _args
							where v != null && !string.IsNullOrEmpty(v.ToString())
							select v;

					if (args.Any() && result != null)
					{
						var nextIndex = 0;
						var formatArgs = new object[_args.Length + 1];
						Array.Copy(_args, formatArgs, _args.Length);
						// The first empty slot is filled with "{0}", so a placeholder there keeps
						// a literal "{0}" for a later format call; with all five slots set, the
						// extra slot after them is used.
						for (var i = 0; i < formatArgs.Length; ++i)
						{
							if (formatArgs[i] != null) continue;
							nextIndex = i;
							break;
						}

						// E.g. Arg0 = "x" with Arg1 unset turns "{0} of {1}" into "x of {0}".
						formatArgs[nextIndex] = "{0}";
						result = string.Format(result, formatArgs);
					}
					else
					{
						result = result ?? ("_KEY_NOT_FOUND(" + _key + " in " + (GetType().Namespace ?? "null") + ")");
					}

				}
				catch
				{
					// Any failure, including a FormatException from a bad placeholder, yields the
					// same marker naming the key and the subclass's namespace.
					result = "_KEY_NOT_FOUND(" + _key + " in " + (GetType().Namespace ?? "null") + ")";
				}
				
				return result;
			}

			return Literal != null ? Literal.ToString() : "";
		}

		#endregion
	}
}
