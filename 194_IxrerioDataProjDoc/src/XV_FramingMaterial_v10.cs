/*
 * Declares seventeen pairs of XML-backed document classes, each pair made of a single-item class
 * derived from XVQuestionSectionItemInfoDoc and a collection class derived from
 * XVQuestionSectionItemsInfoDoc. Every class resolves its own element tag once through
 * XMLTagStrings.GetTag in a static field. It passes that tag to the base when it is created empty
 * or under a parent XactDoc, and reports the same tag through the EleTag override. Each collection
 * class overrides CreateItemInfoDoc to return a new, parentless instance of its matching item
 * class: the base collection owns the child-making hook, and the subclass picks the concrete type.
 * The classes declare no instance fields, so copying through the peer constructor or Assign is
 * left entirely to the base classes.
 */
using Core.Data;
using Core.Sys;
using Core.Data.SollaTro;
using Ixrerio.Data.Contact;
using Core.Interface.ITables;
using Ixrerio.Data.Res;
using Sketch.Interface;

namespace Ixrerio.Data.ProjDoc
{
    #region XVFMItemInfo

    /// <summary>
    /// Item-level document tagged XV_FM_ITEM_INFO and created by XVFmItemsInfoDoc. The
    /// ClassCertified attribute with NoMonetaryCalculations set appears here and on the next four
    /// classes in the file. Apart from the tag, all behavior comes from
    /// XVQuestionSectionItemInfoDoc.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class XVFmItemInfoDoc : XVQuestionSectionItemInfoDoc
    {
        //------------------------------------------------------------------------
        static private readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("XV_FM_ITEM_INFO");
 
        //------------------------------------------------------------------------
        public XVFmItemInfoDoc()
            : base(TAG_NAME)
		{
        }

        //------------------------------------------------------------------------
        public XVFmItemInfoDoc([NotNull] XVFmItemInfoDoc peer)
            : base(peer)
        {
        }

        //------------------------------------------------------------------------
        public XVFmItemInfoDoc([NotNull] XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }


        //------------------------------------------------------------------------
		public void Assign([NotNull]XVFmItemInfoDoc peer)
		{            
			// Only forwards to the base Assign. The typed parameter limits this overload to
			// copying from another XVFmItemInfoDoc. Because this class holds no fields of its own,
			// nothing more is copied here. A field added to this class later would have to be
			// copied after this base call, since the base does not know about it.
			base.Assign(peer);
		}

        /// <summary>
        /// Returns the same static tag that the default and parent constructors hand to the base,
        /// so the tag given at construction and the one read back through EleTag agree. Changing
        /// one without the other would let them differ.
        /// </summary>
        protected override XMLTag EleTag { get { return TAG_NAME; } }
    }

    #endregion

    #region XVFMItemsInfo
    /// <summary>
    /// Collection document tagged XV_FM_ITEMS_INFO whose children are XVFmItemInfoDoc instances.
    /// Its own tag and its items' tag are resolved separately, one per class.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class XVFmItemsInfoDoc : XVQuestionSectionItemsInfoDoc
    {
        //------------------------------------------------------------------------
        static private readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("XV_FM_ITEMS_INFO");

        //------------------------------------------------------------------------
        public XVFmItemsInfoDoc()
            : base(TAG_NAME)
		{
        }

        //------------------------------------------------------------------------
        public XVFmItemsInfoDoc([NotNull] XVFmItemsInfoDoc peer)
            : base(peer)
        {
        }

        //------------------------------------------------------------------------
        public XVFmItemsInfoDoc([NotNull] XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }

        /// <summary>
        /// Reports the collection tag XV_FM_ITEMS_INFO, not the item tag. Each class in a pair
        /// answers with its own static field.
        /// </summary>
        protected override XMLTag EleTag { get { return TAG_NAME; } }

        /// <summary>
        /// Overrides the base hook for making a child item. The declared return type is the shared
        /// base item class, so callers see an XVQuestionSectionItemInfoDoc while the runtime type
        /// is XVFmItemInfoDoc.
        /// </summary>
        public override XVQuestionSectionItemInfoDoc CreateItemInfoDoc()
        {
            // Uses the parameterless constructor, so the new item carries its tag but no parent
            // XactDoc; placing it is up to the caller. Example: an XVFmItemsInfoDoc built under a
            // parent is tagged XV_FM_ITEMS_INFO, and each item it creates here is an
            // XVFmItemInfoDoc tagged XV_FM_ITEM_INFO.
            return new XVFmItemInfoDoc();
        }
    }
    #endregion

    #region XVWDItemInfo

    /// <summary>
    /// Item document for the Wd section, tagged XV_WD_ITEM_INFO and produced by
    /// XVWdItemsInfoDoc.CreateItemInfoDoc. It has the same shape as the Fm item and differs only in
    /// its tag string and the peer type it accepts.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class XVWdItemInfoDoc : XVQuestionSectionItemInfoDoc
    {
        //------------------------------------------------------------------------
        static private readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("XV_WD_ITEM_INFO");

        //------------------------------------------------------------------------
        public XVWdItemInfoDoc()
            : base(TAG_NAME)
		{
        }

        //------------------------------------------------------------------------
        public XVWdItemInfoDoc([NotNull] XVWdItemInfoDoc peer)
            : base(peer)
        {
        }

        //------------------------------------------------------------------------
        public XVWdItemInfoDoc([NotNull] XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }


        //------------------------------------------------------------------------
		public void Assign([NotNull]XVWdItemInfoDoc peer)
		{            
			// Delegates straight to the base. The XVWdItemInfoDoc parameter type keeps items of
			// other sections out of this overload.
			base.Assign(peer);
		}

        /// <summary>
        /// Reports XV_WD_ITEM_INFO, the same tag the default and parent constructors hand to the
        /// base.
        /// </summary>
        protected override XMLTag EleTag { get { return TAG_NAME; } }

      
    }

