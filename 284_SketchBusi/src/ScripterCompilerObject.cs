/*
 * Defines the node tree that the script compiler builds. Each node carries a type tag and a source
 * location. It can also have a child list, created on first use, and a link to its parent, which
 * AddChild sets. The subclasses add payloads such as names, applies-to lists, expressions, called
 * function names, variable names and key/value pairs. Filters also keep a de-duplicated applies-to
 * cache that is separate from their AppliesTo list. ScripterCompilerFilters and
 * ScripterCompilerFunctions are plain typed list and dictionary types for holding filters and
 * functions.
 */
namespace Sketch.Busi {
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using Sketch.Interface;

    [SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance"), SuppressMessage("Microsoft.Design", "CA1057:StringUriOverloadsCallSystemUriOverloads")]
    internal class ScripterCompilerObject {
        /// <summary>
        /// Stays null until the first AddChild call, so NumChildren and GetNthObject have to handle
        /// a missing list.
        /// </summary>
        List<ScripterCompilerObject> _childObjects;
        /// <summary>
        /// Set only by AddChild on the parent node, so it stays null for a root node and for any
        /// node attached some other way.
        /// </summary>
        ScripterCompilerObject _parent;

        public ScripterCompilerObjectType ObjectType { get; }

        /// <summary>
        /// Starts as ScripterLocation.None, and AddChild overwrites it with the location passed in,
        /// so a node's location is the one recorded when it is attached.
        /// </summary>
        public ScripterLocation Location { get; internal set; } = ScripterLocation.None;

        public ScripterCompilerObject(ScripterCompilerObjectType objectType) {
            this.ObjectType = objectType;
        }

        /// <summary>
        /// Reports 0 without allocating the list when nothing has been added yet.
        /// </summary>
        public int NumChildren {
            get {
                if (this._childObjects == null) {
                    return 0;
                }
                return this._childObjects.Count;
            }
        }

        /// <summary>
        /// Points the child at this node and stamps its location before appending it. The child is
        /// not removed from any earlier parent's list, so a node added twice appears in both lists
        /// while Parent names only the last one.
        /// </summary>
        public void AddChild(ScripterCompilerObject child, ScripterLocation location) {
            if (this._childObjects == null) {
                this._childObjects = new List<ScripterCompilerObject>();
            }
            child._parent = this;
            child.Location = location;
            this._childObjects.Add(child);
        }

        /// <summary>
        /// Returns null while no child has been added, because of the null-conditional index. Once
        /// the list exists, an out-of-range n throws ArgumentOutOfRangeException. For example, with
        /// two children GetNthObject(2) throws.
        /// </summary>
        public ScripterCompilerObject GetNthObject(int n) {
            return this._childObjects?[n];
        }

        public ScripterCompilerObject Parent => this._parent;

        /// <summary>
        /// Follows Parent links upward until it reaches a node with no parent, and returns this
        /// when the node is itself a root.
        /// </summary>
        public ScripterCompilerObject TopParent {
            get {
                ScripterCompilerObject retObj = this;
                while (retObj.Parent != null) {
                    retObj = retObj.Parent;
                }
                return retObj;
            }
        }
    }

    internal class ScripterCompilerNamedObject : ScripterCompilerObject {
        /// <summary>
        /// Defaults to string.Empty rather than null, so unnamed nodes can be compared or
        /// concatenated without null checks.
        /// </summary>
        public string Name { get; internal set; } = string.Empty;

        public ScripterCompilerNamedObject(ScripterCompilerObjectType type) : base(type) {
        }
    }

    [SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance")]
    internal class ScripterCompilerObjectWithAppliesTo : ScripterCompilerNamedObject {
        /// <summary>
        /// Created with the object and get-only, so it is never null; callers fill it by adding to
        /// the list.
        /// </summary>
        public List<string> AppliesTo { get; } = new List<string>();

        public ScripterCompilerObjectWithAppliesTo(ScripterCompilerObjectType type) : base(type) {
        }
    }

    [SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance")]
    internal class ScripterCompilerFunction : ScripterCompilerNamedObject {
        public ScripterCompilerFunction() : base(ScripterCompilerObjectType.Function) {
        }
    }

    [SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance")]
    internal class ScripterCompilerFilter : ScripterCompilerObjectWithAppliesTo {
        /// <summary>
        /// Kept apart from AppliesTo and filled only through AddToApplyToCache.
        /// </summary>
        private readonly List<string> _applyToCache = new List<string>();

        public ScripterCompilerFilter() : base(ScripterCompilerObjectType.Filter) {
        }

        /// <summary>
        /// Appends each entry that is not already present, using List.Contains with case-sensitive
        /// string equality. For example, a cache of [A] given [A, B, B] becomes [A, B].
        /// </summary>
        public void AddToApplyToCache(List<string> applyToList) {
            foreach (string appliesTo in applyToList) {
                if (!this._applyToCache.Contains(appliesTo)) {
                    this._applyToCache.Add(appliesTo);
                }
            }
        }

        /// <summary>
        /// Linear, case-sensitive search of the cache.
        /// </summary>
        public bool InAppliesToCache(string objectType) {
            return this._applyToCache.Contains(objectType);
        }

        /// <summary>
        /// Stops at the first type found in the cache, and returns false for an empty collection.
        /// </summary>
        public bool AnyInAppliesToCache(ICollection<string> objectTypes) {
            foreach (string objectType in objectTypes) {
                if (this.InAppliesToCache(objectType)) {
                    return true;
                }
            }
            return false;
        }
    }

    [SuppressMessage("Microsoft.Maintainability", "CA1002:DoNotExposeGenericLists"), SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance")]
    internal class ScripterCompilerFilters : List<ScripterCompilerFilter> {
    }

    [SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance")]
    internal class ScripterCompilerFunctions : Dictionary<string, ScripterCompilerFunction> {
    }

    [SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance")]
    internal class ScripterCompilerCall : ScripterCompilerObject {
        public string Function { get; set; }

        /// <summary>
        /// Records the name of the called function and nothing else; a settable property lets it be
        /// changed later.
        /// </summary>
        public ScripterCompilerCall(string function) : base(ScripterCompilerObjectType.Call) {
            this.Function = function;
        }
    }

    [SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance")]
    internal class ScripterCompilerQuestion : ScripterCompilerObjectWithAppliesTo {
        public ScripterQuestionType Type { get; set; }

        public ScripterCompilerQuestion() : base(ScripterCompilerObjectType.Question) {
        }
    }

    [SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance")]
    internal class ScripterCompilerChoice : ScripterCompilerNamedObject {
        public ScripterCompilerChoice() : base(ScripterCompilerObjectType.Choice) {
        }
    }

    [SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance")]
    internal class ScripterCompilerChoices : ScripterCompilerObject {
        /// <summary>
        /// Fixed at construction; there is no setter.
        /// </summary>
        public string FromVariable { get; }

        public ScripterCompilerChoices(string fromVariable) : base(ScripterCompilerObjectType.Choices) {
            this.FromVariable = fromVariable;
        }
    }

    [SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance")]
    internal class ScripterCompilerLogic : ScripterCompilerObject {
        /// <summary>
        /// The four branch forms share one node class, and LogicType tells them apart.
        /// </summary>
        internal enum Type {
            If,
            ElseIf,
            Else,
            Endif
        }

        public ScripterExpression Expression { get; internal set; }

        public ScripterCompilerLogic.Type LogicType { get; }

        public ScripterCompilerLogic(ScripterCompilerLogic.Type logicType) : base(ScripterCompilerObjectType.Logic) {
            this.LogicType = logicType;
        }
    }

    [SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance")]
    internal class ScripterCompilerSwitch : ScripterCompilerObject {
        /// <summary>
        /// Switch, case, default and end markers share one node class, and SwitchType tells them
        /// apart.
        /// </summary>
        internal enum Type {
            Switch,
            Case,
            DefaultCase,
            EndSwitch
        }

        public ScripterExpression Expression { get; internal set; }

        /// <summary>
        /// Has no initializer, so it stays null until it is assigned internally.
        /// </summary>
        public List<string> Values { get; internal set; }

        public ScripterCompilerSwitch.Type SwitchType { get; }

        /// <summary>
        /// The logicType argument is stored as SwitchType.
        /// </summary>
        public ScripterCompilerSwitch(ScripterCompilerSwitch.Type logicType) : base(ScripterCompilerObjectType.Switch) {
            this.SwitchType = logicType;
        }
    }

    [SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance")]
    internal class ScripterCompilerOutput : ScripterCompilerObject {
        public ScripterCompilerOutput() : base(ScripterCompilerObjectType.Output) {
        }
    }

    [SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance")]
    internal class ScripterCompilerGlobal : ScripterCompilerObject {
        public ScripterCompilerGlobal() : base(ScripterCompilerObjectType.Global) {
        }
    }

    [SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance")]
    internal class ScripterCompilerData : ScripterCompilerObject {
        public string DataType { get; set; }

        public ScripterCompilerData(string dataType) : base(ScripterCompilerObjectType.Data) {
            this.DataType = dataType;
        }
    }

    /// <summary>
    /// Takes the type tag as an argument, so SetDisplay, SetToolTip and SetUnits can use different
    /// tags while sharing this class and its expression.
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance")]
    internal class ScripterCompilerSetText : ScripterCompilerObjectWithExpression {
        public ScripterCompilerSetText(ScripterCompilerObjectType type) : base(type) {
        }
    }

    [SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance")]
    internal class ScripterCompilerBreak : ScripterCompilerObject {
        public ScripterCompilerBreak() : base(ScripterCompilerObjectType.Break) {
        }
    }

    [SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance")]
    internal class ScripterCompilerSetDisplay : ScripterCompilerSetText {
        public ScripterCompilerSetDisplay() : base(ScripterCompilerObjectType.SetDisplay) {
        }
    }
    [SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance")]
    internal class ScripterCompilerSetToolTip : ScripterCompilerSetText {
        public ScripterCompilerSetToolTip() : base(ScripterCompilerObjectType.SetToolTip) {
        }
    }

    [SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance")]
    internal class ScripterCompilerObjectWithExpression : ScripterCompilerObject {
        public ScripterExpression Expression { get; internal set; }

        public ScripterCompilerObjectWithExpression(ScripterCompilerObjectType type) : base(type) {
        }
    }

    [SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance")]
    internal class ScripterCompilerSetHidden : ScripterCompilerObjectWithExpression {
        public ScripterCompilerSetHidden() : base(ScripterCompilerObjectType.SetHidden) {
        }
    }

    [SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance")]
    internal class ScripterCompilerSetBold : ScripterCompilerObjectWithExpression {
        public ScripterCompilerSetBold() : base(ScripterCompilerObjectType.SetBold) {
        }
    }

    [SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance")]
    internal class ScripterCompilerSetDisabled : ScripterCompilerObjectWithExpression {
        public ScripterCompilerSetDisabled() : base(ScripterCompilerObjectType.SetDisabled) {
        }
    }

    [SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance")]
    internal class ScripterCompilerSetAttention : ScripterCompilerObjectWithExpression {
        public ScripterCompilerSetAttention() : base(ScripterCompilerObjectType.SetAttention) {
        }
    }

    [SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance")]
    internal class ScripterCompilerSetWarning : ScripterCompilerObjectWithExpression {
        public ScripterCompilerSetWarning() : base(ScripterCompilerObjectType.SetWarning) {
        }
    }

    [SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance")]
    internal class ScripterCompilerSetUnits : ScripterCompilerSetText {
        public ScripterCompilerSetUnits() : base(ScripterCompilerObjectType.SetUnits) {
        }
    }

    [SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance")]
    internal class ScripterCompilerSetMin : ScripterCompilerObjectWithExpression {
        public ScripterCompilerSetMin() : base(ScripterCompilerObjectType.SetMin) {
        }
    }

    [SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance")]
    internal class ScripterCompilerSetMax : ScripterCompilerObjectWithExpression {
        public ScripterCompilerSetMax() : base(ScripterCompilerObjectType.SetMax) {
        }
    }

    [SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance")]
    internal class ScripterCompilerSetNumDec : ScripterCompilerObjectWithExpression {
        public ScripterCompilerSetNumDec() : base(ScripterCompilerObjectType.SetNumDec) {
        }
    }

    [SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance")]
    internal class ScripterCompilerOnlyDefault : ScripterCompilerObjectWithExpression {
        public ScripterCompilerOnlyDefault() : base(ScripterCompilerObjectType.OnlyDefault) {
        }
    }

    [SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance")]
    internal class ScripterCompilerDropUnlessUsed : ScripterCompilerObject {
        public ScripterCompilerDropUnlessUsed() : base(ScripterCompilerObjectType.DropUnlessUsed) {
        }
    }

    [SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance")]
    internal class ScripterCompilerSetDefaultChoice : ScripterCompilerObjectWithExpression {
        /// <summary>
        /// A flag the node carries alongside its expression; nothing in this class reads it.
        /// </summary>
        public bool Force { get; set; }

        public ScripterCompilerSetDefaultChoice() : base(ScripterCompilerObjectType.SetDefaultChoice) {
        }
    }

    [SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance")]
    internal class ScripterCompilerSetDefault : ScripterCompilerObjectWithExpression {
        public ScripterCompilerSetDefault() : base(ScripterCompilerObjectType.SetDefault) {
        }
    }

    [SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance")]
    internal class ScripterCompilerSetData : ScripterCompilerObjectWithExpression {
        /// <summary>
        /// A separate read-only name, because this class derives from the expression base rather
        /// than from ScripterCompilerNamedObject.
        /// </summary>
        public string Name { get; }

        public ScripterCompilerSetData(string name) : base(ScripterCompilerObjectType.SetData) {
            this.Name = name;
        }
    }

    [SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance")]
    internal class ScripterCompilerSetLocalVar : ScripterCompilerObjectWithExpression {
        public string Name { get; }

        /// <summary>
        /// Stores both the variable name and its expression at construction, so the node is
        /// complete as soon as it is built.
        /// </summary>
        public ScripterCompilerSetLocalVar(string name, ScripterExpression exp) : base(ScripterCompilerObjectType.SetLocalVar) {
            this.Name = name;
            this.Expression = exp;
        }
    }

    [SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance")]
    internal class ScripterCompilerSetOrder : ScripterCompilerObjectWithExpression {
        /// <summary>
        /// Takes its expression in the constructor, unlike most expression nodes, which receive it
        /// through the internal setter.
        /// </summary>
        public ScripterCompilerSetOrder(ScripterExpression exp) : base(ScripterCompilerObjectType.SetOrder) {
            this.Expression = exp;
        }
    }

    [SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance")]
    internal class ScripterCompilerMap : ScripterCompilerObject {
        public string Key {get;}
        public string Value {get;}
        /// <summary>
        /// Keeps both strings read-only once the node is built.
        /// </summary>
        public ScripterCompilerMap(string key, string val) : base(ScripterCompilerObjectType.Map) {
            this.Key = key;
            this.Value = val;
        }
    }

    [SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance")]
    internal class ScripterCopyException : ScripterCompilerObject {
        public string Name {get;}
        /// <summary>
        /// Holds only a read-only name, fixed at construction.
        /// </summary>
        public ScripterCopyException(string name) : base(ScripterCompilerObjectType.CopyException) {
            this.Name = name;
        }
    }
}
