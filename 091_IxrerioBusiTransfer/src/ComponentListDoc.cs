/*
 * Keeps ordered lists of labor, material and equipment transfer components as child elements of an
 * XML-backed document, and reconciles them against another list or against a price list.
 * ComponentListDoc holds the shared logic: insertion sorted by ordinal code, lookup by code, ID
 * assignment from the TransferContainerDoc held in CustomData, and the queue-driven asynchronous
 * price-list match. Each of the three subclasses binds its own tag and component type through
 * NewTransferComponentDoc. Each subclass also adds typed wrappers and its own synchronous Match
 * and MatchInPL loops. Every matching loop reports through caller delegates. It stops with false
 * at the first delegate that refuses, or when a delegate it needs is null.
 */
using System;
using System.Collections.Generic;
using Core.Sys;
using Core.Data;
using Ixrerio.Data;
using Ixrerio.Busi.PL;

namespace Ixrerio.Busi.Transfer {
    /// <summary>
    /// Base class for the component lists. Its lookups read children into component objects made by
    /// NewTransferComponentDoc, so each subclass must supply that factory.
    /// </summary>
    [ClassCertified( NoMonetaryCalculations=true )]
    public abstract class ComponentListDoc : XactDoc {
        /// <summary>
        /// Factory that each subclass implements. With null it returns an empty component of the
        /// subclass's own kind; otherwise it returns a copy of the given one. Add and Get use the
        /// empty form as a cursor for walking the children.
        /// </summary>
        [NotNull]
        public abstract TransferComponentDoc NewTransferComponentDoc(TransferComponentDoc copy);

        /// <summary>
        /// Resolves the tag name to an XMLTag and chains to the tag constructor.
        /// </summary>
        protected ComponentListDoc([NotNull] String tagName) : this( XMLTagStrings.GetTag(tagName) ) {}        

        protected ComponentListDoc(XMLTag tag) : base(tag) {}

        protected ComponentListDoc([NotNull] ComponentListDoc peer) : base(peer) {}

        protected ComponentListDoc(
            [NotNull] XactDoc parent, [NotNull] String tagName ) : this( parent, XMLTagStrings.GetTag(tagName) ) {}

        protected ComponentListDoc( [NotNull] XactDoc parent, XMLTag tag ) : base( parent, tag ) {}

        /// <summary>
        /// Number of child elements. Match and the MatchInPL loops use it as the upper bound for
        /// GetNth.
        /// </summary>
        public Int32 Count { get { return GetChildCount(); } }

        public void Assign( [NotNull] ComponentListDoc peer ) { base.Assign( peer ); }