    #endregion

    #region XVWDItemsInfo
    /// <summary>
    /// Collection document tagged XV_WD_ITEMS_INFO whose factory creates XVWdItemInfoDoc children.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class XVWdItemsInfoDoc : XVQuestionSectionItemsInfoDoc
    {
        //------------------------------------------------------------------------
        static private readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("XV_WD_ITEMS_INFO");

        //------------------------------------------------------------------------
        public XVWdItemsInfoDoc()
            : base(TAG_NAME)
		{
        }

        //------------------------------------------------------------------------
        public XVWdItemsInfoDoc([NotNull] XVWdItemsInfoDoc peer)
            : base(peer)
        {
        }

        //------------------------------------------------------------------------
        public XVWdItemsInfoDoc([NotNull] XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }

        /// <summary>
        /// Keeps this element name at XV_WD_ITEMS_INFO; the item tag XV_WD_ITEM_INFO belongs only
        /// to the child class.
        /// </summary>
        protected override XMLTag EleTag { get { return TAG_NAME; } }

        /// <summary>
        /// Overrides the base child factory so that new entries in this collection are Wd items
        /// rather than items of another section.
        /// </summary>
        public override XVQuestionSectionItemInfoDoc CreateItemInfoDoc()
        {
            // Returns a fresh, parentless XVWdItemInfoDoc on every call. Nothing is cached, so two
            // calls give two distinct objects.
            return new XVWdItemInfoDoc();
        }
    }
    #endregion

    #region XVPItemInfo
    /// <summary>
    /// Item document tagged XV_P_ITEM_INFO. It is the last class in the file marked with the
    /// certification attribute, and its collection XVPItemsInfoDoc carries no such attribute.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class XVPItemInfoDoc : XVQuestionSectionItemInfoDoc
    {
        //------------------------------------------------------------------------
        static private readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("XV_P_ITEM_INFO");

        //------------------------------------------------------------------------
        public XVPItemInfoDoc()
            : base(TAG_NAME)
		{ }

        //------------------------------------------------------------------------
        public XVPItemInfoDoc([NotNull] XVPItemInfoDoc peer)
            : base(peer)
        {
        }

        //------------------------------------------------------------------------
        public XVPItemInfoDoc([NotNull] XactDoc parent)
            : base(parent, TAG_NAME)
        { }


        //------------------------------------------------------------------------
		public void Assign([NotNull]XVPItemInfoDoc peer)
		{            
			// Forwards to the base Assign with nothing added, because the class declares only its
			// static tag.
			base.Assign(peer);
		}

        /// <summary>
        /// Exposes XV_P_ITEM_INFO as the element tag, matching the tag passed through the default
        /// and parent constructors.
        /// </summary>
        protected override XMLTag EleTag { get { return TAG_NAME; } }

      
    }

    #endregion

    #region XVPItemsInfo

    /// <summary>
    /// Collection tagged XV_P_ITEMS_INFO that builds XVPItemInfoDoc children. From here to the end
    /// of the file, every pair keeps the same layout without the ClassCertified attribute.
    /// </summary>
    public class XVPItemsInfoDoc : XVQuestionSectionItemsInfoDoc
    {
        //------------------------------------------------------------------------
        static private readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("XV_P_ITEMS_INFO");

        //------------------------------------------------------------------------
        public XVPItemsInfoDoc()
            : base(TAG_NAME)
        { }

        //------------------------------------------------------------------------
        public XVPItemsInfoDoc([NotNull] XVPItemsInfoDoc peer)
            : base(peer)
        {
        }

        //------------------------------------------------------------------------
        public XVPItemsInfoDoc([NotNull] XactDoc parent)
            : base(parent, TAG_NAME)
        { }

        /// <summary>
        /// Returns this collection's own tag, XV_P_ITEMS_INFO, which the constructors also pass to
        /// the base.
        /// </summary>
        protected override XMLTag EleTag { get { return TAG_NAME; } }
        /// <summary>
        /// Child factory for the P collection, typed to the shared base item class so the base can
        /// hold the result alongside items of other sections.
        /// </summary>
        public override XVQuestionSectionItemInfoDoc CreateItemInfoDoc()
        {
            // Builds an XVPItemInfoDoc with the parameterless constructor, so it has its tag but
            // no parent until the caller places it.
            return new XVPItemInfoDoc();
        }
    }

    #endregion

    #region XVEsoItemInfo

    /// <summary>
    /// Item document tagged XV_ESO_ITEM_INFO and produced by XVEsoItemsInfoDoc. Its peer
    /// constructor passes no tag of its own and leaves all copying to the base.
    /// </summary>
    public class XVEsoItemInfoDoc : XVQuestionSectionItemInfoDoc
    {
        //------------------------------------------------------------------------
        static private readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("XV_ESO_ITEM_INFO");
 
        //------------------------------------------------------------------------
        public XVEsoItemInfoDoc()
            : base( TAG_NAME)
		{ }

        //------------------------------------------------------------------------
        public XVEsoItemInfoDoc([NotNull] XVEsoItemInfoDoc peer)
            : base(peer)
        {
        }

        //------------------------------------------------------------------------
        public XVEsoItemInfoDoc([NotNull] XactDoc parent)
            : base(parent, TAG_NAME)
        { }


        //------------------------------------------------------------------------
		public void Assign([NotNull]XVEsoItemInfoDoc peer)
		{            
			// Same-type copy that defers wholly to XVQuestionSectionItemInfoDoc.Assign; this class
			// has no state of its own to add.
			base.Assign( peer);
		}

        /// <summary>
        /// Tag reported for Eso items. It must stay the same static field that the constructors
        /// use.
        /// </summary>
        protected override XMLTag EleTag { get { return TAG_NAME; } }

     
    }

    #endregion

    #region XVEsoItemsInfo

