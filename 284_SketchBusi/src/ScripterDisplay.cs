/*
 * Models the display tree built from script code: ScripterDisplay owns a list of filters, each
 * filter owns questions, and each question owns choices. All three levels share
 * ScripterDisplayObject's name, text, flag and order fields. Adding at any level rejects a
 * duplicate name with an error code instead of throwing, and lookups scan the lists in order by
 * exact name. Visibility is computed on read: a filter's collapsed state combines user and program
 * settings, and a question's disabled and hidden states come from its type, choice count and
 * flags.
 */
using System;
using System.Collections.Generic;
using Sketch.Interface;

namespace Sketch.Busi
{
    public class ScripterDisplay : IScripterDisplay
    {
        private readonly List<IScripterDisplayFilter> _filters = new List<IScripterDisplayFilter>();
        public List<IScripterDisplayFilter> Filters { get { return _filters;} }

        /// <summary>
        /// Scans the list with a case-sensitive comparison; AddFilter relies on it to keep filter
        /// names unique.
        /// </summary>
        public bool FilterNameExists(string name)
        {
            foreach (IScripterDisplayFilter f in _filters)
            {
                if (f.Name == name) return true;
            }
            return false;
        }
        /// <summary>
        /// Returns DuplicateFilterName and leaves the list unchanged when the name is taken; the
        /// public Filters list can still be appended to directly, which skips this check.
        /// </summary>
        public ScripterErrorType AddFilter(ScripterDisplayFilter newFilter) 
        {
            //  Check for duplicate name
            if (FilterNameExists(newFilter.Name))
            {
                return ScripterErrorType.DuplicateFilterName;
            }
            _filters.Add(newFilter);
            return ScripterErrorType.None;
        }
        /// <summary>
        /// Entries that are not ScripterDisplayFilter are skipped, so a matching name on such an
        /// entry still yields false.
        /// </summary>
        public bool TryGetFilter(string name, out ScripterDisplayFilter outFilter)
        {
            foreach (IScripterDisplayFilter f in _filters)
            {
                var f2 = f as ScripterDisplayFilter;
                if (f2 != null && f2.Name == name)
                {
                    outFilter = f2;
                    return true;
                }
            }
            outFilter = null;
            return false;
        }

        //  Function to return the question in a questionaire by name
        public bool TryGetQuestion(string name, out ScripterDisplayQuestion outQuestion)
        {
            foreach (IScripterDisplayFilter f in _filters)
            {
                foreach (IScripterDisplayQuestion q in f.Questions)
                {
                    var q2 = q as ScripterDisplayQuestion;
                    if (q2 != null && q2.Name == name)
                    {
                        outQuestion = q2;
                        return true;
                    }
                }

            }
            outQuestion = null;
            return false;
        }

        /// <summary>
        /// Builds a map from filter name to UserCollapsed state. It relies on the unique names kept
        /// by AddFilter, since Dictionary.Add throws on a repeated key.
        /// </summary>
        internal Dictionary<string, ScripterCollapsedState> GetUserCollapsedFilters()
        {
            var retValue = new Dictionary<string, ScripterCollapsedState>();
            foreach (IScripterDisplayFilter f in _filters)
            {
                var f2 = f as ScripterDisplayFilter;
                var collapsedState = f2.UserCollapsed;
                retValue.Add(f2.Name, collapsedState);
            }
            return retValue;


        }

    }

    public class ScripterDisplayObject : IScripterDisplayObject
    {
        private bool _bold;
        public string Name { get; set; }
        public string Display { get; set; }
        public string ToolTip { get; set; }

        /// <summary>
        /// Reads as bold when set explicitly or when Attention or Warning is on, so setting false
        /// does not un-bold a flagged item.
        /// </summary>
        public bool Bold
        {
            get { return _bold || Attention || Warning; }
            set { _bold = value; }
        }
       
        public bool Disabled { get; set; }
        public bool Attention { get; set; }
        public bool Warning { get; set; }
        public string Units { get; set; }
        /// <summary>
        /// Overrides the computed state of a question: IsDisabled and IsHidden both return true
        /// when it is set.
        /// </summary>
        internal bool ForceHidden { get; set; }