        /// <summary>
        /// Walks the queue one component at a time. It looks each code up in the price list for the
        /// given division and builds a transfer component from the price-list entry to compare
        /// against. When a callback is needed, the method returns at once and resumes only when
        /// that callback's continuation reports success, re-entering itself with the same queue.
        /// The queue alone therefore carries progress between steps. OnComplete gets true once the
        /// queue drains, and false on the first failed callback or on a needed callback that is
        /// null.
        /// </summary>
        protected static void MatchInPlAsyncMainWork(
            Queue<TransferComponentDoc> xferCmps, DivTypeEnum divType, [NotNull] PriceList pl,
            ComponentMissingAsync addFunction,
            ComponentDifferentAsync updateFunction, Action<Boolean> OnComplete ) {
            while( xferCmps.Count > 0 ) {
                TransferComponentDoc ac = xferCmps.Dequeue();
                Ixrerio.Data.PLDoc.MaterialComponentDoc matCmp = null;
                Ixrerio.Data.PLDoc.LaborComponentDoc labCmp = null;
                Ixrerio.Data.PLDoc.EquipmentComponentDoc eqCmp = null;
                Boolean found;
                // Each case fills only its own out variable. Any other division type throws, and
                // by then the component has already been dequeued.
                switch( divType ) {
                    case DivTypeEnum.Material: found = pl.GetMaterialComponent( ac.Code, out matCmp ); break;
                    case DivTypeEnum.Labor: found = pl.GetLaborComponent( ac.Code, out labCmp ); break;
                    case DivTypeEnum.Equipment: found = pl.GetEquipmentComponent( ac.Code, out eqCmp ); break;
                    default: throw new ArgumentException( "Only use one of the three main div types" );
                }
                // Found entries that match with no differences fall through to the next loop pass
                // without any callback. So do found entries whose typed component came back null.
                if( found ) {
                    TransferComponentDoc matchXf = null;
                    switch( divType ) {
                        case DivTypeEnum.Material: if( matCmp != null ) { matchXf = TransferMaterialComponentDoc.CreateFromPL( matCmp ); } break;
                        case DivTypeEnum.Equipment: if( eqCmp != null ) { matchXf = TransferEquipmentComponentDoc.CreateFromPL( eqCmp ); } break;
                        // Labor alone needs the price list and an efficiency type to build its
                        // comparison component, and this path always uses RSRWithFactor.
                        case DivTypeEnum.Labor: if( labCmp != null ) { matchXf = TransferLaborComponentDoc.CreateFromPL( labCmp, LaborEfficienciesType.RSRWithFactor, pl ); } break;
                    }
                    if( matchXf != null ) {
                        Boolean priceDifference;
                        // Only the component and BSC info flags are compared. ItemFlags.None means
                        // no difference, and priceDifference is reported separately by Match.
                        ItemFlags matchResults = ac.Match( matchXf, ItemFlags.Components | ItemFlags.ComponentBSCInfo, out priceDifference );
                        if( matchResults != ItemFlags.None ) {
                            if( updateFunction != null ) {
                                // The continuation either ends the whole run with false or carries
                                // on with the remaining queue. The return right after this call
                                // stops the loop, so the rest of the queue is handled only inside
                                // the continuation.
                                updateFunction( ac, matchResults, priceDifference,
                                    delegate ( bool success ) {
                                        if( !success ) { OnComplete( false ); } else { MatchInPlAsyncMainWork( xferCmps, divType, pl, addFunction, updateFunction, OnComplete ); }
                                    } );
                                return;
                            } else { OnComplete( false ); return; }
                        }
                    }
                } else {
                    // A code absent from the price list goes to addFunction, which resumes the
                    // walk the same way an update does.
                    if( addFunction != null ) {
                        addFunction( ac,
                              delegate( bool success ) {
                                  if( !success ) { OnComplete( false ); } else { MatchInPlAsyncMainWork( xferCmps, divType, pl, addFunction, updateFunction, OnComplete ); }
                              } );
                        return;
                    } else { OnComplete( false ); return; }
                }
            }
            // Reached only when the queue is empty, including a queue that started empty.
            OnComplete( true );
        }

        // Searches and then adds at the proper location in the list
        internal Int32 Add( [NotNull] TransferComponentDoc newDoc, Boolean allowDuplicate ) {
            // The list is kept sorted by ordinal code, and doc is a cursor that GetFirstChild and
            // GetNextChild refill with each child in turn. Example with codes A, C, C: adding B
            // compares A (negative, go on), then C (positive), and B is inserted before the first
            // C. Adding D runs off the end and is appended.
            TransferComponentDoc doc = NewTransferComponentDoc( null );
            String newDocCode = newDoc.Code;
            if( GetFirstChild( doc ) ) {
                do {
                    // Ordinal comparison orders by character code, so lower case sorts after upper
                    // case: comparing "a" with "Z" gives a positive result.
                    Int32 cmp = String.CompareOrdinal( doc.Code, newDocCode );
                    if( cmp == 0 ) {		// verify this isn't a duplicate.
                        // When the codes tie and duplicates are not allowed, an equal component
                        // returns the existing child's ID instead of being added. A tie that is
                        // not equal moves on, so the new entry lands after every child with the
                        // same code.
                        if( !allowDuplicate ) {
                            Int32 docID = doc.ID; Int32 newDocID = newDoc.ID;
                            // IDs are zeroed on both objects so that Equals compares content only.
                            // They are restored before any return, so neither object keeps the
                            // zero.
                            doc.SetID( 0 ); newDoc.SetID( 0 );
                            Boolean duplicate = newDoc.Equals( doc );
                            doc.SetID( docID ); newDoc.SetID( newDocID );
                            if( duplicate ) {
                                // Returns the existing child's ID; newDoc keeps its own ID and is
                                // not inserted.
                                return doc.ID;
                            }
                        }
                    } else if( cmp > 0 ) {
                        // OK, it doesn't exist and this spot is right here
                        int newID = ( (TransferContainerDoc)CustomData ).IncrementLastUsedID();
                        // The ID comes from the counter on the TransferContainerDoc stored in
                        // CustomData, so that cast must hold for every list that adds children.
                        // The ID is set before insertion.
                        newDoc.SetID( newID );
                        AddChildBefore( doc, newDoc );
                        return newID;
                    }
                } while( GetNextChild( doc, doc ) );
            }
            {
                // OK, it doesn't exist and it should be at the end
                int newID = ( (TransferContainerDoc)CustomData ).IncrementLastUsedID();
                newDoc.SetID( newID );
                AppendChild( newDoc );
                return newID;
            }
        }