    /// <summary>
    /// Collection tagged XV_ESO_ITEMS_INFO whose factory yields Eso items.
    /// </summary>
    public class XVEsoItemsInfoDoc : XVQuestionSectionItemsInfoDoc
    {
        //------------------------------------------------------------------------
        static private readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("XV_ESO_ITEMS_INFO");

        //------------------------------------------------------------------------
        public XVEsoItemsInfoDoc()
            : base(TAG_NAME)
        { }

        //------------------------------------------------------------------------
        public XVEsoItemsInfoDoc([NotNull] XVEsoItemsInfoDoc peer)
            : base(peer)
        {
        }

        //------------------------------------------------------------------------
        public XVEsoItemsInfoDoc([NotNull] XactDoc parent)
            : base(parent, TAG_NAME)
        { }

        /// <summary>
        /// Reports XV_ESO_ITEMS_INFO for the collection element itself.
        /// </summary>
        protected override XMLTag EleTag { get { return TAG_NAME; } }
        public override XVQuestionSectionItemInfoDoc CreateItemInfoDoc()
        {
            // Returns a new XVEsoItemInfoDoc. Putting another item class here would make this
            // collection produce children that carry that class's tag instead of XV_ESO_ITEM_INFO.
            return new XVEsoItemInfoDoc();
        }
    }

    #endregion

    #region XVEwfItemInfo

    /// <summary>
    /// Item document tagged XV_EWF_ITEM_INFO, made by XVEwfItemsInfoDoc. Like every item class
    /// here, it adds only the static tag to its base.
    /// </summary>
    public class XVEwfItemInfoDoc : XVQuestionSectionItemInfoDoc
    {
        //------------------------------------------------------------------------
        static private readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("XV_EWF_ITEM_INFO");
 
        //------------------------------------------------------------------------
        public XVEwfItemInfoDoc()
            : base(TAG_NAME)
		{ }

        //------------------------------------------------------------------------
        public XVEwfItemInfoDoc([NotNull] XVEwfItemInfoDoc peer)
            : base(peer)
        {
        }

        //------------------------------------------------------------------------
        public XVEwfItemInfoDoc([NotNull] XactDoc parent)
            : base(parent, TAG_NAME)
        { }


        //------------------------------------------------------------------------
		public void Assign([NotNull]XVEwfItemInfoDoc peer)
		{            
			// Forwards the copy to the base; the typed overload accepts only another
			// XVEwfItemInfoDoc.
			base.Assign(peer);
		}

        /// <summary>
        /// Returns XV_EWF_ITEM_INFO, the tag also given to the base by the default and parent
        /// constructors.
        /// </summary>
        protected override XMLTag EleTag { get { return TAG_NAME; } }

      
    }

    #endregion

    #region XVEwfItemsInfo

    /// <summary>
    /// Collection tagged XV_EWF_ITEMS_INFO whose children are XVEwfItemInfoDoc objects.
    /// </summary>
    public class XVEwfItemsInfoDoc : XVQuestionSectionItemsInfoDoc
    {
        //------------------------------------------------------------------------
        static private readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("XV_EWF_ITEMS_INFO");

        //------------------------------------------------------------------------
        public XVEwfItemsInfoDoc()
            : base(TAG_NAME)
        {
        }

        //------------------------------------------------------------------------
        public XVEwfItemsInfoDoc([NotNull] XVEwfItemsInfoDoc peer)
            : base(peer)
        {
        }

        //------------------------------------------------------------------------
        public XVEwfItemsInfoDoc([NotNull] XactDoc parent)
            : base(parent, TAG_NAME)
        { }

        protected override XMLTag EleTag { get { return TAG_NAME; } }
        /// <summary>
        /// Supplies the concrete child type for the Ewf collection through the shared base item
        /// type.
        /// </summary>
        public override XVQuestionSectionItemInfoDoc CreateItemInfoDoc()
        {
            // Creates an Ewf item with no parent. The caller decides where it goes, and each call
            // yields a separate object.
            return new XVEwfItemInfoDoc();
        }
    }

    #endregion


    #region XVRoItemInfo

    /// <summary>
    /// Item document tagged XV_RO_ITEM_INFO and created by XVRoItemsInfoDoc. It takes an XactDoc
    /// parent or a same-type peer, or no argument at all.
    /// </summary>
    public class XVRoItemInfoDoc : XVQuestionSectionItemInfoDoc
    {
        //------------------------------------------------------------------------
        static private readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("XV_RO_ITEM_INFO");
 
        //------------------------------------------------------------------------
        public XVRoItemInfoDoc()
            : base(TAG_NAME)
		{
        }

        //------------------------------------------------------------------------
        public XVRoItemInfoDoc([NotNull] XVRoItemInfoDoc peer)
            : base(peer)
        {
        }

        //------------------------------------------------------------------------
        public XVRoItemInfoDoc([NotNull] XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }


        //------------------------------------------------------------------------
		public void Assign([NotNull]XVRoItemInfoDoc peer)
		{            
			// Copies only through the base, since no fields are declared beyond the static tag.
			base.Assign(peer);
		}

        /// <summary>
        /// Element tag for Ro items. It is kept in step with the constructors by using the one
        /// static field.
        /// </summary>
        protected override XMLTag EleTag { get { return TAG_NAME; } }

      
    }

    #endregion

    #region XVRoItemsInfo

    /// <summary>
    /// Collection tagged XV_RO_ITEMS_INFO. Its only behavior beyond the base is choosing the Ro
    /// item class for new children.
    /// </summary>
    public class XVRoItemsInfoDoc : XVQuestionSectionItemsInfoDoc
    {
        //------------------------------------------------------------------------
        static private readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("XV_RO_ITEMS_INFO");

        //------------------------------------------------------------------------
        public XVRoItemsInfoDoc()
            : base(TAG_NAME)
		{ }

