using Core.Sys.NoRes;
using System;
using System.Linq;
using System.Windows.Markup;

// UIStringBase defines the retrieval of string key values to fill the UI.
// controlled by <>_Ctrl_>_UIStringResources.xaml and Resources.xaml
namespace Core.Sys.Windows
{
    public abstract class UIStringBase : MarkupExtension
    {
        private string _key;

        protected abstract string GetString(string key);

        // These arguments are used to inject dynamic strings into the UI.  For instance
        // the code: UIString.Menu_UnsentOutboxQuestion1{Arg0 = "2"}" replaces the string key
        // "MOBILE_UI_STRINGS_ADDMISSINGDATA_UNABLETOSAVETITLE" in which the string value contains
        // "{0} Unsent Messages remain in the outbox" with Arg0.
        private readonly object[] _args = new object[5];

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

        protected UIStringBase(string key)
        {
            _key = key;
        }

        protected UIStringBase()
        {
            _key = String.Empty;
        }

        public sealed override Object ProvideValue(IServiceProvider serviceProvider)
        {
            return ToString();
        }

        public override string ToString()
        {
            if (!String.IsNullOrEmpty(Key))
            {
                string ret;

                try
                {
                    // get the resource. If there are arguments supplied, then format it.
                    ret = GetString(_key);

                    if (_args.Where(v => v != null && !String.IsNullOrEmpty(v.ToString())).Any() && null != ret)
                    {
                        var index = 0;
                        var formatArgs = new object[_args.Length + 1];
                        Array.Copy(_args, formatArgs, _args.Length);
                        for (var i = 0; i < formatArgs.Length; i++)
                        {
                            if (formatArgs[i] == null)
                            {
                                index = i;
                                break;
                            }
                        }
                        formatArgs[index] = "{0}";

                        ret = String.Format(ret, formatArgs);
                    }
                    else if (null == ret)
                    {
                        // can't find the resource??
                        ret = "_KEY_NOT_FOUND(" + _key + " in " + (GetType().Namespace ?? "null") + ")";
                    }
                }
                catch 
                {
                    ret = "_KEY_NOT_FOUND(" + _key + " in " + (GetType().Namespace ?? "null") + ")";
                }

                return ret;
            }

            if (null != Literal)
            {
                return Literal.ToString();
            }

            // empty string.
            return "";
        }
    }
}