        /// <summary>
        /// Appends without searching or checking for duplicates. The sorted order that Get relies
        /// on therefore holds only if callers add in code order.
        /// </summary>
        internal Int32 AddAtEnd( [NotNull] TransferComponentDoc newDoc ) {
            int newID = ( (TransferContainerDoc)CustomData ).IncrementLastUsedID();
            newDoc.SetID( newID );
            AppendChild( newDoc );
            return newID;
        }

        /// <summary>
        /// Scans in list order and stops at the first child whose code sorts after the search code,
        /// relying on the order Add keeps. On a hit, doc is the cursor holding that child; the
        /// early stop sets doc to null.
        /// </summary>
        internal Boolean Get( String code, out TransferComponentDoc doc ) {
            doc = NewTransferComponentDoc( null );
            if( GetFirstChild( doc ) ) {
                do {
                    Int32 cmp = String.CompareOrdinal( doc.Code, code );
                    if( cmp == 0 ) { return true; } else if( cmp > 0 ) { doc = null; return false; }
                } while( GetNextChild( doc, doc ) );
            }
            return false;
        }

        /// <summary>
        /// These fill a caller-supplied component with a child's data and return false when there
        /// is no such child.
        /// </summary>
        public Boolean GetNth( Int32 n, [NotNull] TransferComponentDoc doc ) { return GetNthChild( n, doc ); }

        public Boolean GetFirst( [NotNull] TransferComponentDoc doc ) { return GetFirstChild( doc ); }

        public Boolean GetNext( [NotNull] TransferComponentDoc doc, [NotNull] TransferComponentDoc nextDoc ) { return GetNextChild( doc, nextDoc ); }

        /// <summary>
        /// Advances the same object in place, so a single cursor can walk the whole list.
        /// </summary>
        public Boolean GetNext( [NotNull] TransferComponentDoc doc ) { return GetNextChild( doc, doc ); }

        /// <summary>
        /// Synchronous callbacks for the Match and MatchInPL loops. Returning false stops the loop,
        /// which then returns false.
        /// </summary>
        public delegate Boolean ComponentDifferent( TransferComponentDoc xferCmp, ItemFlags matchResults, Boolean priceDifference );
        /// <summary>
        /// Asynchronous form: the callee reports success through OnComplete, and the asynchronous
        /// match resumes only when it is called with true.
        /// </summary>
        public delegate void ComponentDifferentAsync( TransferComponentDoc xferCmp, ItemFlags matchResults, Boolean priceDifference, Action<Boolean> OnComplete );
        public delegate Boolean ComponentMissing( TransferComponentDoc xferCmp );
        public delegate void ComponentMissingAsync( TransferComponentDoc xferCmp, Action<Boolean> OnComplete );
    }

    [ClassCertified( NoMonetaryCalculations = true )]
    public partial class TransferLaborComponentsDoc : ComponentListDoc {
        /// <summary>
        /// Labor list bound to the LAB_COMPONENTS tag. The static TAG_ID is initialized before any
        /// instance constructor passes it to the base.
        /// </summary>
        public TransferLaborComponentsDoc() : base( TAG_ID ) { }

        public TransferLaborComponentsDoc( [NotNull] TransferLaborComponentsDoc peer ) : base( peer ) { }

        public TransferLaborComponentsDoc( [NotNull] XactDoc parent ) : base( parent, TAG_ID ) { }