        //------------------------------------------------------------------------
        public XVRoItemsInfoDoc([NotNull] XVRoItemsInfoDoc peer)
            : base(peer)
        {
        }

        //------------------------------------------------------------------------
        public XVRoItemsInfoDoc([NotNull] XactDoc parent)
            : base(parent, TAG_NAME)
        { }

        protected override XMLTag EleTag { get { return TAG_NAME; } }
        /// <summary>
        /// Overrides the factory so that children added to an Ro collection are XVRoItemInfoDoc
        /// instances.
        /// </summary>
        public override XVQuestionSectionItemInfoDoc CreateItemInfoDoc()
        {
            // Returns a new parentless XVRoItemInfoDoc whose tag is XV_RO_ITEM_INFO.
            return new XVRoItemInfoDoc();
        }
    }

    #endregion


    #region XVRfsItemInfo

    /// <summary>
    /// Item document tagged XV_RFS_ITEM_INFO and produced by the Rfs collection below.
    /// </summary>
    public class XVRfsItemInfoDoc : XVQuestionSectionItemInfoDoc
    {
        //------------------------------------------------------------------------
        static private readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("XV_RFS_ITEM_INFO");
 
        //------------------------------------------------------------------------
        public XVRfsItemInfoDoc()
            : base(TAG_NAME)
		{ }

        //------------------------------------------------------------------------
        public XVRfsItemInfoDoc([NotNull] XVRfsItemInfoDoc peer)
            : base(peer)
        {
        }

        //------------------------------------------------------------------------
        public XVRfsItemInfoDoc([NotNull] XactDoc parent)
            : base(parent, TAG_NAME)
        { }


        //------------------------------------------------------------------------
		public void Assign([NotNull]XVRfsItemInfoDoc peer)
		{            
			// Typed copy that hands all work to the base Assign.
			base.Assign(peer);
		}

        /// <summary>
        /// Reports XV_RFS_ITEM_INFO, the same tag passed to the base at construction.
        /// </summary>
        protected override XMLTag EleTag { get { return TAG_NAME; } }

      
    }

    #endregion

    #region XVRfsItemsInfo

    /// <summary>
    /// Collection tagged XV_RFS_ITEMS_INFO whose children are XVRfsItemInfoDoc instances.
    /// </summary>
    public class XVRfsItemsInfoDoc : XVQuestionSectionItemsInfoDoc
    {
        //------------------------------------------------------------------------
        static private readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("XV_RFS_ITEMS_INFO");

        //------------------------------------------------------------------------
        public XVRfsItemsInfoDoc()
            : base(TAG_NAME)
        { }

        //------------------------------------------------------------------------
        public XVRfsItemsInfoDoc([NotNull] XVRfsItemsInfoDoc peer)
            : base(peer)
        {
        }

        //------------------------------------------------------------------------
        public XVRfsItemsInfoDoc([NotNull] XactDoc parent)
            : base(parent, TAG_NAME)
        { }

        protected override XMLTag EleTag { get { return TAG_NAME; } }
        /// <summary>
        /// Child factory for the Rfs collection. The base sees only the shared item type.
        /// </summary>
        public override XVQuestionSectionItemInfoDoc CreateItemInfoDoc()
        {
            // A new XVRfsItemInfoDoc, created without a parent, on each call.
            return new XVRfsItemInfoDoc();
        }
    }

    #endregion

    #region XVRcItemInfo

    /// <summary>
    /// Item document tagged XV_RC_ITEM_INFO, made by XVRcItemsInfoDoc. It should not be confused
    /// with the Rfs pair just above.
    /// </summary>
    public class XVRcItemInfoDoc : XVQuestionSectionItemInfoDoc
    {
        //------------------------------------------------------------------------
        static private readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("XV_RC_ITEM_INFO");
 
        //------------------------------------------------------------------------
        public XVRcItemInfoDoc()
            : base(TAG_NAME)
		{ }

        //------------------------------------------------------------------------
        public XVRcItemInfoDoc([NotNull] XVRcItemInfoDoc peer)
            : base(peer)
        {
        }

        //------------------------------------------------------------------------
        public XVRcItemInfoDoc([NotNull] XactDoc parent)
            : base(parent, TAG_NAME)
        { }


        //------------------------------------------------------------------------
		public void Assign([NotNull]XVRcItemInfoDoc peer)
		{            
			// Defers the copy entirely to the base; the overload accepts only another
			// XVRcItemInfoDoc.
			base.Assign(peer);
		}

        /// <summary>
        /// Element tag for Rc items, read from the same static field the constructors use.
        /// </summary>
        protected override XMLTag EleTag { get { return TAG_NAME; } }

      
    }

    #endregion

    #region XVRcItemsInfo

    /// <summary>
    /// Collection tagged XV_RC_ITEMS_INFO that produces Rc items.
    /// </summary>
    public class XVRcItemsInfoDoc : XVQuestionSectionItemsInfoDoc
    {
        //------------------------------------------------------------------------
        static private readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("XV_RC_ITEMS_INFO");

        //------------------------------------------------------------------------
        public XVRcItemsInfoDoc()
            : base(TAG_NAME)
		{ }

        //------------------------------------------------------------------------
        public XVRcItemsInfoDoc([NotNull] XVRcItemsInfoDoc peer)
            : base(peer)
        {
        }

        //------------------------------------------------------------------------
        public XVRcItemsInfoDoc([NotNull] XactDoc parent)
            : base(parent, TAG_NAME)
        { }

        protected override XMLTag EleTag { get { return TAG_NAME; } }
        /// <summary>
        /// Overrides the base factory to fix the child type for Rc collections.
        /// </summary>
        public override XVQuestionSectionItemInfoDoc CreateItemInfoDoc()
        {
            // Builds an XVRcItemInfoDoc carrying XV_RC_ITEM_INFO and no parent.
            return new XVRcItemInfoDoc();
        }
    }

