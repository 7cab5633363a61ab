/*
 * Wraps a DIM XML element that holds an ordered list of DimSubroomDoc children plus one
 * DimVarsSumDoc child, which is created lazily and cached until DestroySubElements drops it. Each
 * subroom lookup allocates a fresh DimSubroomDoc and asks the base class to bind it to a
 * subroom-tagged child, returning null when there is none. The name search, indexer and enumerator
 * are all built on these lookups. FindExtremes clamps the missing walls touching one subroom to
 * given length and height limits, fixes their floor and ceiling opening flags, and totals their
 * area and floor and ceiling lengths.
 */
using System.Collections;

using Core.Sys;

namespace Ixrerio.Data.ProjDoc {
    [SchemaElement(AsContainerInSchemaFor = "Ixrerio.Data.ProjDoc.DimSubroomDoc")]
    public class DimDoc : XactDoc, IEnumerable {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("DIM");

        /// <summary>
        /// Cached wrapper for the DimVarsSumDoc child. It is null until first accessed and is reset
        /// by DestroySubElements.
        /// </summary>
        private DimVarsSumDoc _dimVarsSum;

        public DimDoc() : base(TAG_NAME) {
        }

        public DimDoc(DimDoc peer) : base(peer) {
        }

        public DimDoc(XactDoc parent) : base(parent, TAG_NAME) {
        }

        #region XactDoc Overrides

        protected override XMLTag EleTag {
            get { return TAG_NAME; }
        }
        #endregion // XactDoc Overrides

        #region Assignment Operator

        /// <summary>
        /// Typed overload that forwards to the base XactDoc assignment. The cast selects that
        /// overload instead of recursing into this one.
        /// </summary>
        public void Assign(DimDoc peer) {
            Assign((XactDoc)peer);
        }

        #endregion // Assignment Operator

        #region Destruction

        protected override void DestroySubElements() {

            // Clearing the cache makes the next DimVarsSum access build a new wrapper.
            _dimVarsSum = null;

        }

        #endregion // Destruction

        #region Documents/Elements

        public DimVarsSumDoc DimVarsSum {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
            get {
                // Creates the child wrapper on first read, so the getter never returns null.
                if (ReferenceEquals(_dimVarsSum, null)) {
                    _dimVarsSum = new DimVarsSumDoc(this);
                }
                return _dimVarsSum;
            }
            set {
                // Assigns value into the existing child rather than storing the value reference
                // itself, so _dimVarsSum keeps pointing at the wrapper created with this as its
                // parent.
                if (ReferenceEquals(_dimVarsSum, null)) {
                    _dimVarsSum = new DimVarsSumDoc(this);
                }
                _dimVarsSum.Assign(value);
            }
        }

        /// <summary>
        /// Inserts subroomDoc before appendBeforeDoc, or at the end when appendBeforeDoc is null.
        /// </summary>
        public void Add(DimSubroomDoc appendBeforeDoc, DimSubroomDoc subroomDoc) {
            if (ReferenceEquals(appendBeforeDoc, null)) {
                AppendChild(subroomDoc);
            } else {
                AddChildBefore(appendBeforeDoc, subroomDoc);
            }
        }

        /// <summary>
        /// Removes the first subroom whose Name matches exactly. An unknown name does nothing.
        /// </summary>
        public void Remove(string name) {
            DimSubroomDoc doc;
            if (Get(name, out doc)) {
                Remove(doc);
            }
        }
        public void Remove(DimSubroomDoc doc) {
            RemoveChild(doc);
        }

        /// <summary>
        /// Scans linearly from the first subroom and returns the first exact Name match in doc.
        /// When nothing matches, the final GetNext has already set doc to null, so the result is
        /// false with doc null.
        /// </summary>
        public bool Get(string name, out DimSubroomDoc doc) {
            if (GetFirst(out doc)) {
                do {
                    if (doc.Name == name) {
                        return true;
                    }
                } while (GetNext(ref doc));
                if (!ReferenceEquals(doc, null)) {
                    doc.ResetDoc();
                }
            }
            return false;
        }