        public bool DropUnlessUsed { get; set; }

        //  The CodeOrder is set when the scripter code is read in and processed.
        public int CodeOrder { get; set; }

        //  The DisplayOrder is set when the filter/question is modified by the PR code
        //      to give the answers a required display order.
        public int DisplayOrder { get; set; }
        
       /// <summary>
       /// The order passed in becomes CodeOrder; DisplayOrder starts at 0, which
       /// OrderCompareFunc-style sorting treats as no required display order.
       /// </summary>
       public ScripterDisplayObject(string name, int order)
        {
            Name = name;
            CodeOrder = order;
        }

        /// <summary>
        /// Keeps the smaller of the current and given orders: CodeOrder 5 with order 3 becomes 3,
        /// while order 7 leaves it at 5.
        /// </summary>
        public void AdjustCodeOrderToHighestUsedSpot(int order)
        {
            CodeOrder = Math.Min(CodeOrder, order);
        }
        public void AdjustDisplayOrderToHighestUsedSpot(int order)
        {
            // Same rule for DisplayOrder; starting from the default 0, only a negative order
            // changes it.
            DisplayOrder = Math.Min(DisplayOrder, order);
        }


    }

    public class ScripterDisplayFilter : ScripterDisplayObject, IScripterDisplayFilter
    {
        internal bool OnlyDefault { get; set; }
        internal bool    ContainsAttentionQuest { get; set; }
        private readonly List<IScripterDisplayQuestion> _questions = new List<IScripterDisplayQuestion>();
        public List<IScripterDisplayQuestion> Questions { get { return _questions; } }
        internal ScripterCollapsedState UserCollapsed { get; set; }
        internal ScripterCollapsedState ProgramCollapsed { get; set; }

        internal List<string> ApplyToTypes { get; }

        internal ScripterDisplayFilter(string name, List<string> applysTo, int order): base (name, order)
        {
            // The applysTo list is kept by reference, not copied.
            ApplyToTypes = applysTo;
        }

        //  Copy constructor
        internal ScripterDisplayFilter(ScripterDisplayFilter peer): base(peer.Name, peer.CodeOrder)
        {
            // Copies the name, code order, type list reference, attention flag and both collapse
            // states. Questions, OnlyDefault and the other base fields such as Display, ToolTip
            // and DisplayOrder are not copied, so the copy starts with an empty question list.
            ApplyToTypes = peer.ApplyToTypes;
            ContainsAttentionQuest = peer.ContainsAttentionQuest;
            UserCollapsed = peer.UserCollapsed;
            ProgramCollapsed = peer.ProgramCollapsed;
        }



        /// <summary>
        /// Returns DuplicateQuestionName when this filter already holds a question with exactly
        /// this name; names only have to be unique within one filter, not across the whole display.
        /// </summary>
        internal ScripterErrorType AddQuestion(ScripterDisplayQuestion newQuestion)
        {
            //  Check for duplicate name
            string name = newQuestion.Name;
            foreach (IScripterDisplayQuestion q in _questions)
            {
                if (q.Name == name)
                {
                    return ScripterErrorType.DuplicateQuestionName;
                }
            }
            _questions.Add(newQuestion);
            return ScripterErrorType.None;

        }

        //  Function to return the question in this questionaire by name
        public bool TryGetQuestion(string questionName, out ScripterDisplayQuestion outQuestion)
        {
            foreach (IScripterDisplayQuestion q in _questions)
            {
                var q2 = q as ScripterDisplayQuestion;
                if (q2 != null && q2.Name == questionName)
                {
                    outQuestion = q2;
                    return true;
                }
            }
            outQuestion = null;
            return false;
        }

        /// <summary>
        /// A filter that holds a question needing attention can never collapse, whatever the user
        /// chose.
        /// </summary>
        public bool CanCollapse => !ContainsAttentionQuest;

