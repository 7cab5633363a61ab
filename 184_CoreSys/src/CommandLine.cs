using System;
using System.Collections.Generic;

namespace Core.Sys
{
    public class CommandLine
    {
        #region Option Class
        internal sealed class Option
        {
            private string _longName;
            private string _shortName;
            private string _desc;
            private object _value;
            private OptionType _type;
            private bool _isRequired;
            private bool _isParam;
            private bool? _boolType;

            internal string LongName
            {
                get { return _longName; }
                set { _longName = value; }
            }
            internal string ShortName
            {
                get { return _shortName; }
                set { _shortName = value; }
            }
            internal string Description
            {
                get { return _desc; }
                set { _desc = value; }
            }
            internal OptionType Type
            {
                get { return _type; }
                set { _type = value; }
            }
            internal bool IsRequired
            {
                get { return _isRequired; }
                set { _isRequired = value; }
            }
            internal bool IsParam
            {
                get { return _isParam; }
                set { _isParam = value; }
            }
            internal object Value
            {
                get { return _value; }
                set { _value = value; }
            }
            internal bool? BoolType
            {
                get { return _boolType; }
                set { _boolType = value; }
            }
            
            internal bool ConvertValue(string val, out string errorMsg)
            {
                int iVal;
                errorMsg = "";

                if (val == null) return false;

                // strip off surrounding quotes if present
                if (val.StartsWith("\"") && val.EndsWith("\""))
                    val = val.Substring(1, val.Length - 2);

                switch (_type)
                {
                    case OptionType.Bool:
                        throw new System.IO.InvalidDataException("Convert should not be called on bool.");

                    case OptionType.String:
                        _value = val;
                        return true;
                        
                    case OptionType.Int:
                        if (int.TryParse(val, out iVal))
                        {
                            _value = iVal;
                            return true;
                        }
                        errorMsg = string.Format("Option {0} is not an integer.", _longName);
                        return false;

                    case OptionType.Double:
                        double dVal;
                        if (double.TryParse(val, out dVal))
                        {
                            _value = dVal;
                            return true;
                        }
                        errorMsg = string.Format("Option {0} is not a double.", _longName);
                        return false;

                    case OptionType.Date:
                        DateTime dtVal;
                        if (DateTime.TryParse(val, out dtVal))
                        {
                            _value = dtVal;
                            return true;
                        }
                        errorMsg = string.Format("Option {0} is not a date.", _longName);
                        return false;
                }

                return false;
            }
        }
        #endregion

        private readonly string _exeName;
        private string _errorMsg;
        private readonly List<Option> _options = new List<Option>();
        private int _indent = 30;
        
        /// <summary>
        /// Creates a new CommandLine parser.
        /// </summary>
        /// <param name="exeName">The executable name.  Required for the correct formatting of the usage output.  ex. 'MyTool'</param>
        public CommandLine(string exeName)
        {
            _exeName = exeName;
        }

        /// <summary>
        /// The number of characters indented from the left where
        /// the description output starts.
        /// </summary>
        public int DescriptionIndent
        {
            get { return _indent; }
            set { _indent = value; }
        }
        
        /// <summary>
        /// Called after parsing fails to get an explanation
        /// of why parsing failed.
        /// </summary>
        public string ErrorMessage
        {
            get { return _errorMsg; }
        }

        /// <summary>
        /// Adds the explicit true (+) and false (-) variations of a
        /// boolean option.  Does nothing for other option types.
        /// </summary>
        /// <param name="desc"></param>
        /// <param name="longName"></param>
        /// <param name="shortName"></param>
        /// <param name="type"></param>
        private void AddBoolVariations(string desc, string longName, string shortName, OptionType type)
        {
            if (type == OptionType.Bool)
            {
                Option newOpt = new Option();
                newOpt.Type = type;
                newOpt.BoolType = true;
                newOpt.LongName = longName + '+';
                newOpt.ShortName = shortName + '+';
                newOpt.Description = desc;
                _options.Add(newOpt);

                newOpt = new Option();
                newOpt.Type = type;
                newOpt.BoolType = false;
                newOpt.LongName = longName + '-';
                newOpt.ShortName = shortName + '-';
                newOpt.Description = desc;
                _options.Add(newOpt);
            }
        }