    #endregion


    #region XVFsItemInfo

    /// <summary>
    /// Item document tagged XV_FS_ITEM_INFO and created by XVFsItemsInfoDoc.
    /// </summary>
    public class XVFsItemInfoDoc : XVQuestionSectionItemInfoDoc
    {
        //------------------------------------------------------------------------
        static private readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("XV_FS_ITEM_INFO");
 
        //------------------------------------------------------------------------
        public XVFsItemInfoDoc()
            : base(TAG_NAME)
		{ }

        //------------------------------------------------------------------------
        public XVFsItemInfoDoc([NotNull] XVFsItemInfoDoc peer)
            : base(peer)
        {
        }

        //------------------------------------------------------------------------
        public XVFsItemInfoDoc([NotNull] XactDoc parent)
            : base(parent, TAG_NAME)
        { }


        //------------------------------------------------------------------------
		public void Assign([NotNull]XVFsItemInfoDoc peer)
		{            
			// Forwards to the base Assign; there is no extra state to copy.
			base.Assign(peer);
		}

        /// <summary>
        /// Reports XV_FS_ITEM_INFO, consistent with the tag given in the default and parent
        /// constructors.
        /// </summary>
        protected override XMLTag EleTag { get { return TAG_NAME; } }

      
    }

    #endregion

    #region XVFsItemsInfo

    /// <summary>
    /// Collection tagged XV_FS_ITEMS_INFO whose children are Fs items.
    /// </summary>
    public class XVFsItemsInfoDoc : XVQuestionSectionItemsInfoDoc
    {
        //------------------------------------------------------------------------
        static private readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("XV_FS_ITEMS_INFO");

        //------------------------------------------------------------------------
        public XVFsItemsInfoDoc()
            : base(TAG_NAME)
        { }

        //------------------------------------------------------------------------
        public XVFsItemsInfoDoc([NotNull] XVFsItemsInfoDoc peer)
            : base(peer)
        {
        }

        //------------------------------------------------------------------------
        public XVFsItemsInfoDoc([NotNull] XactDoc parent)
            : base(parent, TAG_NAME)
        { }

        protected override XMLTag EleTag { get { return TAG_NAME; } }
        /// <summary>
        /// Supplies the Fs item class as the concrete child type.
        /// </summary>
        public override XVQuestionSectionItemInfoDoc CreateItemInfoDoc()
        {
            // Each call returns a distinct, parentless XVFsItemInfoDoc.
            return new XVFsItemInfoDoc();
        }
    }

    #endregion

   
    #region XVSupportingWallsItemInfo

    /// <summary>
    /// Item document tagged XV_SUPPORTING_WALLS_ITEM_INFO. Unlike most pairs here, its tag spells
    /// out a full phrase, and the class name uses the same phrase.
    /// </summary>
    public class XVSupportingWallsItemInfoDoc : XVQuestionSectionItemInfoDoc
    {
        //------------------------------------------------------------------------
        static private readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("XV_SUPPORTING_WALLS_ITEM_INFO");
 
        //------------------------------------------------------------------------
        public XVSupportingWallsItemInfoDoc()
            : base(TAG_NAME)
		{ }

        //------------------------------------------------------------------------
        public XVSupportingWallsItemInfoDoc([NotNull] XVSupportingWallsItemInfoDoc peer)
            : base(peer)
        {
        }

        //------------------------------------------------------------------------
        public XVSupportingWallsItemInfoDoc([NotNull] XactDoc parent)
            : base(parent, TAG_NAME)
        { }


        //------------------------------------------------------------------------
		public void Assign([NotNull]XVSupportingWallsItemInfoDoc peer)
		{            
			// Typed copy limited to another XVSupportingWallsItemInfoDoc. All work happens in the
			// base.
			base.Assign(peer);
		}

        /// <summary>
        /// Returns XV_SUPPORTING_WALLS_ITEM_INFO, the tag passed to the base at construction.
        /// </summary>
        protected override XMLTag EleTag { get { return TAG_NAME; } }

      
    }

    #endregion

    #region XVSupportingWallsItemsInfo

    /// <summary>
    /// Collection tagged XV_SUPPORTING_WALLS_ITEMS_INFO. Its children are
    /// XVSupportingWallsItemInfoDoc objects.
    /// </summary>
    public class XVSupportingWallsItemsInfoDoc : XVQuestionSectionItemsInfoDoc
    {
        //------------------------------------------------------------------------
        static private readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("XV_SUPPORTING_WALLS_ITEMS_INFO");

        //------------------------------------------------------------------------
        public XVSupportingWallsItemsInfoDoc()
            : base(TAG_NAME)
        { }

        //------------------------------------------------------------------------
        public XVSupportingWallsItemsInfoDoc([NotNull] XVSupportingWallsItemsInfoDoc peer)
            : base(peer)
        {
        }

        //------------------------------------------------------------------------
        public XVSupportingWallsItemsInfoDoc([NotNull] XactDoc parent)
            : base(parent, TAG_NAME)
        { }

        protected override XMLTag EleTag { get { return TAG_NAME; } }
        /// <summary>
        /// Child factory for the supporting-walls collection, returned through the shared base item
        /// type.
        /// </summary>
        public override XVQuestionSectionItemInfoDoc CreateItemInfoDoc()
        {
            // Creates a new supporting-walls item without a parent; its tag comes from its own
            // static field.
            return new XVSupportingWallsItemInfoDoc();
        }
    }

    #endregion

    #region XVCSFItemInfo

    /// <summary>
    /// Item document tagged XV_CSF_ITEM_INFO and produced by XVCSFItemsInfoDoc.
    /// </summary>
    public class XVCSFItemInfoDoc : XVQuestionSectionItemInfoDoc
    {
        //------------------------------------------------------------------------
        static private readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("XV_CSF_ITEM_INFO");
 
