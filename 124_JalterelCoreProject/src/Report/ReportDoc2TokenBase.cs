using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using System.ComponentModel;

using Jalterel.Core.Project.Busi;
using Jalterel.Core.ResourceStrings.Report;

namespace Jalterel.Core.Project.Report
{
    /// <summary>
    /// Base of every report-template node; the XmlInclude attributes let XmlSerializer handle the
    /// derived token and section types through this base type.
    /// </summary>
    [XmlInclude(typeof(ReportDoc2Token))]
    [XmlInclude(typeof(ReportDoc2Section))]
    public abstract class ReportDoc2TokenBase
    {
        #region Defaults

        /// <summary>
        /// Every string field backs a property that returns "" when the field is null, so callers
        /// and the merge logic compare against "" and never need a null check.
        /// </summary>
        private string _widthOrientations;
        private string _name;
        private string _description;
        private string _currentValue;
        private string _topOrientations;
        private string _leftOrientations;
        private string _profile;
        private string _font;
        private string _dataPath;
        private string _printOnlyIf;
        private string _featureFlag;
        private string _help;
        #endregion Defaults
        /// <summary>
        /// Object type.
        /// </summary>
        [XmlIgnore]
        public abstract ReportDoc2Type ObjectType
        {
            // Implemented by each derived type; IsToken, IsSection, IsNotes, IsTemplate and
            // IsDesigner all compare against this value.
            get;
        }
        /// <summary>
        /// Constructor.
        /// </summary>
        protected ReportDoc2TokenBase()
        {
            // Children is passed this node as owner; Parent is never assigned in this file.
            Children = new ReportDoc2List<ReportDoc2TokenBase>(this);
        }
        #region PACKAGE-LEVEL BASE FIELDS

        /// <summary>
        /// Height of the token which identifies how many bodyrows high the token are.
        /// </summary>
        [XmlAttribute("Height")]
        [DefaultValue(0)]
        public Single Height { get; set; }

        /// <summary>
        /// Width of the token.
        /// </summary>
        [XmlAttribute("Width")]
        [DefaultValue("")]
        public String WidthOrientations
        {
            get { return _widthOrientations ?? ""; }
            set { _widthOrientations = value; }
        }

        /// <summary>
        /// Name of the token.
        /// </summary>
        [XmlAttribute("Name")]
        [DefaultValue("")]
        public String Name
        {
            get { return _name ?? ""; }
            set { _name = value; }
        }

        /// <summary>
        /// Description of the token.
        /// </summary>
        [XmlAttribute("Desc")]
        [DefaultValue("")]
        public String Description
        {
            get { return _description ?? ""; }
            set { _description = value; }
        }

        /// <summary>
        /// Id of the token which is a UID assigned by the developer.
        /// </summary>
        [XmlAttribute("K")]
        [DefaultValue(0)]
        public Int32 Key { get; set; }

        /// <summary>
        /// The default value of the token if one has been provided.
        /// </summary>
        [XmlAttribute("V")]
        [DefaultValue("")]
        public String CurrentValue
        {
            get { return _currentValue ?? ""; }
            set { _currentValue = value; }
        }

        /// <summary>
        /// Column mappings for the top row within Stacks if applicable.
        /// </summary>
        [XmlAttribute("Top")]
        [DefaultValue("")]
        public String TopOrientations
        {
            get { return _topOrientations ?? ""; }
            set { _topOrientations = value; }
        }

        /// <summary>
        /// Column mappings for the left row within Stacks if applicable.
        /// </summary>
        [XmlAttribute("Left")]
        [DefaultValue("")]
        public String LeftOrientations
        {
            get { return _leftOrientations ?? ""; }
            set { _leftOrientations = value; }
        }

        /// <summary>
        /// Dock to right.
        /// </summary>
        [XmlIgnore]
        public Boolean DockToRight { get; set; }
        /// <summary>
        /// Booleans go to XML as 0 or 1 under a separate property; with DefaultValue(0), a false
        /// value writes no attribute and a missing attribute reads back as false.
        /// </summary>
        [XmlAttribute("DOCKRIGHT")]
        [DefaultValue(0)]
        public Int32 XmlDockToRight
        {
            get { return DockToRight ? 1 : 0; }
            // Any nonzero number, not only 1, reads as true.
            set { DockToRight = (value == 0 ? false : true); }
        }