        /// <summary>
        /// The cast throws InvalidCastException if copy is some other component type.
        /// </summary>
        public override TransferComponentDoc NewTransferComponentDoc( TransferComponentDoc copy ) {
            return copy != null ? new TransferLaborComponentDoc( (TransferLaborComponentDoc)copy ) : new TransferLaborComponentDoc();
        }

        public void Assign( [NotNull] TransferLaborComponentsDoc peer ) { base.Assign( peer ); }

        /// <summary>
        /// Wraps the base lookup and narrows the result to the labor type. A child of any other
        /// type reports false with doc set to null.
        /// </summary>
        public Boolean Get( String code, out TransferLaborComponentDoc doc ) {
            TransferComponentDoc xc;
            if( Get( code, out xc ) ) {
                TransferLaborComponentDoc ac = xc as TransferLaborComponentDoc;
                if( ac != null ) { doc = ac; return true; }
            }
            doc = null;
            return false;
        }

        /// <summary>
        /// Adds in sorted position with duplicates refused. It returns either the new ID or the ID
        /// of an equal existing child.
        /// </summary>
        public Int32 Add( [NotNull] TransferLaborComponentDoc newDoc ) { return Add( newDoc, false ); }

        /// <summary>
        /// Returns -1 when the code is not in the price list. Otherwise it builds the component
        /// with the given efficiency type and adds it as above.
        /// </summary>
        public Int32 Add( [NotNull] PriceList pl, String code, LaborEfficienciesType laborEffType ) {
            Ixrerio.Data.PLDoc.LaborComponentDoc plCmp;
            if( !pl.GetLaborComponent( code, out plCmp ) ) { return -1; }
            return Add( TransferLaborComponentDoc.CreateFromPL( plCmp, laborEffType, pl ) );
        }

        public Int32 AddAtEnd( [NotNull] TransferLaborComponentDoc component ) {
            return base.AddAtEnd( component );
        }

        internal void Remove( TransferLaborComponentDoc doc ) { RemoveChild( doc ); }

        /// <summary>
        /// Compares this list with other by code. The components of other go into a dictionary
        /// first. Each component here whose code is in the dictionary is compared; if it differs it
        /// is passed to updateFunction, and then its code is removed. A component here with no code
        /// in other goes to addFunction. Codes left in the dictionary exist only in other and go to
        /// deleteFunction. Any callback returning false, or a needed callback that is null, returns
        /// false at once.
        /// </summary>
        public Boolean Match( [NotNull] TransferLaborComponentsDoc other, ComponentMissing addFunction, ComponentDifferent updateFunction, ComponentMissing deleteFunction ) {
            TransferLaborComponentDoc ac;
            Dictionary<String, TransferLaborComponentDoc> otherCompCodes = new Dictionary<String, TransferLaborComponentDoc>();
            Int32 cnt = other.Count;
            for( Int32 i=0; i<cnt; i++ ) {
                ac = new TransferLaborComponentDoc();
                if( other.GetNth( i, ac ) ) {
                    // Dictionary.Add throws ArgumentException if other holds two components with
                    // the same code. The list allows that when two children share a code but are
                    // not equal.
                    otherCompCodes.Add( ac.Code, ac );
                }
            }
            // mainComp is one object refilled on each pass. Add and update callbacks therefore
            // receive the same instance every time and must copy it to keep it.
            TransferLaborComponentDoc mainComp = new TransferLaborComponentDoc();
            cnt = Count;
            for( Int32 i=0; i<cnt; i++ ) {
                GetNth( i, mainComp );
                if( otherCompCodes.ContainsKey( mainComp.Code ) ) {
                    ac = otherCompCodes[ mainComp.Code ];
                    Boolean different;
                    // different is the price-difference flag from Match and is passed through to
                    // updateFunction unchanged.
                    ItemFlags matchResults = mainComp.Match( ac, ItemFlags.Components | ItemFlags.ComponentBSCInfo, out different );
                    if( matchResults != ItemFlags.None ) {
                        if( updateFunction != null ) { if( !updateFunction( mainComp, matchResults, different ) ) { return false; } } else { return false; }
                    }
                    // Removing each matched code is what leaves only the codes unique to other for
                    // the delete step.
                    otherCompCodes.Remove( mainComp.Code );
                } else {
                    if( addFunction != null ) { if( !addFunction( mainComp ) ) { return false; } } else { return false; }
                }
            }
            if( otherCompCodes.Count > 0 ) {
                if( deleteFunction != null ) {	// the compCodes not used by this doc need to be deleted.
                    foreach( TransferLaborComponentDoc ac2 in otherCompCodes.Values ) {
                        if( !deleteFunction( ac2 ) ) { return false; }
                    }
                } else { return false; }
            }
            return true;
        }