        //------------------------------------------------------------------------
        public XVCSFItemInfoDoc()
            : base(TAG_NAME)
		{ }

        //------------------------------------------------------------------------
        public XVCSFItemInfoDoc([NotNull] XVCSFItemInfoDoc peer)
            : base(peer)
        {
        }

        //------------------------------------------------------------------------
        public XVCSFItemInfoDoc([NotNull] XactDoc parent)
            : base(parent, TAG_NAME)
        { }


        //------------------------------------------------------------------------
		public void Assign([NotNull]XVCSFItemInfoDoc peer)
		{            
			// Forwards the same-type copy to the base Assign.
			base.Assign(peer);
		}

        /// <summary>
        /// Element tag for CSF items, taken from the same static field that the constructors pass
        /// on.
        /// </summary>
        protected override XMLTag EleTag { get { return TAG_NAME; } }

      
    }

    #endregion

    #region XVCSFItemsInfo

    /// <summary>
    /// Collection tagged XV_CSF_ITEMS_INFO whose factory yields CSF items.
    /// </summary>
    public class XVCSFItemsInfoDoc : XVQuestionSectionItemsInfoDoc
    {
        //------------------------------------------------------------------------
        static private readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("XV_CSF_ITEMS_INFO");

        //------------------------------------------------------------------------
        public XVCSFItemsInfoDoc()
            : base(TAG_NAME)
        { }

        //------------------------------------------------------------------------
        public XVCSFItemsInfoDoc([NotNull] XVCSFItemsInfoDoc peer)
            : base(peer)
        {
        }

        //------------------------------------------------------------------------
        public XVCSFItemsInfoDoc([NotNull] XactDoc parent)
            : base(parent, TAG_NAME)
        { }

        protected override XMLTag EleTag { get { return TAG_NAME; } }
        /// <summary>
        /// Overrides the base hook so that new children of this collection are XVCSFItemInfoDoc
        /// instances.
        /// </summary>
        public override XVQuestionSectionItemInfoDoc CreateItemInfoDoc()
        {
            // Returns a fresh XVCSFItemInfoDoc tagged XV_CSF_ITEM_INFO, with no parent set.
            return new XVCSFItemInfoDoc();
        }
    }

    #endregion

 
    #region XVSTFItemInfo

    /// <summary>
    /// Item document tagged XV_STF_ITEM_INFO, made by XVSTFItemsInfoDoc.
    /// </summary>
    public class XVSTFItemInfoDoc : XVQuestionSectionItemInfoDoc
    {
        //------------------------------------------------------------------------
        static private readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("XV_STF_ITEM_INFO");
 
        //------------------------------------------------------------------------
        public XVSTFItemInfoDoc()
            : base(TAG_NAME)
		{ }

        //------------------------------------------------------------------------
        public XVSTFItemInfoDoc([NotNull] XVSTFItemInfoDoc peer)
            : base(peer)
        {
        }

        //------------------------------------------------------------------------
        public XVSTFItemInfoDoc([NotNull] XactDoc parent)
            : base(parent, TAG_NAME)
        { }


        //------------------------------------------------------------------------
		public void Assign([NotNull]XVSTFItemInfoDoc peer)
		{            
			// Copy defers wholly to the base, since this class has no instance fields.
			base.Assign(peer);
		}

        /// <summary>
        /// Reports XV_STF_ITEM_INFO, matching the constructor tag.
        /// </summary>
        protected override XMLTag EleTag { get { return TAG_NAME; } }

      
    }

    #endregion

    #region XVSTFItemsInfo

    /// <summary>
    /// Collection tagged XV_STF_ITEMS_INFO whose children are STF items.
    /// </summary>
    public class XVSTFItemsInfoDoc : XVQuestionSectionItemsInfoDoc
    {
        //------------------------------------------------------------------------
        static private readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("XV_STF_ITEMS_INFO");

        //------------------------------------------------------------------------
        public XVSTFItemsInfoDoc()
            : base(TAG_NAME)
        { }

        //------------------------------------------------------------------------
        public XVSTFItemsInfoDoc([NotNull] XVSTFItemsInfoDoc peer)
            : base(peer)
        {
        }

        //------------------------------------------------------------------------
        public XVSTFItemsInfoDoc([NotNull] XactDoc parent)
            : base(parent, TAG_NAME)
        { }

        protected override XMLTag EleTag { get { return TAG_NAME; } }
        /// <summary>
        /// Child factory that fixes the STF item type for this collection.
        /// </summary>
        public override XVQuestionSectionItemInfoDoc CreateItemInfoDoc()
        {
            // A new parentless XVSTFItemInfoDoc on every call.
            return new XVSTFItemInfoDoc();
        }
    }

    #endregion

    #region XVFEItemInfo

    /// <summary>
    /// Item document tagged XV_FE_ITEM_INFO and created by XVFEItemsInfoDoc.
    /// </summary>
    public class XVFEItemInfoDoc : XVQuestionSectionItemInfoDoc
    {
        //------------------------------------------------------------------------
        static private readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("XV_FE_ITEM_INFO");
 
        //------------------------------------------------------------------------
        public XVFEItemInfoDoc()
            : base(TAG_NAME)
		{ }

        //------------------------------------------------------------------------
        public XVFEItemInfoDoc([NotNull] XVFEItemInfoDoc peer)
            : base(peer)
        {
        }

        //------------------------------------------------------------------------
        public XVFEItemInfoDoc([NotNull] XactDoc parent)
            : base(parent, TAG_NAME)
        { }


        //------------------------------------------------------------------------
		public void Assign([NotNull]XVFEItemInfoDoc peer)
		{            
			// Typed overload that forwards to the base Assign without adding anything.
			base.Assign(peer);
		}