        /// <summary>
        /// Add an option to the parser.  Once all options have been added,
        /// parse can be called.
        /// 
        /// Boolean Options:
        /// 
        /// Boolean options are always optional.  If you add a boolean option with
        /// the short name "t" and the long name "test", the following forms are accepted:
        /// 
        /// -t  --test  :  The option is set to true.
        /// -t+ --test+ :  The option is explicitly set to true.
        /// -t- --test- :  The option is explicitly set to false.
        /// 
        /// Short names may also be given with a slash, i.e. /t.
        /// 
        /// Other Options:
        /// 
        /// Any other option takes the next argument as its value, i.e. --option "argument"
        /// or -o "argument".  Surrounding quotes are removed from the value.
        /// 
        /// Parsed values are returned under the long name of the option (or the short
        /// name if it has no long name), with any +/- suffix removed.
        /// 
        /// Param Options:
        /// 
        /// Params and their arguments are always assigned in the order that are added.
        /// 
        /// Example:
        /// 
        /// CommandLine cl = new CommandLine("UnitTest3.exe");
        /// cl.AddParam(OptionType.String, true, "module", "The module you are running load tests on.");
        /// cl.AddParam(OptionType.String, true, "scope", "The scope or structure you are testing againt.");
        /// 
        /// The exe can then be executed like this:
        /// 
        /// UnitTest3.exe TestModule Lites
        /// 
        /// The first "TestModule" is assigned to parameter module, and "Lites" is then assigned
        /// to parameter scope.
        /// </summary>
        /// <param name="type">The type of this option.  Options can be OptionType.Bool, OptionType.String, OptionType.Int, OptionType.Double, and OptionType.Date.</param>
        /// <param name="isLongName">True if name is the long name of the option, false if it is the short name.</param>
        /// <param name="name">The name of the option.</param>
        /// <param name="desc">Description of the option.</param>
        public void AddOption(OptionType type, bool isLongName, string name, string desc)
        {
            Option opt = new Option();
            opt.Type = type;
            if (isLongName) opt.LongName = name; else opt.ShortName = name;
            opt.Description = desc;
            _options.Add(opt);

            AddBoolVariations(desc, isLongName ? name : "", !isLongName ? name : "", type);
        }

        public void AddOption(OptionType type, string longName, string shortName, string desc)
        {
            Option opt = new Option();
            opt.Type = type;
            opt.LongName = longName;
            opt.ShortName = shortName;
            opt.Description = desc;
            _options.Add(opt);

            AddBoolVariations(desc, longName, shortName, type);
        }

        /// <summary>
        /// Add a parameter (non-option) to the parser.  Parameters are parsed in the order that
        /// are added.
        /// </summary>
        /// <param name="type">The type of this option.  Options can be OptionType.String, OptionType.Int, OptionType.Double, and OptionType.Date.</param>
        /// <param name="isRequired">If false, this option can be omitted from the command line during parsing.</param>
        /// <param name="name">The name of this parameter.  Used as the index into the returned dictionary from the Parse method.</param>
        /// <param name="desc">Description of this parameter.</param>
        public void AddParam(OptionType type, bool isRequired, string name, string desc)
        {
            if (isRequired == true)
            {
                foreach (Option p in _options) 
                    if (p.IsParam && !p.IsRequired) 
                        throw new ArgumentException("You cannot have a required parameter after an optional parameter."); 
            }
            
            Option opt = new Option();
            opt.IsParam = true;
            opt.Type = type;
            opt.LongName = name;
            opt.IsRequired = isRequired;
            opt.Description = desc;
            _options.Add(opt);
        }