        /// <summary>
        /// Copies every component into its own fresh object and queues them in list order, so each
        /// component handed to a callback stays valid while that callback runs asynchronously. It
        /// then starts the shared queue walk for labor.
        /// </summary>
        internal void MatchInPLAsync( [NotNull] PriceList pl, ComponentMissingAsync addFunction, ComponentDifferentAsync updateFunction, Action<Boolean> OnComplete ) {
            Int32 cnt = Count;
            Queue<TransferComponentDoc> xferCmps = new Queue<TransferComponentDoc>( cnt );
            for( Int32 i = 0; i < cnt; ++i ) {
                TransferLaborComponentDoc ac = new TransferLaborComponentDoc();
                GetNth( i, ac );
                xferCmps.Enqueue( ac );
            }
            MatchInPlAsyncMainWork( xferCmps, DivTypeEnum.Labor, pl, addFunction, updateFunction, OnComplete );
        }

        /// <summary>
        /// Synchronous counterpart: each code is looked up in the price list, and on a hit an
        /// RSRWithFactor comparison component is built. Differences go to updateFunction and misses
        /// go to addFunction. Unlike the asynchronous form, xf is one reused object.
        /// </summary>
        internal Boolean MatchInPL( [NotNull] PriceList pl, ComponentMissing addFunction, ComponentDifferent updateFunction ) {
            TransferLaborComponentDoc xf = new TransferLaborComponentDoc();
            Int32 cnt = Count;
            for( Int32 i = 0; i < cnt; ++i ) {
                GetNth( i, xf );
                Ixrerio.Data.PLDoc.LaborComponentDoc plCmp;
                if( pl.GetLaborComponent( xf.Code, out plCmp ) ) {
                    TransferLaborComponentDoc match = TransferLaborComponentDoc.CreateFromPL( plCmp, LaborEfficienciesType.RSRWithFactor, pl );
                    Boolean priceDifference;
                    ItemFlags matchResults = xf.Match( match, ItemFlags.Components | ItemFlags.ComponentBSCInfo, out priceDifference );
                    if( matchResults != ItemFlags.None ) {
                        if( updateFunction != null ) { if( !updateFunction( xf, matchResults, priceDifference ) ) { return false; } } else { return false; }
                    }
                } else {
                    if( addFunction != null ) { if( !addFunction( xf ) ) { return false; } } else { return false; }
                }
            }
            return true;
        }

        #region Implementation
        /// <summary>
        /// Resolved once per type; the constructors that take no tag name pass it to the base.
        /// </summary>
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag( "LAB_COMPONENTS" );
        #endregion
    }

    [ClassCertified( NoMonetaryCalculations = true )]
    public partial class TransferMaterialComponentsDoc : ComponentListDoc {
        /// <summary>
        /// Material list bound to MAT_COMPONENTS. It mirrors the labor list, except that price-list
        /// components are built without an efficiency type.
        /// </summary>
        public TransferMaterialComponentsDoc() : base( TAG_ID ) { }

        public TransferMaterialComponentsDoc( [NotNull] TransferMaterialComponentsDoc peer ) : base( peer ) { }

        public TransferMaterialComponentsDoc( [NotNull] XactDoc parent ) : base( parent, TAG_ID ) { }

        /// <summary>
        /// As with the labor factory, copy must be a material component or the cast throws.
        /// </summary>
        public override TransferComponentDoc NewTransferComponentDoc( TransferComponentDoc copy ) {
            return copy != null ? new TransferMaterialComponentDoc( (TransferMaterialComponentDoc)copy ) : new TransferMaterialComponentDoc();
        }

        public void Assign( [NotNull] TransferMaterialComponentsDoc peer ) { base.Assign( peer ); }