        /// <summary>
        /// Returns XV_FE_ITEM_INFO, the same static tag the constructors use.
        /// </summary>
        protected override XMLTag EleTag { get { return TAG_NAME; } }

      
    }

    #endregion

    #region XVFEItemsInfo

    /// <summary>
    /// Collection tagged XV_FE_ITEMS_INFO that produces FE items.
    /// </summary>
    public class XVFEItemsInfoDoc : XVQuestionSectionItemsInfoDoc
    {
        //------------------------------------------------------------------------
        static private readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("XV_FE_ITEMS_INFO");

        //------------------------------------------------------------------------
        public XVFEItemsInfoDoc()
            : base(TAG_NAME)
        { }

        //------------------------------------------------------------------------
        public XVFEItemsInfoDoc([NotNull] XVFEItemsInfoDoc peer)
            : base(peer)
        {
        }

        //------------------------------------------------------------------------
        public XVFEItemsInfoDoc([NotNull] XactDoc parent)
            : base(parent, TAG_NAME)
        { }

        protected override XMLTag EleTag { get { return TAG_NAME; } }
        /// <summary>
        /// Overrides the base factory so that FE collections create XVFEItemInfoDoc children.
        /// </summary>
        public override XVQuestionSectionItemInfoDoc CreateItemInfoDoc()
        {
            // Builds an XVFEItemInfoDoc with its tag but without a parent.
            return new XVFEItemInfoDoc();
        }
    }

    #endregion

   
    #region XVHAItemInfo

    /// <summary>
    /// Item document tagged XV_HA_ITEM_INFO, made by XVHAItemsInfoDoc.
    /// </summary>
    public class XVHAItemInfoDoc : XVQuestionSectionItemInfoDoc
    {
        //------------------------------------------------------------------------
        static private readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("XV_HA_ITEM_INFO");
 
        //------------------------------------------------------------------------
        public XVHAItemInfoDoc()
            : base(TAG_NAME)
		{ }

        //------------------------------------------------------------------------
        public XVHAItemInfoDoc([NotNull] XVHAItemInfoDoc peer)
            : base(peer)
        {
        }

        //------------------------------------------------------------------------
        public XVHAItemInfoDoc([NotNull] XactDoc parent)
            : base(parent, TAG_NAME)
        { }


        //------------------------------------------------------------------------
		public void Assign([NotNull]XVHAItemInfoDoc peer)
		{            
			// Forwards the copy to the base; the parameter type admits only another
			// XVHAItemInfoDoc.
			base.Assign(peer);
		}

        /// <summary>
        /// Element tag for HA items, kept identical to the constructor tag through the shared
        /// static field.
        /// </summary>
        protected override XMLTag EleTag { get { return TAG_NAME; } }

      
    }

    #endregion

    #region XVHAItemsInfo

    /// <summary>
    /// Collection tagged XV_HA_ITEMS_INFO whose children are HA items.
    /// </summary>
    public class XVHAItemsInfoDoc : XVQuestionSectionItemsInfoDoc
    {
        //------------------------------------------------------------------------
        static private readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("XV_HA_ITEMS_INFO");

        //------------------------------------------------------------------------
        public XVHAItemsInfoDoc()
            : base(TAG_NAME)
        { }

        //------------------------------------------------------------------------
        public XVHAItemsInfoDoc([NotNull] XVHAItemsInfoDoc peer)
            : base(peer)
        {
        }

        //------------------------------------------------------------------------
        public XVHAItemsInfoDoc([NotNull] XactDoc parent)
            : base(parent, TAG_NAME)
        { }

        protected override XMLTag EleTag { get { return TAG_NAME; } }
        /// <summary>
        /// Child factory for HA collections, returned through the base item type.
        /// </summary>
        public override XVQuestionSectionItemInfoDoc CreateItemInfoDoc()
        {
            // Returns a distinct, parentless XVHAItemInfoDoc on each call.
            return new XVHAItemInfoDoc();
        }
    }

    #endregion

    #region XVACItemInfo

    /// <summary>
    /// Item document tagged XV_AC_ITEM_INFO and produced by XVACItemsInfoDoc.
    /// </summary>
    public class XVACItemInfoDoc : XVQuestionSectionItemInfoDoc
    {
        //------------------------------------------------------------------------
        static private readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("XV_AC_ITEM_INFO");
 
        //------------------------------------------------------------------------
        public XVACItemInfoDoc()
            : base(TAG_NAME)
		{ }

        //------------------------------------------------------------------------
        public XVACItemInfoDoc([NotNull] XVACItemInfoDoc peer)
            : base(peer)
        {
        }

        //------------------------------------------------------------------------
        public XVACItemInfoDoc([NotNull] XactDoc parent)
            : base(parent, TAG_NAME)
        { }


        //------------------------------------------------------------------------
		public void Assign([NotNull]XVACItemInfoDoc peer)
		{            
			// Copies through the base only, because there is no state of its own.
			base.Assign(peer);
		}

        /// <summary>
        /// Reports XV_AC_ITEM_INFO, consistent with the default and parent constructors.
        /// </summary>
        protected override XMLTag EleTag { get { return TAG_NAME; } }

      
    }

    #endregion

    #region XVACItemsInfo

    /// <summary>
    /// Collection tagged XV_AC_ITEMS_INFO that builds AC items.
    /// </summary>
    public class XVACItemsInfoDoc : XVQuestionSectionItemsInfoDoc
    {
        //------------------------------------------------------------------------
        static private readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("XV_AC_ITEMS_INFO");

        //------------------------------------------------------------------------
        public XVACItemsInfoDoc()
            : base(TAG_NAME)
        { }

        //------------------------------------------------------------------------
        public XVACItemsInfoDoc([NotNull] XVACItemsInfoDoc peer)
            : base(peer)
        {
        }

        //------------------------------------------------------------------------
        public XVACItemsInfoDoc([NotNull] XactDoc parent)
            : base(parent, TAG_NAME)
        { }