        public bool IsCollapsed
        {
            get
            {
                // Precedence runs as follows: no collapse when blocked, then any user state other
                // than None, then the program state. For example, user None with program Collapsed
                // gives true.
                if (!CanCollapse) return false;
                else
                {
                    if (UserCollapsed != ScripterCollapsedState.None)
                    {
                        return UserCollapsed == ScripterCollapsedState.Collapsed;
                    }
                    return ProgramCollapsed == ScripterCollapsedState.Collapsed;
                }
            }
        }


    }

    public class ScripterDisplayQuestion : ScripterDisplayObject, IScripterDisplayQuestion
    {
        public ScripterQuestionType QuestionType { get; set; }
        public double Max { get; set; }
        public  double Min { get; set; }
        public int NumDec { get; set; }
        public int IndentLevel { get; set; }
        private readonly List<IScripterDisplayObject> _choices = new List<IScripterDisplayObject>();
        public List<IScripterDisplayObject> Choices { get { return _choices; } }

        public string Answer { get; set; }
        public bool   IsAnswerMult { get; set; }

        public int NumberOfAssociatedObjects { get; set; }
    
            
        public bool IsDisabled
        {
            get
            {
                // The first match gives the result. A dropdown is disabled when it offers at most
                // one choice and the answer is not multiple, so one choice gives true. Other
                // question types are disabled when they apply to more than one object or take only
                // their default.
                if (ForceHidden || Disabled) return true;

                //  Multiple chosen hide?
                if (QuestionType == ScripterQuestionType.Dropdown)
                {
                    if (_choices.Count <= 1 && !IsAnswerMult) return true;
                }
                else
                {
                    if (NumberOfAssociatedObjects > 1) return true;
                    if (OnlyDefault) return true;
                }
                return false;
            }
        }

        public bool IsHidden()
        {
            // Only dropdowns are hidden because of their content: at most one choice, a single
            // answer and no Attention. Attention keeps such a question visible, though IsDisabled
            // still returns true.
            if (ForceHidden) return true;

            if (QuestionType == ScripterQuestionType.Dropdown)
            {
                if (_choices.Count <= 1 && !IsAnswerMult && !Attention) return true;
            }
            return false;
        }

        //  Big Ole List of all possible variants that questions can generate
        public List<Tuple<IScripterDisplayObject, List<long>>> Variants { get; set; }

        internal ScripterExpression Default { get; set; }
        internal bool DefaultFromExternal { get; set; }

        internal bool OnlyDefault { get; set; }
        internal bool OneOrMoreFromDefault { get; set; }
        internal List<string> ApplyToTypes { get; }
        internal ScripterDisplayQuestion ParentQuest { get; set; }

        public ScripterDisplayQuestion(string name, List<string> applysTo, int order) : base(name, order)
        {
            ApplyToTypes = applysTo;
        }

     
        /// <summary>
        /// Rejects a duplicate choice name with DuplicateChoiceName and leaves the list unchanged.
        /// </summary>
        public ScripterErrorType AddChoice(ScripterDisplayChoice newChoice)
        {
            //  Check for duplicate name
            string name = newChoice.Name;
            foreach (IScripterDisplayObject c in _choices)
            {
                if (c.Name == name)
                {
                    return ScripterErrorType.DuplicateChoiceName;
                }
            }
            _choices.Add(newChoice);
            return ScripterErrorType.None;
        }

        public bool ContainsChoice(string name)
        {
            foreach (IScripterDisplayObject c in _choices)
            {
                if (c.Name == name) return true;
            }
            return false;
        }

        public bool TryGetChoice(string name, out IScripterDisplayObject outChoice)
        {
            // Setting outChoice to null up front leaves it assigned on every path; the first
            // matching choice is returned.
            outChoice = null;
            foreach (IScripterDisplayObject c in  _choices)
            {
                if (c.Name == name)
                {
                    outChoice = c;
                    return true;
                }
            }
            return false;
        }          
    }


    public class ScripterDisplayChoice : ScripterDisplayObject
    {
        public ScripterDisplayChoice(string name, int order) : base(name, order)
        {
        }
    }


}