        /// <summary>
        /// Narrows the base lookup to the material type, reporting false with doc null for any
        /// other type.
        /// </summary>
        public Boolean Get( String code, out TransferMaterialComponentDoc doc ) {
            TransferComponentDoc xc;
            if( Get( code, out xc ) ) {
                TransferMaterialComponentDoc ac = xc as TransferMaterialComponentDoc;
                if( ac != null ) { doc = ac; return true; }
            }
            doc = null;
            return false;
        }

        /// <summary>
        /// Adds in sorted position with duplicates refused, returning the new ID or the ID of an
        /// equal existing child.
        /// </summary>
        public Int32 Add( [NotNull] TransferMaterialComponentDoc newDoc ) { return Add( newDoc, false ); }

        public Int32 AddAtEnd( [NotNull] TransferMaterialComponentDoc newDoc ) {
            return base.AddAtEnd( newDoc );
        }

        /// <summary>
        /// Returns -1 when the price list has no material with that code.
        /// </summary>
        public Int32 Add( [NotNull] PriceList pl, String code ) {
            Ixrerio.Data.PLDoc.MaterialComponentDoc plCmp;
            if( !pl.GetMaterialComponent( code, out plCmp ) ) { return -1; }
            return Add( TransferMaterialComponentDoc.CreateFromPL( plCmp ) );
        }

        internal void Remove( TransferMaterialComponentDoc doc ) { RemoveChild( doc ); }

        /// <summary>
        /// Same reconciliation as the labor Match: update for shared codes that differ, add for
        /// codes only here, delete for codes only in other. It stops with false on the first
        /// refusal or on a needed callback that is null.
        /// </summary>
        public Boolean Match(
            [NotNull] TransferMaterialComponentsDoc other,
            ComponentMissing addFunction,
            ComponentDifferent updateFunction,
            ComponentMissing deleteFunction ) {
            TransferMaterialComponentDoc ac;
            Dictionary<String, TransferMaterialComponentDoc> otherCompCodes = new Dictionary<String, TransferMaterialComponentDoc>();
            Int32 cnt = other.Count;
            for( Int32 i=0; i<cnt; i++ ) {
                ac = new TransferMaterialComponentDoc();
                if( other.GetNth( i, ac ) ) {
                    // Throws ArgumentException if other holds two materials sharing a code.
                    otherCompCodes.Add( ac.Code, ac );
                }
            }
            // One reused object, so callbacks must copy it to keep its data.
            TransferMaterialComponentDoc mainComp = new TransferMaterialComponentDoc();
            cnt = Count;
            for( Int32 i=0; i<cnt; i++ ) {
                GetNth( i, mainComp );
                if( otherCompCodes.ContainsKey( mainComp.Code ) ) {
                    ac = otherCompCodes[ mainComp.Code ];
                    Boolean different;
                    ItemFlags matchResults = mainComp.Match( ac, ItemFlags.Components | ItemFlags.ComponentBSCInfo, out different );
                    if( matchResults != ItemFlags.None ) {
                        if( updateFunction != null ) { if( !updateFunction( mainComp, matchResults, different ) ) { return false; } } else { return false; }
                    }
                    otherCompCodes.Remove( mainComp.Code );
                } else {
                    if( addFunction != null ) { if( !addFunction( mainComp ) ) { return false; } } else { return false; }
                }
            }
            if( otherCompCodes.Count > 0 ) {
                if( deleteFunction != null ) {	// the comp_codes not used by this doc need to be deleted.
                    foreach( TransferMaterialComponentDoc ac2 in otherCompCodes.Values ) {
                        if( !deleteFunction( ac2 ) ) { return false; }
                    }
                } else { return false; }
            }
            return true;
        }

        /// <summary>
        /// Public here, unlike the internal labor form. It queues fresh copies in list order and
        /// runs the shared walk for material.
        /// </summary>
        public void MatchInPLAsync( [NotNull] PriceList pl, ComponentMissingAsync addFunction, ComponentDifferentAsync updateFunction, Action<Boolean> OnComplete ) {
            Int32 cnt = Count;
            Queue<TransferComponentDoc> xferCmps = new Queue<TransferComponentDoc>( cnt );
            for( Int32 i = 0; i < cnt; ++i ) {
                TransferMaterialComponentDoc ac = new TransferMaterialComponentDoc();
                GetNth( i, ac );
                xferCmps.Enqueue( ac );
            }
            MatchInPlAsyncMainWork( xferCmps, DivTypeEnum.Material, pl, addFunction, updateFunction, OnComplete );
        }