        /// <summary>
        /// Profile.
        /// </summary>
        [XmlAttribute("Profile")]
        [DefaultValue("")]
        public String Profile
        {
            get { return _profile ?? ""; }
            set { _profile = value; }
        }

        /// <summary>
        /// Indicates the Default state based on which the profile values should be set.
        /// </summary>
        [XmlIgnore]
        public Boolean Default { get; set; }
        [XmlAttribute("Default")]
        [DefaultValue(0)]
        public Int32 XmlDefault
        {
            get { return Default ? 1 : 0; }
            set { Default = (value == 0 ? false : true); }
        }

        /// <summary>
        /// HTML compatible font specification (XSLT only).
        /// </summary>
        [XmlAttribute("Font")]
        [DefaultValue("")]
        public String Font
        {
            get { return _font ?? ""; }
            set { _font = value; }
        }

        /// <summary>
        /// Indicates whether the token is iterative.
        /// If iterative is true, the token contains a iterative 
        /// "origin of X" property where X = path.
        /// </summary>
        [XmlIgnore]
        public Boolean IsIterative { get; set; }
        [XmlAttribute("Iterative")]
        [DefaultValue(0)]
        public Int32 XmlIsIterative
        {
            get { return IsIterative ? 1 : 0; }
            set { IsIterative = (value == 0 ? false : true); }
        }

        /// <summary>
        /// XML data path.
        /// </summary>
        [XmlAttribute("DataPath")]
        [DefaultValue("")]
        public String DataPath
        {
            get { return _dataPath ?? ""; }
            set { _dataPath = value; }
        }

        /// <summary>
        /// Group id.
        /// </summary>
        [XmlAttribute("GroupID")]
        [DefaultValue(0)]
        public Int32 GroupID { get; set; }

        /// <summary>
        /// Indicates whether the token is to print or not.
        /// </summary>
        [XmlAttribute("PrintOnlyIf")]
        [DefaultValue("")]
        public String PrintOnlyIf
        {
            get { return _printOnlyIf ?? ""; }
            set { _printOnlyIf = value; }
        }

        /// <summary>
        /// Default for visible is true, so an empty value in the XML file is True.
        /// Indicates whether the token should show up in the Report Designer.
        /// </summary>
        [XmlIgnore]
        public Boolean NotShowOnUI { get; set; }
        /// <summary>
        /// A missing NoShow attribute reads as 0, so a node shows in the designer unless it is
        /// marked 1.
        /// </summary>
        [XmlAttribute("NoShow")]
        [DefaultValue(0)]
        public Int32 XmlNotShowOnUI
        {
            get { return NotShowOnUI ? 1 : 0; }
            set { NotShowOnUI = (value == 0 ? false : true); }
        }

        /// <summary>
        /// Indicates whether the token is visible in the default report style.
        /// </summary>
        [XmlIgnore]
        public Boolean NotVisibleOnDef { get; set; }
        [XmlAttribute("notVisibleOnDef")]
        [DefaultValue(0)]
        public Int32 XmlNotVisibleOnDef
        {
            get { return NotVisibleOnDef ? 1 : 0; }
            set { NotVisibleOnDef = (value == 0 ? false : true); }
        }

        /// <summary>
        /// DCS-65683: XML tag, which will save the feature flag value set by the user.
        /// </summary>
        [XmlAttribute("FeatureFlag")]
        [DefaultValue("")]
        public String FeatureFlag
        {
            get { return _featureFlag ?? ""; }
            set { _featureFlag = value; }
        }

