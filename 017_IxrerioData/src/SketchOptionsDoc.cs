/*
 * Keeps sketch option settings as labelled child items and exposes them as a string-to-object
 * dictionary. The dictionary is rebuilt on every read and written back by replacing every child.
 * Loading from a parent runs Convert, which upgrades older data in two steps. Version 1 options,
 * held as a hex-encoded binary-serialized table, are moved into child items, and version 2 door
 * and window deduct values are rescaled. The user-preference methods compare, strip and copy these
 * dictionaries between documents, and price-list defaults are merged underneath the current
 * values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Core.Sys;
using Core.Data;

using Ixrerio.Data.Res;
using cd = Core.Data;

namespace Ixrerio.Data
{
    #region SketchOptionsDoc
    //================================================================================
    [ClassCertified(SilverlightCompliant = false, NoMonetaryCalculations = true)]
    public class SketchOptionsDoc : XactDoc, IUserPreferenceData
    {
        #region Construction
        /// <summary>
        /// A new document is stamped with CURRENT_VERSION, so it counts as already being in the
        /// current format.
        /// </summary>
        public SketchOptionsDoc() : base(TAG_ID)
        {
            Version = CURRENT_VERSION;
        }

        /// <summary>
        /// This copies the peer through the base class. Unlike the parent constructor, it runs no
        /// conversion.
        /// </summary>
        public SketchOptionsDoc([NotNull] SketchOptionsDoc peer)
            : base(peer)
        {
        }

        /// <summary>
        /// Attaches to the options element under parent and upgrades it straight away. The result
        /// of Convert is not checked here.
        /// </summary>
        public SketchOptionsDoc([NotNull] XactDoc parent) : base(parent, TAG_ID)
        {
            Convert();
        }

        /// <summary>
        /// The getter returns a new dictionary on every call, so edits to it reach the document
        /// only through the setter.
        /// </summary>
        private Dictionary<string, object> HashTable
        {
            [SchemaMethod(ExcludeFromSchema = true)]
            get
            {
                var ht = new Dictionary<string, object>();

                var pair = new SketchOptionItemDoc();
                // The loop walks the children with one reused SketchOptionItemDoc until
                // GetNextChild returns false, and it skips items that GetValue rejects.
                if (GetFirstChild(pair))
                {
                    do
                    {
                        // Note that we use KeyValuePair, which is immutable.
                        KeyValuePair<string, object> item;

                        // For a duplicate label, the first item wins. With two items labelled A
                        // holding 1 and then 2, the dictionary keeps A = 1.
                        if (pair.GetValue(out item) && !ht.ContainsKey(item.Key))
                            ht.Add(item.Key, item.Value);

                    } while (GetNextChild(pair, pair));
                }

                return ht;
            }

            set
            {
                // All children are removed first, so afterwards the document matches the
                // dictionary exactly. A null dictionary leaves the document with no options.
                RemoveAllChildren();
                if (value == null)
                {
                    return;
                }

                SketchOptionItemDoc pair;
                foreach (KeyValuePair<string, object> val in value)
                {
                    pair = new SketchOptionItemDoc();
                    pair.AddValue(val.Key, val.Value);
                    AppendChild(pair);
                }
            }
        }

        /// <summary>
        /// This is the data format version, stored as an attribute. Convert compares it with
        /// CURRENT_VERSION to decide whether to upgrade.
        /// </summary>
        public int Version
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, 
            TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadInt(ATTR_VERSION); }

            set { Write(ATTR_VERSION, value); }
        }

        /// <summary>
        /// Set to CURRENT_SKETCH_TAGS_VERSION after the price-list defaults have been merged.
        /// </summary>
        public int SketchTagsVersion
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute,
                TypeOfData=TypeOfData.type_XWDateTime, Use=SchemaUsage.required, RequiresReview = true)]
            get { return ReadInt(ATTR_PL_VERSION); }

            set { Write(ATTR_PL_VERSION, value); }
        }

        #endregion Construction

        #region API

        /// <summary>
        /// Fills every option from the price-list defaults, then lets each current entry with a
        /// non-null value overwrite or add to them, so existing settings win. For example, current
        /// {A: 1} and defaults {A: 0, B: 5} give {A: 1, B: 5}. A null price list returns before
        /// anything changes, including SketchTagsVersion.
        /// </summary>
        public void SetSketchFramingDefaultsFromPriceList([CanBeNull] Sketch.Interface.IPriceList pl, [CanBeNull] object coreState, [CanBeNull] string profileCode, bool isMetric)
        {
            if (pl == null)
                return;

            var defaultHt = new Dictionary<string, object>();
            var thisHt = GetHashtable();
            var allSketchOptions = new Sketch.Interface.SketchAllOpts();
            allSketchOptions.SetAllDefaults(pl, coreState, profileCode, isMetric);
            allSketchOptions.GetAll(defaultHt);

            // Copy the new values over (it's cleaner than assigning values to all PropertyDefinitions)

            foreach (KeyValuePair<string, object> thisItem in thisHt)
            {
                // A current entry with a null value does not override the default for its key.
                if (thisItem.Key != null && thisItem.Value != null)
                {
                    if (defaultHt.ContainsKey(thisItem.Key))
                        defaultHt[thisItem.Key] = thisItem.Value;
                    else
                        defaultHt.Add(thisItem.Key, thisItem.Value);
                }
            }

            SetHashtable(defaultHt);

            SketchTagsVersion = CURRENT_SKETCH_TAGS_VERSION;
        }


        public void Assign([NotNull] SketchOptionsDoc peer)
        {
            base.Assign(peer);
        }

        /// <summary>
        /// Each call builds a fresh dictionary from the child items. Edits to it must be passed to
        /// SetHashtable to be kept.
        /// </summary>
        public Dictionary<string, object> GetHashtable()
        {
            return HashTable;
        }

        public void SetHashtable(Dictionary<string, object> ht)
        {
            HashTable = ht;
        }
        #endregion API

        #region IUserPreferenceData Members

        /// <summary>
        /// Replaces all current options with the pairs parsed from the list by the base helper.
        /// </summary>
        public virtual void Deserialize(string nameValuePairList)
        {
            var ht = GetDictFromNameValObj(nameValuePairList);
            SetHashtable(ht);
        }

        public virtual string SerializeToList()
        {
            var ht = GetHashtable();
            return GetNameValStrFromDictionaryEnumerator(ht.GetEnumerator());
        }

        /// <summary>
        /// Removes from both this document and original every key whose value is equal in both,
        /// leaving only entries that differ or exist on one side. Equality uses Equals on the boxed
        /// values, so a long 5 and an int 5 differ and both are kept. Returns false and changes
        /// nothing when original is not a SketchOptionsDoc.
        /// </summary>
        public bool RemoveMatching(IUserPreferenceData original)
        {
            var originalSketchOpts = original as SketchOptionsDoc;

            if (originalSketchOpts == null)
                return false;

            var currentSketchOptionsHash = GetHashtable();
            var originalSketchOptionHash = originalSketchOpts.GetHashtable();
            // Keys are collected first and removed afterwards, because a dictionary cannot be
            // changed while it is being enumerated.
            var itemsToBeRemoved = new List<string>(currentSketchOptionsHash.Count);

            foreach (string key in currentSketchOptionsHash.Keys)
            {
                if (originalSketchOptionHash.ContainsKey(key)
                    && originalSketchOptionHash[key].Equals(currentSketchOptionsHash[key]))
                {
                    itemsToBeRemoved.Add(key);
                }
            }

            foreach (string key in itemsToBeRemoved)
            {
                originalSketchOptionHash.Remove(key);
                currentSketchOptionsHash.Remove(key);
            }

            SetHashtable(currentSketchOptionsHash);
            originalSketchOpts.SetHashtable(originalSketchOptionHash);

            return true;
        }

        /// <summary>
        /// Copies every current entry into target, overwriting existing ones. It then removes from
        /// target each key that original has but this document lacks. For example, current {A: 2},
        /// original {A: 1, B: 3} and target {B: 3, C: 4} leave target as {A: 2, C: 4}. Only target
        /// is rewritten, and false is returned without any change if either argument is not a
        /// SketchOptionsDoc.
        /// </summary>
        public bool PropagateChanges(IUserPreferenceData original, IUserPreferenceData target)
        {
            var originalSketchOpts = original as SketchOptionsDoc;
            var targetSketchOptions = target as SketchOptionsDoc;


            if (originalSketchOpts == null || targetSketchOptions == null)
                return false;

            var currentSketchOptionsHash = GetHashtable();
            var originalSketchOptionHash = originalSketchOpts.GetHashtable();
            var targetSketchOptionHash = targetSketchOptions.GetHashtable();

            foreach (var key in currentSketchOptionsHash.Keys)
            {
                var newValue = currentSketchOptionsHash[key];
                if (!targetSketchOptionHash.ContainsKey(key))
                    targetSketchOptionHash.Add(key, newValue);
                else
                    targetSketchOptionHash[key] = newValue;
            }

            // Remove what was overridgen.

            foreach (var key in originalSketchOptionHash.Keys
                .Where(key => !currentSketchOptionsHash.ContainsKey(key)))
            {
                targetSketchOptionHash.Remove(key);
            }

            targetSketchOptions.SetHashtable(targetSketchOptionHash);

            return true;
        }
        #endregion
        #region Implementation

        /// <summary>
        /// On-demand conversion goes through the same path as construction from a parent.
        /// </summary>
        protected override bool CheckConvert()
        {
            return Convert();
        }

        /// <summary>
        /// Runs the base check, then upgrades if the stored version is older. It returns true only
        /// when the version then equals CURRENT_VERSION, so a newer version is left alone and
        /// yields false.
        /// </summary>
        private bool Convert()
        {
            base.CheckConvert();

            if (Version < CURRENT_VERSION)
                ConvertFromOldData();

            return (Version == CURRENT_VERSION);
        }
        
        private void ConvertFromOldData()
        {
            // This is the target version of the last step. The steps run in order, so version 1
            // data passes through both of them.
            var CURRENT_VERSION_OF_DATA_FORMAT = 3;

            // Version 1 kept its options as a hex-encoded, binary-serialized table in an
            // attribute, and this step moves them into child items. If the attribute is absent,
            // the version is still raised to 2.
            if (Version < 2)
            {
                var tag = XMLTagStrings.GetTag("OPTIONS");
                if (AttributeExists(tag))
                {
                    byte[] array = ReadByteArrayFromHex(tag);
                    var ht = new Dictionary<string, object>();
                    if (array != null && array.Length > 0)
                    {
                        var serializedHashTable = new MemoryStream(array);
                        var binaryFormatter = new BinaryFormatter();
                        binaryFormatter.Binder = new LegacyOptionsBinder();
                        // While deserializing, any assembly that fails to resolve is answered with
                        // the first loaded assembly whose full name starts with Core.Data. The
                        // handler is detached right afterwards.
                        ResolveEventHandler assemblyResolveHandler = (o, e) => AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(assembly => assembly.FullName.StartsWith("Core.Data"));
                        AppDomain.CurrentDomain.AssemblyResolve += assemblyResolveHandler;
                        var deserializedObject = binaryFormatter.Deserialize(serializedHashTable);
                        AppDomain.CurrentDomain.AssemblyResolve -= assemblyResolveHandler;
                        ht = deserializedObject as Dictionary<string, object>;
                        // A legacy Hashtable is copied entry by entry, with each key cast to
                        // string, so a non-string key throws InvalidCastException. Any other
                        // result leaves ht null, and assigning null to HashTable clears all
                        // options.
                        if (ht == null && deserializedObject is Hashtable)
                        {
                            ht = new Dictionary<string, object>();
                            var obj = deserializedObject as Hashtable;
                            foreach (DictionaryEntry entry in obj)
                            {
                                ht[(string) entry.Key] = entry.Value;
                            }
                        }
                    }

                    // The old attribute is dropped, so from here on the options live only as child
                    // items.
                    RemoveAttribute(tag);
                    HashTable = ht;
                }

                Version = 2;
            }

            // Version 2 deduct-opening values are rescaled here. A value that parses as a double
            // is multiplied by 5000 for the build product named in the check. Otherwise it is
            // multiplied by 1524 only when it compares below 2.322576e+06, so larger values stay
            // unchanged. For example, 2.5 becomes 3810 in the second case, and the result is
            // stored as a double.
            if (Version < 3)
            {
                Dictionary<string, object> ht = HashTable;

                double nValue;
                if (HashTable.ContainsKey("DoorDeductOpening") &&
                    double.TryParse(ht["DoorDeductOpening"].ToString(), out nValue))
                {
                    if (BuildType.Product == BuildProductEnum.Calgary)
                        ht["DoorDeductOpening"] = (nValue * 5000d);
                    else if (SysMath.CompareDoubles(nValue, 2.322576e+06) < 0)
                        ht["DoorDeductOpening"] = (nValue * 1524d);
                }

                if (ht.ContainsKey("WindowDeductOpening") &&
                    double.TryParse(ht["WindowDeductOpening"].ToString(), out nValue))
                {
                    if (BuildType.Product == BuildProductEnum.Calgary)
                        ht["WindowDeductOpening"] = (nValue * 5000d);
                    else if (SysMath.CompareDoubles(nValue, 2.322576e+06) < 0)
                        ht["WindowDeductOpening"] = (nValue * 1524d);
                }

                HashTable = ht;
                Version = CURRENT_VERSION_OF_DATA_FORMAT;
            }
        }

        /// <summary>
        /// Limits which types the legacy data may be deserialized into. A type that cannot be
        /// found, or is not allowed, throws SerializationException and aborts the conversion.
        /// </summary>
        private sealed class LegacyOptionsBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                var type = Type.GetType(typeName + ", " + assemblyName, false);
                if (type == null || !IsAllowed(type))
                    throw new SerializationException(string.Format("Type not allowed in sketch options: {0}", typeName));
                return type;
            }

            /// <summary>
            /// Arrays are judged by their element type, and a generic type must have every argument
            /// allowed before the type itself is checked. Delegates are refused. Types from
            /// assemblies whose name starts with Core. pass. Anything else must come from the core
            /// library and sit in the System, System.Collections or System.Collections.Generic
            /// namespace. Dictionary&lt;string, object&gt; passes because string, object and the
            /// dictionary itself all meet that last rule.
            /// </summary>
            private static bool IsAllowed(Type type)
            {
                if (type.IsArray)
                    return IsAllowed(type.GetElementType());
                if (type.IsGenericType && !type.GetGenericArguments().All(IsAllowed))
                    return false;
                if (typeof(Delegate).IsAssignableFrom(type) || type.FullName == "System.DelegateSerializationHolder")
                    return false;
                if (type.Assembly.GetName().Name.StartsWith("Core."))
                    return true;
                return type.Assembly == typeof(object).Assembly
                    && (type.Namespace == "System" || type.Namespace == "System.Collections" || type.Namespace == "System.Collections.Generic");
            }
        }

        #endregion Implementation

        #region Consts
        /// <summary>
        /// Convert upgrades any document below CURRENT_VERSION.
        /// SetSketchFramingDefaultsFromPriceList stamps CURRENT_SKETCH_TAGS_VERSION.
        /// </summary>
        public const int CURRENT_VERSION = 3;
        public const int CURRENT_SKETCH_TAGS_VERSION = 3;
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("SKETCH_OPTS");
        private static readonly XMLTag ATTR_VERSION = XMLTagStrings.GetTag("version");
        private static readonly XMLTag ATTR_PL_VERSION = XMLTagStrings.GetTag("sketchTagsVersion");
        #endregion Consts
    }
    #endregion SketchOptionsDoc
}