        /// <summary>
        /// Allocates a new wrapper and lets the base class bind it to the first subroom-tagged
        /// child. An empty container gives false and a null doc.
        /// </summary>
        public bool GetFirst(out DimSubroomDoc doc) {
            var newDoc = new DimSubroomDoc();
            bool exists = GetFirstChildCheckTag(newDoc);
            if (exists) {
                doc = newDoc;
                return true;
            }

            doc = null;
            return false;
        }

        public bool GetLast(out DimSubroomDoc doc) {
            var newDoc = new DimSubroomDoc();
            bool exists = GetLastChildCheckTag(newDoc);
            if (exists) {
                doc = newDoc;
                return true;
            }

            doc = null;
            return false;
        }

        /// <summary>
        /// Binds a fresh wrapper to the subroom-tagged child after doc. On failure it sets nextDoc
        /// to null.
        /// </summary>
        public bool GetNext(DimSubroomDoc doc, out DimSubroomDoc nextDoc) {
            var newDoc = new DimSubroomDoc();
            bool exists = GetNextChildCheckTag(doc, newDoc);
            if (exists) {
                nextDoc = newDoc;
                return true;
            }

            nextDoc = null;
            return false;
        }

        /// <summary>
        /// Advances the caller's variable in place. At the end the out argument overwrites it with
        /// null, which is what ends every do/while (GetNext(ref doc)) loop in this class.
        /// </summary>
        public bool GetNext(ref DimSubroomDoc doc) {
            return GetNext(doc, out doc);
        }

        public bool GetPrev(DimSubroomDoc doc, out DimSubroomDoc prevDoc) {
            var newDoc = new DimSubroomDoc();
            bool exists = GetPrevChildCheckTag(doc, newDoc);
            if (exists) {
                prevDoc = newDoc;
                return true;
            }

            prevDoc = null;
            return false;
        }

        public bool GetPrev(ref DimSubroomDoc doc) {
            return GetPrev(doc, out doc);
        }

        /// <summary>
        /// Counts only children carrying DimSubroomDoc.TAG_NAME.
        /// </summary>
        public int Count {
            [SchemaMethod(ExcludeFromSchema = true)]
            get { return GetChildCountCheckTag(DimSubroomDoc.TAG_NAME); }
        }

        /// <summary>
        /// Forwards to the base overload. The cast keeps the call from resolving to this method.
        /// </summary>
        public int GetChildPos(DimSubroomDoc doc) {
            return GetChildPos((XactDoc)doc);
        }