        /// <summary>
        /// DCS-65683: If set to "1" then this section/token displays only if the section/token name used in "FeatureFlag" tag is available.
        /// This tag will come as "1", if user sets "Show if FeatureFlag is available - Yes".
        /// If this section/token or its parent section has a feature flag set to 1, that section and all its child sections/tokens are visible in the report designer.
        /// </summary>
        [XmlIgnore]
        public Boolean? ShowIfFeatureFlagIsAvailable { get; set; }
        /// <summary>
        /// This is a tri-state flag: "" means not set (null), "0" means false and "1" means true,
        /// so an unset value can be told apart from an explicit false.
        /// </summary>
        [XmlAttribute("ShowIfFeatureFlagIsAvailable")]
        [DefaultValue("")]
        public String XmlShowIfFeatureFlagIsAvailable
        {
            get { return ShowIfFeatureFlagIsAvailable == null ? "" : ShowIfFeatureFlagIsAvailable.Value == false ? "0" : "1"; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    ShowIfFeatureFlagIsAvailable = null;
                else
                {
                    int parsed;
                    // Text that is not a number becomes false, not null; only null or empty text
                    // gives null.
                    if (!Int32.TryParse(value, out parsed)) parsed = 0;
                    ShowIfFeatureFlagIsAvailable = (parsed == 0 ? false : true);
                }
            }
        }

        /// <summary>
        /// Indicates whether a token is to appear for variation reports only.
        /// Not part of V-date specification.
        /// </summary>
        [XmlIgnore]
        public Boolean IsVariation { get; set; }
        [XmlAttribute("IsVariation")]
        [DefaultValue(0)]
        public Int32 XmlIsVariation
        {
            get { return IsVariation ? 1 : 0; }
            set { IsVariation = (value == 0 ? false : true); }
        }

        /// <summary>
        /// Help.
        /// </summary>
        [XmlAttribute("Help")]
        [DefaultValue("")]
        public String Help
        {
            get { return _help ?? ""; }
            set { _help = value; }
        }

        /// <summary>
        /// Indicates whether a token is to appear for project comparison reports only.
        /// </summary>
        [XmlIgnore]
        public Boolean IsProjectComparison { get; set; }
        /// <seealso cref="IsProjectComparison"/>
        [XmlAttribute("IsProjComp")]
        [DefaultValue(0)]
        public Int32 XmlIsProjectComparison
        {
            get { return IsProjectComparison ? 1 : 0; }
            set { IsProjectComparison = (value == 0 ? false : true); }
        }
        #endregion PACKAGE-LEVEL BASE FIELDS

        #region PACKAGE-LEVEL METHODS

        /// <summary>
        /// Call before serializing, because XmlSerializer writes XmlChildren and not Children. This
        /// copies the tree into XmlChildren one level at a time, recursing into each child.
        /// </summary>
        public void BeforeSerialize()
        {
            XmlChildren = Children.ToList();
            foreach (var child in Children)
            {
                child.BeforeSerialize();
            }
        }

        /// <summary>
        /// Call after deserializing to rebuild Children from XmlChildren, from the top down. Each
        /// call adds to Children without clearing it, so a second call on the same node adds the
        /// children twice.
        /// </summary>
        public void AfterDeserialize()
        {
            // A node read without child elements may have XmlChildren null or empty; nothing is
            // added in that case.
            if ((XmlChildren != null) && (XmlChildren.Count > 0))
            {
                foreach (var child in XmlChildren)
                {
                    Children.Add(child);
                    child.AfterDeserialize();
                }
            }
        }

        #endregion PACKAGE-LEVEL METHODS

        #region PRIVATE FIELDS

        /// <summary>
        /// Parent of this token.
        /// </summary>
        [XmlIgnore]
        public ReportDoc2TokenBase Parent { get; set; }

        /// <summary>
        /// Child tokens.
        /// </summary>
        [XmlIgnore]
        public IList<ReportDoc2TokenBase> Children { get; set; }

        /// <summary>
        /// Actual serialized tokens
        /// </summary>
        /// <remarks>Before you serialize, copy tokens to serialized list; after deserialization, copy from serialized list to tokens</remarks>
        [XmlElement(typeof(ReportDoc2Notes))]
        [XmlElement(typeof(ReportDoc2Token))]
        [XmlElement(typeof(ReportDoc2Section))]
        public List<ReportDoc2TokenBase> XmlChildren { get; set; }

        #endregion PRIVATE FIELDS

        #region METHODS