        /// <summary>
        /// Same as the labor MatchInPL, but the comparison component is built from the price-list
        /// entry alone.
        /// </summary>
        public Boolean MatchInPL( [NotNull] PriceList pl, ComponentMissing addFunction, ComponentDifferent updateFunction ) {
            TransferMaterialComponentDoc xf = new TransferMaterialComponentDoc();
            Int32 cnt = Count;
            for( Int32 i = 0; i < cnt; ++i ) {
                GetNth( i, xf );
                Ixrerio.Data.PLDoc.MaterialComponentDoc plCmp;
                if( pl.GetMaterialComponent( xf.Code, out plCmp ) ) {
                    TransferMaterialComponentDoc match = TransferMaterialComponentDoc.CreateFromPL( plCmp );
                    Boolean priceDifference;
                    ItemFlags matchResults = xf.Match( match, ItemFlags.Components | ItemFlags.ComponentBSCInfo, out priceDifference );
                    if( matchResults != ItemFlags.None ) {
                        if( updateFunction != null ) { if( !updateFunction( xf, matchResults, priceDifference ) ) { return false; } } else { return false; }
                    }
                } else {
                    if( addFunction != null ) { if( !addFunction( xf ) ) { return false; } } else { return false; }
                }
            }
            return true;
        }

        #region Implementation
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag( "MAT_COMPONENTS" );
        #endregion
    }

    [ClassCertified( NoMonetaryCalculations = true )]
    public partial class TransferEquipmentComponentsDoc : ComponentListDoc {
        /// <summary>
        /// Equipment list bound to EQU_COMPONENTS, mirroring the material list.
        /// </summary>
        public TransferEquipmentComponentsDoc() : base( TAG_ID ) { }

        public TransferEquipmentComponentsDoc( [NotNull] TransferEquipmentComponentsDoc peer ) : base( peer ) { }

        public TransferEquipmentComponentsDoc( [NotNull] XactDoc parent ) : base( parent, TAG_ID ) { }

        public override TransferComponentDoc NewTransferComponentDoc( TransferComponentDoc copy ) {
            return ( copy != null ? new TransferEquipmentComponentDoc( (TransferEquipmentComponentDoc)copy ) : new TransferEquipmentComponentDoc() );
        }

        public void Assign( [NotNull] TransferEquipmentComponentsDoc peer ) { base.Assign( peer ); }

        /// <summary>
        /// Narrows the base lookup to the equipment type, reporting false with doc null for any
        /// other type.
        /// </summary>
        public Boolean Get( String code, out TransferEquipmentComponentDoc doc ) {
            TransferComponentDoc xc;
            if( Get( code, out xc ) ) {
                TransferEquipmentComponentDoc ac = xc as TransferEquipmentComponentDoc;
                if( ac != null ) { doc = ac; return true; }
            }
            doc = null;
            return false;
        }

        /// <summary>
        /// Adds in sorted position with duplicates refused, returning the new ID or the ID of an
        /// equal existing child.
        /// </summary>
        public Int32 Add( [NotNull] TransferEquipmentComponentDoc newDoc ) { return Add( newDoc, false ); }

        public Int32 AddAtEnd( [NotNull] TransferEquipmentComponentDoc newDoc ) {
            return base.AddAtEnd( newDoc );
        }

        /// <summary>
        /// Returns -1 when the price list has no equipment with that code.
        /// </summary>
        public Int32 Add( [NotNull] PriceList pl, String code ) {
            Ixrerio.Data.PLDoc.EquipmentComponentDoc plCmp;
            if( !pl.GetEquipmentComponent( code, out plCmp ) ) { return -1; }
            return Add( TransferEquipmentComponentDoc.CreateFromPL( plCmp ) );
        }

        internal void Remove( TransferEquipmentComponentDoc doc ) { RemoveChild( doc ); }

