/*
 * XAML markup extension that turns a resource key into a display string. The subclass supplies the
 * lookup through GetString, and Arg0 to Arg4 can fill format placeholders. ProvideValue returns
 * ToString, so the text is computed when the extension is evaluated. With an empty key, the text
 * of Literal is used, or "" if Literal is null. If the lookup returns null or anything in the
 * lookup or formatting throws, the result is a _KEY_NOT_FOUND marker holding the key and the
 * namespace of the concrete subclass.
 */
using System;
using System.Linq;
using System.Windows.Markup;

namespace Core.Sys
{
    public abstract class UIStringBase : MarkupExtension
    {
        /// <summary>
        /// Gets the string.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns></returns>
        protected abstract string GetString(string key);

        private string _key;

        /// <summary>
        /// Gets or sets the key.
        /// </summary>
        [ConstructorArgument("key")]
        public string Key
        {
            get { return _key; }
            set { _key = value; }
        }

        /// <summary>
        /// Fixed five slots backing Arg0 to Arg4.
        /// </summary>
        private readonly object[] _args = new object[5];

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

        protected UIStringBase(string key)
        {
            // Receives the key when XAML passes it positionally, through
            // ConstructorArgument("key") on Key.
            _key = key;
        }

        protected UIStringBase()
        {
            // Starts with an empty key, so Literal is used unless Key is set later.
            _key = string.Empty;
        }

        /// <summary>
        /// Sealed, so subclasses change the result only through GetString.
        /// </summary>
        public sealed override object ProvideValue(IServiceProvider serviceProvider)
        {
            return ToString();
        }

        public override string ToString()
        {
            if (!string.IsNullOrEmpty(Key))
            {
                string text;

                // Fetch the appropriate resource-bundle..
                try
                {
                    text = GetString(_key);

                    // Formatting runs only if some argument has non-empty text. Otherwise the text
                    // is returned as is, so its braces are never interpreted. An argument set to
                    // an empty string counts as unset here, but the slot search below treats only
                    // null as free.
                    if (Enumerable.Any(_args.Where(v => (v != null) && !string.IsNullOrEmpty(v.ToString()))) && text != null)
                    {
                        // The first unset argument slot becomes the literal "{0}", so the result
                        // keeps a placeholder. Example: "{0} of {1}" with Arg0 = "3" and Arg1
                        // unset gives "3 of {0}". If all five are set, the extra slot after them
                        // is used. The write goes into a copy, so _args keeps its values.
                        var formatArgs = new object[_args.Length + 1];
                        Array.Copy(_args, formatArgs, _args.Length);
                        int iArg = 0;
                        for (int iTemp = 0; iTemp < formatArgs.Length; iTemp++)
                        {
                            if (formatArgs[iTemp] == null)
                            {
                                iArg = iTemp;
                                break;
                            }
                        }
                        formatArgs[iArg] = "{0}";
                        // Malformed braces in the text make String.Format throw FormatException.
                        // The catch below then returns the _KEY_NOT_FOUND marker.
                        text = String.Format(text, formatArgs);
                    }
                    else if (text == null)
                    {
                        text = "_KEY_NOT_FOUND(" + _key + " in " + (GetType().Namespace ?? "null") + ")";
                    }
                }
                catch
                {
                    text = "_KEY_NOT_FOUND(" + _key + " in " + (GetType().Namespace ?? "null") + ")";
                }

                return text;
            }
            if (Literal != null)
            {
                return Literal.ToString();
            }
            return "";
        }
    }
}