        /// <summary>
        /// Clone all children of this token to the target.
        /// </summary>
        /// <param name="target">Target.</param>
        public void CloneChildrenTo(ReportDoc2TokenBase target)
        {
            // Any existing children of the target are removed first, so its subtree ends up
            // matching this one.
            target.Children.Clear();
            foreach (var child in Children)
            {
                // Activator.CreateInstance needs a public parameterless constructor on each
                // concrete child type; it throws if one is missing.
                var instance = (ReportDoc2TokenBase)Activator.CreateInstance(child.GetType());
                child.CloneAttributesTo(instance);
                target.Children.Add(instance);
                // The copy is attached to the target before its own children are filled in, so a
                // nested copy is already in the tree when its subtree is built.
                child.CloneChildrenTo(instance);
            }
        }

        /// <summary>
        /// Clone all attributes of this token to the target.
        /// </summary>
        /// <param name="target">Target.</param>
        public void CloneAttributesTo(ReportDoc2TokenBase target)
        {
            // Each type-specific clone runs only when the source and target are the same kind;
            // otherwise only the base attributes are copied.
            if (this is ReportDoc2 && target is ReportDoc2)
                ((ReportDoc2)this).CloneReportAttributesTo((ReportDoc2)target);
            else if (this is ReportDoc2Token && target is ReportDoc2Token)
                ((ReportDoc2Token)this).CloneTokenAttributesTo((ReportDoc2Token)target);
            else if (this is ReportDoc2Section && target is ReportDoc2Section)
                ((ReportDoc2Section)this).CloneSectionAttributesTo((ReportDoc2Section)target);
            else if (this is ReportDoc2Notes && target is ReportDoc2Notes)
                ((ReportDoc2Notes)this).CloneNotesAttributesTo((ReportDoc2Notes)target);
            else
                CloneBaseAttributesTo(target);
        }

        /// <summary>
        /// Clone all attributes of this token's base to the target.
        /// </summary>
        /// <param name="target">Target.</param>
        protected void CloneBaseAttributesTo(ReportDoc2TokenBase target)
        {
            //These 4 KEY ones HAVE to be implemented for V1 for the Report-Designer
            //to work properly
            target.Name = Name;
            // Every base attribute is copied, including empty and false values, so the target
            // becomes an exact copy. AddBaseAttributesTo is the merging variant.
            target.Description = Description;
            target.Key = Key;
            target.CurrentValue = CurrentValue;
            target.TopOrientations = TopOrientations;
            target.WidthOrientations = WidthOrientations;
            target.LeftOrientations = LeftOrientations;
            target.DockToRight = DockToRight;
            target.Profile = Profile;
            target.Default = Default;
            target.Height = Height;
            target.Font = Font;
            target.IsIterative = IsIterative;
            target.DataPath = DataPath;
            target.GroupID = GroupID;
            target.PrintOnlyIf = PrintOnlyIf;
            target.NotShowOnUI = NotShowOnUI;
            target.NotVisibleOnDef = NotVisibleOnDef;
            target.IsVariation = IsVariation;
            target.Help = Help;
            target.IsProjectComparison = IsProjectComparison;
            target.FeatureFlag = FeatureFlag;
            target.ShowIfFeatureFlagIsAvailable = ShowIfFeatureFlagIsAvailable;
        }

        /// <summary>
        /// Add all attributes of this token to the target.
        /// </summary>
        /// <param name="target">Target.</param>
        public void AddAttributesTo(ReportDoc2TokenBase target)
        {
            // There is no ReportDoc2Token branch here, so tokens merge only their base attributes
            // through the fallback.
            if (this is ReportDoc2 && target is ReportDoc2)
                ((ReportDoc2)this).AddReportAttributesTo((ReportDoc2)target);
            else if (this is ReportDoc2Section && target is ReportDoc2Section)
                ((ReportDoc2Section)this).AddSectionAttributesTo((ReportDoc2Section)target);            
            else if (this is ReportDoc2Notes && target is ReportDoc2Notes)
                ((ReportDoc2Notes)this).AddNotesAttributesTo((ReportDoc2Notes)target);
            else
                AddBaseAttributesTo(target);
        }