        /// <summary>
        /// Same code-keyed reconciliation as the other two lists, with the same stop-on-false rule
        /// for all three callbacks.
        /// </summary>
        public Boolean Match( [NotNull] TransferEquipmentComponentsDoc other, ComponentMissing addFunction, ComponentDifferent updateFunction, ComponentMissing deleteFunction ) {
            TransferEquipmentComponentDoc ac;
            Dictionary<String, TransferEquipmentComponentDoc> otherCompCodes = new Dictionary<String, TransferEquipmentComponentDoc>();
            Int32 cnt = other.Count;
            for( Int32 i=0; i<cnt; i++ ) {
                ac = new TransferEquipmentComponentDoc();
                if( other.GetNth( i, ac ) ) {
                    // Throws ArgumentException if other holds two equipment components sharing a
                    // code.
                    otherCompCodes.Add( ac.Code, ac );
                }
            }
            // Reused across passes, so callbacks see the same instance each time.
            TransferEquipmentComponentDoc mainComp = new TransferEquipmentComponentDoc();
            cnt = Count;
            for( Int32 i=0; i<cnt; i++ ) {
                GetNth( i, mainComp );
                if( otherCompCodes.ContainsKey( mainComp.Code ) ) {
                    ac = otherCompCodes[ mainComp.Code ];
                    Boolean different;
                    ItemFlags matchResults = mainComp.Match( ac, ItemFlags.Components | ItemFlags.ComponentBSCInfo, out different );
                    if( matchResults != ItemFlags.None ) {
                        if( updateFunction != null ) { if( !updateFunction( mainComp, matchResults, different ) ) { return false; } } else { return false; }
                    }
                    otherCompCodes.Remove( mainComp.Code );
                } else {
                    if( addFunction != null ) { if( !addFunction( mainComp ) ) { return false; } } else { return false; }
                }
            }
            if( otherCompCodes.Count > 0 ) {
                if( deleteFunction != null ) {	// the compCodes not used by this doc need to be deleted.
                    foreach( TransferEquipmentComponentDoc ac2 in otherCompCodes.Values ) {
                        if( !deleteFunction( ac2 ) ) { return false; }
                    }
                } else { return false; }
            }
            return true;
        }

        /// <summary>
        /// Queues a fresh copy of each component so the asynchronous callbacks can hold them, then
        /// runs the shared walk for equipment.
        /// </summary>
        public void MatchInPLAsync( [NotNull] PriceList pl, ComponentMissingAsync addFunction, ComponentDifferentAsync updateFunction, Action<Boolean> OnComplete ) {
            Int32 cnt = Count;
            Queue<TransferComponentDoc> xferCmps = new Queue<TransferComponentDoc>( cnt );
            for( Int32 i = 0; i < cnt; ++i ) {
                TransferEquipmentComponentDoc ac = new TransferEquipmentComponentDoc();
                GetNth( i, ac );
                xferCmps.Enqueue( ac );
            }
            MatchInPlAsyncMainWork( xferCmps, DivTypeEnum.Equipment, pl, addFunction, updateFunction, OnComplete );
        }

        /// <summary>
        /// Synchronous equipment match against the price list, using one reused cursor object for
        /// every component.
        /// </summary>
        public Boolean MatchInPL( [NotNull] PriceList pl, ComponentMissing addFunction, ComponentDifferent updateFunction ) {
            TransferEquipmentComponentDoc xf = new TransferEquipmentComponentDoc();
            Int32 cnt = Count;
            for( Int32 i = 0; i < cnt; ++i ) {
                GetNth( i, xf );
                Ixrerio.Data.PLDoc.EquipmentComponentDoc plCmp;
                if( pl.GetEquipmentComponent( xf.Code, out plCmp ) ) {
                    TransferEquipmentComponentDoc match = TransferEquipmentComponentDoc.CreateFromPL( plCmp );
                    Boolean priceDifference;
                    ItemFlags matchResults = xf.Match( match, ItemFlags.Components | ItemFlags.ComponentBSCInfo, out priceDifference );
                    if( matchResults != ItemFlags.None ) {
                        if( updateFunction != null ) { if( !updateFunction( xf, matchResults, priceDifference ) ) { return false; } } else { return false; }
                    }
                } else {
                    if( addFunction != null ) { if( !addFunction( xf ) ) { return false; } } else { return false; }
                }
            }
            return true;
        }

        #region Implementation
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag( "EQU_COMPONENTS" );
        #endregion
    }
}