        /// <summary>
        /// Returns true only when GetParent succeeds and the filled-in grp is tagged as a
        /// GroupingDoc.
        /// </summary>
        public bool GetGroup(GroupingDoc grp) {
            if (!GetParent(grp) || grp.DocTag != GroupingDoc.TAG_NAME) {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Zeroes the three totals, then adds the missing walls in any subroom that open into
        /// subroom srNum, then the subroom's own missing walls. Returns true if either pass changed
        /// a wall. mwLongest and mwTallest act as limits and are not changed; a value of 0 or less
        /// disables that clamp. srNum must index an existing subroom, because this[srNum] returns
        /// null otherwise.
        /// </summary>
        public bool FindExtremes(int srNum, out double mwArea, out double mwFloor, out double mwCeil, ref double mwLongest, ref double mwTallest, bool isMetric) {
            bool lengthChanged = false;

            mwArea = 0;
            mwFloor = 0;
            mwCeil = 0;

            if (FindExtremesCheckingOpensInto(srNum, ref mwArea, ref mwFloor, ref mwCeil, ref mwLongest, ref mwTallest, isMetric)) {
                lengthChanged = true;
            }

            DimSubroomDoc subroom = this[srNum];
            if (FindExtremesCheckingOwn(subroom, ref mwArea, ref mwFloor, ref mwCeil, ref mwLongest, ref mwTallest, isMetric)) {
                lengthChanged = true;
            }
            return lengthChanged;
        }

        /// <summary>
        /// Walks the subroom's missing walls and cuts any wall longer or taller than the limit down
        /// to it. The change is reported only when SysMath.CompareDoubles(precision, overshoot) is
        /// negative, with precision 0.001 for metric or 0.0625 otherwise. Example: with limit 10,
        /// length 12 and Qty 2, the length becomes 10, and if the wall opens to the floor, 20 is
        /// added to mwFloor.
        /// </summary>
        private static bool FindExtremesCheckingOwn(DimSubroomDoc subroom, ref double mwArea, ref double mwFloor, ref double mwCeil, ref double mwLongest, ref double mwTallest, bool isMetric) {
            bool lengthChanged = false;
            var missing = subroom.MissingWalls;

            DimMissingWallDoc doc;
            double precision = (isMetric) ? 0.001 : 0.0625;
            if (missing.GetFirst(out doc)) {
                do {
                    bool mwLengthChanged = false;

                    if (mwLongest > 0 && doc.GetLengthConvert(isMetric) > mwLongest) {
                        if (SysMath.CompareDoubles(precision, (doc.GetLengthConvert(isMetric) - mwLongest)) < 0) {
                            mwLengthChanged = true;
                        }
                        doc.PutLengthConvert(mwLongest, isMetric);
                    }
                    if (mwTallest > 0) {
                        if (doc.GetHeightConvert(isMetric) > mwTallest) {
                            if (SysMath.CompareDoubles(precision, (doc.GetHeightConvert(isMetric) - mwTallest)) < 0) {
                                mwLengthChanged = true;
                            }
                            doc.PutHeightConvert(mwTallest, isMetric);
                        }

                        // Imperial heights are rounded to the nearest inch before the equality
                        // test. A wall whose height equals mwTallest is forced to open to both
                        // floor and ceiling, and a shorter wall that claimed both loses both
                        // flags.
                        double mwHeight = doc.GetHeightConvert(isMetric);
                        if (!isMetric) {
                            mwHeight = SysMath.RoundFeetInchesValueToNearestInch(mwHeight);
                        }
                        if (SysMath.CompareDoubles(mwHeight, mwTallest) == 0) {
                            if (!doc.OpensToFloor || !doc.OpensToCeil) {
                                doc.OpensToFloor = true;
                                doc.OpensToCeil = true;
                                mwLengthChanged = true;
                            }

                        } else if (doc.OpensToFloor && doc.OpensToCeil) {
                            doc.OpensToFloor = false;
                            doc.OpensToCeil = false;
                            mwLengthChanged = true;
                        }
                    }
                    // Totals use the clamped values just written and are multiplied by Qty. Floor
                    // and ceiling totals count only walls flagged for that side.
                    mwArea += doc.GetAreaConvert(isMetric) * doc.Qty;
                    if (doc.OpensToCeil) {
                        mwCeil += doc.GetLengthConvert(isMetric) * doc.Qty;
                    }
                    if (doc.OpensToFloor) {
                        mwFloor += doc.GetLengthConvert(isMetric) * doc.Qty;
                    }
                    if (mwLengthChanged) {
                        lengthChanged = true;
                    }
                } while (missing.GetNext(ref doc));
            }
            return lengthChanged;
        }

        /// <summary>
        /// Scans every subroom, srNum included, for non-exterior missing walls whose OpensInto
        /// equals srNum. It applies the same clamps and totals as FindExtremesCheckingOwn but sets
        /// the opening flags by a different rule.
        /// </summary>
        private bool FindExtremesCheckingOpensInto(int srNum, ref double mwArea, ref double mwFloor, ref double mwCeil, ref double mwLongest, ref double mwTallest, bool isMetric) {
            bool lengthChanged = false;
            DimSubroomDoc doc;
            double precision = (isMetric) ? 0.001 : 0.0625;
            if (GetFirst(out doc)) {
                do {
                    var missing = doc.MissingWalls;
                    DimMissingWallDoc subDoc;
                    if (missing.GetFirst(out subDoc)) {
                        do {
                            if (!subDoc.OpensIntoExterior && subDoc.OpensInto == srNum) {
                                bool mwLengthChanged = false;
                                if (mwLongest > 0 && subDoc.GetLengthConvert(isMetric) > mwLongest) {
                                    if (SysMath.CompareDoubles(precision, subDoc.GetLengthConvert(isMetric) - mwLongest) < 0) {
                                        mwLengthChanged = true;
                                    }
                                    subDoc.PutLengthConvert(mwLongest, isMetric);
                                }
                                if (mwTallest > 0) {
                                    if (subDoc.GetHeightConvert(isMetric) > mwTallest) {
                                        if (SysMath.CompareDoubles(precision, subDoc.GetHeightConvert(isMetric) - mwTallest) < 0) {
                                            mwLengthChanged = true;
                                        }
                                        subDoc.PutHeightConvert(mwTallest, isMetric);
                                    }

                                    // Uses the HH value of the subroom that owns the wall. If HH
                                    // exceeds mwTallest, the wall opens to the floor only; for
                                    // example, HH 10 with mwTallest 8 clears OpensToCeil.
                                    // Otherwise a wall whose unrounded height exactly equals
                                    // mwTallest opens to both sides.
                                    var varsIXVIVAN = doc.DimVarsIXVIVAN;
                                    double ixvivanHeight;
                                    varsIXVIVAN.GetHH(out ixvivanHeight);
                                    if (ixvivanHeight > mwTallest) {
                                        if (subDoc.OpensToCeil || !subDoc.OpensToFloor) {
                                            subDoc.OpensToCeil = false;
                                            subDoc.OpensToFloor = true;
                                            mwLengthChanged = true;
                                        }

                                    } else if (subDoc.GetHeightConvert(isMetric) == mwTallest) {
                                        if (!subDoc.OpensToCeil || !subDoc.OpensToFloor) {
                                            subDoc.OpensToCeil = true;
                                            subDoc.OpensToFloor = true;
                                            mwLengthChanged = true;
                                        }
                                    }
                                }
                                mwArea += subDoc.GetAreaConvert(isMetric) * subDoc.Qty;
                                if (subDoc.OpensToCeil) {
                                    mwCeil += subDoc.GetLengthConvert(isMetric) * subDoc.Qty;
                                }
                                if (subDoc.OpensToFloor) {
                                    mwFloor += subDoc.GetLengthConvert(isMetric) * subDoc.Qty;
                                }
                                if (mwLengthChanged) {
                                    lengthChanged = true;
                                }
                            }
                        } while (missing.GetNext(ref subDoc));
                    }
                } while (GetNext(ref doc));
            }
            return lengthChanged;
        }
        #endregion // Documents/Elements

        #region Enumerator stuff

        /// <summary>
        /// Walks subrooms through GetFirst and GetNext, holding the current wrapper in _iDoc. A
        /// null _iDoc means the walk has not started, so the next MoveNext calls GetFirst.
        /// </summary>
        internal class DimDocEnumerator : IEnumerator {
            private readonly DimDoc _parentDoc;
            private DimSubroomDoc _iDoc;

            public DimDocEnumerator(DimDoc doc) {
                _parentDoc = doc;
            }

            public bool MoveNext() {
                if (ReferenceEquals(_iDoc, null)) {
                    return _parentDoc.GetFirst(out _iDoc);
                }
                // When GetNext fails it sets _iDoc to null. After that, Current is null and a
                // further MoveNext starts again from the first subroom.
                return _parentDoc.GetNext(ref _iDoc);
            }

            public void Reset() {
                _iDoc = null;
            }

            public object Current {
                get { return _iDoc; }
            }
        }

        /// <summary>
        /// Returns the element at the n'th position in the doc.
        /// </summary>
        public DimSubroomDoc this[int n] {
            [SchemaMethod(ExcludeFromSchema = true)]
            get {
                // Returns a fresh wrapper on each call, or null when there is no nth
                // subroom-tagged child.
                var doc = new DimSubroomDoc();
                if (GetNthChildCheckTag(n, doc)) {
                    return doc;
                }
                return null;
             }
        }

        #region IEnumerable Members

        /// <summary>
        /// Each call returns a separate enumerator positioned before the first subroom.
        /// </summary>
        public IEnumerator GetEnumerator() {
            return new DimDocEnumerator(this);
        }
        #endregion IEnumerable Members

        #endregion // Enumerator stuff
    }
}