        /// <summary>
        /// Add all attributes of this token's base to the target.
        /// </summary>
        /// <param name="target">Target.</param>
        protected void AddBaseAttributesTo(ReportDoc2TokenBase target)
        {
            // Merge rule: an empty string, zero or false in the source leaves the target's value
            // as it is. This means a merge can set a flag but can never clear one.
            if (Name != "")
                target.Name = Name;

            if (Description != "")
                target.Description = Description;

            if (Key != 0)
                target.Key = Key;

            if (CurrentValue != "")
                target.CurrentValue = CurrentValue;

            if (TopOrientations != "")
                target.TopOrientations = TopOrientations;

            if (WidthOrientations != "")
                target.WidthOrientations = WidthOrientations;

            if (LeftOrientations != "")
                target.LeftOrientations = LeftOrientations;

            if (DockToRight)
                target.DockToRight = DockToRight;

            if (Profile != "")
                target.Profile = Profile;

            if (Default)
                target.Default = Default;

            // A Height of exactly 0 counts as unset; any other value, even a negative one,
            // overwrites the target.
            if (Height != 0.0f)
                target.Height = Height;

            if (Font != "")
                target.Font = Font;

            if (IsIterative)
                target.IsIterative = IsIterative;

            if (DataPath != "")
                target.DataPath = DataPath;

            if (GroupID != 0)
                target.GroupID = GroupID;

            if (PrintOnlyIf != "")
                target.PrintOnlyIf = PrintOnlyIf;

            if (NotShowOnUI)
                target.NotShowOnUI = NotShowOnUI;

            if (NotVisibleOnDef)
                target.NotVisibleOnDef = NotVisibleOnDef;

            if (IsVariation)
                target.IsVariation = IsVariation;
                
            if (Help != "")
                target.Help = Help;
            
            if (IsProjectComparison)
                target.IsProjectComparison = IsProjectComparison;

            if (FeatureFlag != "")
                target.FeatureFlag = FeatureFlag;

            // Here null is the "unset" state, so an explicit false from the source still
            // overwrites the target.
            if (ShowIfFeatureFlagIsAvailable != null)
                target.ShowIfFeatureFlagIsAvailable = ShowIfFeatureFlagIsAvailable;
        }

        /// <summary>
        /// Retrieves the XML name.
        /// </summary>
        /// <returns>XML name.</returns>
        public string GetTypeXmlName()
        {
            // ReportDoc2Designer is tested before ReportDoc2, so it must be a more specific type;
            // swapping these checks would return TEMPLATE for designers.
            if (this is ReportDoc2Designer)
                return "DESIGNER";
            if (this is ReportDoc2)
                return ReportDocConstants.NAME_TAG_TEMPLATE;
            if (this is ReportDoc2Token)
                return ReportDocConstants.NAME_TAG_TOKEN;
            if (this is ReportDoc2Section)
                return ReportDocConstants.NAME_TAG_SECTION;
            if (this is ReportDoc2Notes)
                return "EXT_NOTES";

            //Default case
            return "";
        }

        /// <summary>
        /// Retrieves whether this instance is a token.
        /// </summary>
        /// <returns>Whether this instance is a token.</returns>
        public Boolean IsToken()
        {
            return (ObjectType == ReportDoc2Type.Token);
        }

        /// <summary>
        /// Retrieves whether this instance is a section.
        /// </summary>
        /// <returns>Whether this instance is a section.</returns>
        public Boolean IsSection()
        {
            return (ObjectType == ReportDoc2Type.Section);
        }

        /// <summary>
        /// Retrieves whether this instance is a notes section.
        /// </summary>
        /// <returns>Whether this instance is a notes section.</returns>
        public bool IsNotes()
        {
            return (ObjectType == ReportDoc2Type.Notes);
        }

        /// <summary>
        /// Retrieves whether this instance is a report.
        /// </summary>
        /// <returns>Whether this instance is a report.</returns>
        public bool IsTemplate()
        {
            return (ObjectType == ReportDoc2Type.ReportTemplate);
        }

        /// <summary>
        /// Retrieves whether this instance is a report designer.
        /// </summary>
        /// <returns>Whether this instance is a report designer.</returns>
        public bool IsDesigner()
        {
            return (ObjectType == ReportDoc2Type.ReportDesigner);
        }

        #endregion METHODS
    }
}