        /// <summary>
        /// Parses the command line with the options that were previously added via calls to AddOption and AddParam.
        /// </summary>
        /// <param name="args">Command line arguments obtained from the Main Entry Point of the executing program.</param>
        /// <returns>A dictionary with all parsed options and parameters.</returns>
        public Dictionary<string, object> Parse([NotNull] string[] args)
        {
            Dictionary<string, object> results = new Dictionary<string, object>();

            int i = -1;
            while (++i < args.Length)
            {
                string str = args[i];
                bool found = false;

                if ((str.StartsWith("-")) || (str.StartsWith("/")))
                {
                    // See if the option exists...
                    foreach (Option op in _options)
                    {
                        if ((str == ("--" + op.LongName)) || (str == ("-" + op.ShortName)) || (str == ("/" + op.ShortName)))
                        {
                            if (op.Type == OptionType.Bool)
                                op.Value = op.BoolType ?? true;                               
                            else
                            {
                                // This operates like --option "argument" or -o "argument"
                                // If argument has a space in it, it has to be quoted.
                                if (++i >= args.Length)
                                    return null;

                                string opValue = args[i];
                                
                                if (false == op.ConvertValue(opValue, out _errorMsg))
                                    return null;
                            }

                            found = true;

                            string key = (op.LongName ?? "").TrimEnd('+', '-');
                            if (key.Length == 0)
                                key = (op.ShortName ?? "").TrimEnd('+', '-');
                            if (key.Length > 0)
                                results[key] = op.Value;

                            break;
                        }
                    }
                }
                else
                {
                    // Assign the argument to the next unassigned parameter.
                    foreach (Option param in _options)
                    {
                        if ((param.IsParam) && (false == results.ContainsKey(param.LongName)))
                        {
                            if (false == param.ConvertValue(str, out _errorMsg))
                                return null;
                            
                            results[param.LongName] = param.Value;
                            
                            found = true;
                            break;
                        }
                    }
                }
            
                if (!found)
                {
                    _errorMsg = String.Format("Invalid Option:  {0}", str);
                    return null;
                }
            }

            // check for required parameters
            foreach (Option op in _options)
            {
                if (op.IsRequired)
                {
                    if (false == results.ContainsKey(op.LongName))
                    {                        
                        _errorMsg = string.Format("{0} is a required parameter.", op.LongName);
                        return null;
                    }
                }
            }

            return results;
        }
        
        /// <summary>
        /// Writes the usage of the program.
        /// </summary>
        public void Usage()
        {
            System.Console.Error.WriteLine(_errorMsg);

            System.Console.WriteLine("usage:");
            System.Console.Write("  {0} [options] ", _exeName);
            foreach (Option p in _options)
            {
                if (p.IsParam)
                {
                    if (p.IsRequired)
                        System.Console.Write("{0} ", p.LongName);
                    else
                        System.Console.Write("[{0}] ", p.LongName);
                }
            }
            System.Console.WriteLine();

            System.Console.WriteLine("\nValid options:");
            foreach (Option op in _options)
            {
                if (op.IsParam) continue;
                if (op.Type == OptionType.Bool && op.BoolType != null) continue;
                if (op.LongName == null)
                {
                    System.Console.Write("  -{0}", op.ShortName);
                    if (op.Type == OptionType.Bool)
                    {
                        System.Console.Write("[+|-]");
                    }
                    if (op.Type != OptionType.Bool)
                        System.Console.Write(" arg");
                }
                else
                {
                    System.Console.Write("  --{0}", op.LongName);
                    if (op.Type == OptionType.Bool)
                    {
                        System.Console.Write("[+|-]");
                    }
                    else
                        System.Console.Write(" arg");
                }
                try
                {
                    System.Console.CursorLeft = _indent;
                }
                catch (System.IO.IOException)
                {
                }
                System.Console.Write(": {0}", op.Description);
                if (!string.IsNullOrEmpty(op.LongName) && !string.IsNullOrEmpty(op.ShortName))
                {
                    System.Console.Write(" (Short form: -{0})", op.ShortName);
                }
                System.Console.WriteLine();
            }

            System.Console.WriteLine("\nParameters:");
            foreach (Option p in _options)
            {
                if (p.IsParam == false) continue;

                if (p.IsRequired)
                    System.Console.Write("  {0}", p.LongName);
                else
                    System.Console.Write("  [{0}]", p.LongName);
                try
                {
                    System.Console.CursorLeft = _indent;
                }
                catch (System.IO.IOException)
                {
                }
                System.Console.WriteLine(": {0}", p.Description);
            }
        }
    }
}