        protected override XMLTag EleTag { get { return TAG_NAME; } }
        /// <summary>
        /// Overrides the factory so that children of an AC collection are XVACItemInfoDoc
        /// instances.
        /// </summary>
        public override XVQuestionSectionItemInfoDoc CreateItemInfoDoc()
        {
            // New XVACItemInfoDoc tagged XV_AC_ITEM_INFO, with no parent until the caller places
            // it.
            return new XVACItemInfoDoc();
        }
    }

    #endregion

    #region XVHCItemInfo

    /// <summary>
    /// Item document tagged XV_HC_ITEM_INFO and created by XVHCItemsInfoDoc. It is distinct from
    /// the HA pair despite the similar name.
    /// </summary>
    public class XVHCItemInfoDoc : XVQuestionSectionItemInfoDoc
    {
        //------------------------------------------------------------------------
        static private readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("XV_HC_ITEM_INFO");
 
        //------------------------------------------------------------------------
        public XVHCItemInfoDoc()
            : base(TAG_NAME)
		{ }

        //------------------------------------------------------------------------
        public XVHCItemInfoDoc([NotNull] XVHCItemInfoDoc peer)
            : base(peer)
        {
        }

        //------------------------------------------------------------------------
        public XVHCItemInfoDoc([NotNull] XactDoc parent)
            : base(parent, TAG_NAME)
        { }


        //------------------------------------------------------------------------
		public void Assign([NotNull]XVHCItemInfoDoc peer)
		{            
			// Forwards the same-type copy to the base Assign.
			base.Assign(peer);
		}

        /// <summary>
        /// Returns XV_HC_ITEM_INFO from the static field the constructors also use.
        /// </summary>
        protected override XMLTag EleTag { get { return TAG_NAME; } }

      
    }

    #endregion

    #region XVHCItemsInfo

    /// <summary>
    /// Collection tagged XV_HC_ITEMS_INFO whose factory yields HC items.
    /// </summary>
    public class XVHCItemsInfoDoc : XVQuestionSectionItemsInfoDoc
    {
        //------------------------------------------------------------------------
        static private readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("XV_HC_ITEMS_INFO");

        //------------------------------------------------------------------------
        public XVHCItemsInfoDoc()
            : base(TAG_NAME)
        { }

        //------------------------------------------------------------------------
        public XVHCItemsInfoDoc([NotNull] XVHCItemsInfoDoc peer)
            : base(peer)
        {
        }

        //------------------------------------------------------------------------
        public XVHCItemsInfoDoc([NotNull] XactDoc parent)
            : base(parent, TAG_NAME)
        { }

        protected override XMLTag EleTag { get { return TAG_NAME; } }
        /// <summary>
        /// Supplies the HC item class as the concrete child type for this collection.
        /// </summary>
        public override XVQuestionSectionItemInfoDoc CreateItemInfoDoc()
        {
            // Each call returns a new parentless XVHCItemInfoDoc.
            return new XVHCItemInfoDoc();
        }
    }

    #endregion
    #region XVFPItemInfo

    /// <summary>
    /// Item document tagged XV_FP_ITEM_INFO, made by XVFPItemsInfoDoc. This is the last item class
    /// in the file and has the same shape as the others.
    /// </summary>
    public class XVFPItemInfoDoc : XVQuestionSectionItemInfoDoc
    {
        //------------------------------------------------------------------------
        static private readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("XV_FP_ITEM_INFO");
 
        //------------------------------------------------------------------------
        public XVFPItemInfoDoc()
            : base(TAG_NAME)
		{ }

        //------------------------------------------------------------------------
        public XVFPItemInfoDoc([NotNull] XVFPItemInfoDoc peer)
            : base(peer)
        {
        }

        //------------------------------------------------------------------------
        public XVFPItemInfoDoc([NotNull] XactDoc parent)
            : base(parent, TAG_NAME)
        { }


        //------------------------------------------------------------------------
		public void Assign([NotNull]XVFPItemInfoDoc peer)
		{            
			// Defers the copy wholly to the base; the overload accepts only another
			// XVFPItemInfoDoc.
			base.Assign(peer);
		}

        /// <summary>
        /// Element tag for FP items, matching the tag passed in the default and parent
        /// constructors.
        /// </summary>
        protected override XMLTag EleTag { get { return TAG_NAME; } }

      
    }

    #endregion

    #region XVFPItemsInfo

    /// <summary>
    /// Collection tagged XV_FP_ITEMS_INFO, the last pair in the file, whose children are FP items.
    /// </summary>
    public class XVFPItemsInfoDoc : XVQuestionSectionItemsInfoDoc
    {
        //------------------------------------------------------------------------
        static private readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("XV_FP_ITEMS_INFO");

        //------------------------------------------------------------------------
        public XVFPItemsInfoDoc()
            : base(TAG_NAME)
        { }

        //------------------------------------------------------------------------
        public XVFPItemsInfoDoc([NotNull] XVFPItemsInfoDoc peer)
            : base(peer)
        {
        }

        //------------------------------------------------------------------------
        public XVFPItemsInfoDoc([NotNull] XactDoc parent)
            : base(parent, TAG_NAME)
        { }

        /// <summary>
        /// Reports this collection's own tag, XV_FP_ITEMS_INFO, not the item tag.
        /// </summary>
        protected override XMLTag EleTag { get { return TAG_NAME; } }
        /// <summary>
        /// Overrides the base child factory so that FP collections create FP items.
        /// </summary>
        public override XVQuestionSectionItemInfoDoc CreateItemInfoDoc()
        {
            // Returns a fresh XVFPItemInfoDoc tagged XV_FP_ITEM_INFO and without a parent. As with
            // every factory here, a mismatched class would give the collection children with the
            // wrong tag.
            return new XVFPItemInfoDoc();
        }
    }

    #endregion

}
