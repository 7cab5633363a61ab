/*
 * Wraps price-list documents (header, item, activity and assembly records) in DocView subclasses,
 * each of which supplies a key, a byte form and a delimited readable string. Header and item views
 * hold activity children: they add, remove, find and step through activity views by passing the
 * wrapped activity document to their own document. Each view either wraps a given document
 * directly or is built from another view, as a full clone or a top-level-only copy. The typed
 * subclasses add no behaviour; each only fixes the PLDataType handed to the base.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Core.Data;
using Core.Sys;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Interface.ITables;
using static Ixrerio.Busi.PLData.PlDocView;

namespace Ixrerio.Busi.PLData
{
    [ClassCertified(NoMonetaryCalculations = true)]
    public class ActDocView : DocView
    {
        /// <summary>
        /// The activity document this view reads and writes. The first constructor stores the
        /// caller's object itself, so changes made through this view show in that object.
        /// </summary>
        [NotNull]
        internal ItemActivityDoc _doc;

        internal ActDocView(PLDataType dataType, [NotNull] ItemActivityDoc doc)
            : base(dataType, false)
        {
            _doc = doc;
        }

        /// <summary>
        /// With deepCopy the whole document is cloned through its copy constructor. Otherwise a
        /// fresh document is filled by AssignTopLevelOnly from the source. In both cases the new
        /// view holds a different document object from the source view, and deepCopy is also passed
        /// to the base.
        /// </summary>
        internal ActDocView(PLDataType dataType, [NotNull] ActDocView view, bool deepCopy)
            : base(dataType, deepCopy)
        {
            if (deepCopy)
                _doc = new ItemActivityDoc(view._doc);
            else
            {
                _doc = new ItemActivityDoc();
                _doc.AssignTopLevelOnly(view._doc);
            }
        }

        /// <summary>
        /// Activity views are keyed by the activity code alone, unlike header views (Name) and item
        /// views (category plus selector).
        /// </summary>
        public override string Key()
        {
            return _doc.Act;
        }

        /// <summary>
        /// Delegates to the document's own Save with the flag false, so the byte form is whatever
        /// that Save produces.
        /// </summary>
        public override void XmlString(out byte[] xml)
        {
            _doc.Save(out xml, false);
        }

        /// <summary>
        /// Builds label:value pairs joined by the inherited FieldDelimiter, with no delimiter
        /// before the first pair. Booleans concatenate as True or False, giving for example
        /// "Act:X", then the delimiter, then "NotUsed:False".
        /// </summary>
        public override string ReadableString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("Act:"+_doc.Act);
            sb.Append(FieldDelimiter + "NotUsed:" + _doc.NotUsed);
            sb.Append(FieldDelimiter + "PhaseIsDefault:" + _doc.PhaseIsDefault);
            sb.Append(FieldDelimiter + "Phase:" + _doc.PhaseID);
            sb.Append(FieldDelimiter + "DefIncludes:" + _doc.DefinitionIncluded);
            sb.Append(FieldDelimiter + "DefExcludes:" + _doc.DefinitionExcluded);
            sb.Append(FieldDelimiter + "DefQuality:" + _doc.DefinitionQuality);
            sb.Append(FieldDelimiter + "DefReference:" + _doc.DefinitionReference);
            sb.Append(FieldDelimiter + "DefGreen:" + _doc.DefinitionGreen);
            sb.Append(FieldDelimiter + "DefNotes:" + _doc.DefinitionNotes);
            sb.Append(FieldDelimiter + "MatCS:" + _doc.MaterialCS);
            sb.Append(FieldDelimiter + "MatNCS:" + _doc.MaterialNCS);
            sb.Append(FieldDelimiter + "LabBase:" + _doc.LaborBase);
            sb.Append(FieldDelimiter + "LabMarkup:" + _doc.LaborMarkup);
            sb.Append(FieldDelimiter + "Equ:" + _doc.Equipment);
            sb.Append(FieldDelimiter + "MarketCond:" + _doc.MarketConditions);

            return sb.ToString();
        }
    }

    [ClassCertified(NoMonetaryCalculations = true)]
    public class HdrDocView : DocView
    {
        /// <summary>
        /// The wrapped header document, which also holds the header's activity documents that
        /// AddHdrAct and DeleteHdrAct change.
        /// </summary>
        [NotNull]
        internal HeaderDoc _doc;

        internal HdrDocView([NotNull] HeaderDoc doc)
            : base(PLDataType.Hdr, false)
        {
            _doc = doc;
        }

        /// <summary>
        /// Same copy rule as ActDocView: a full clone with deepCopy, otherwise a new HeaderDoc
        /// filled by AssignTopLevelOnly.
        /// </summary>
        internal HdrDocView([NotNull] HdrDocView view, bool deepCopy)
            : base(PLDataType.Hdr, deepCopy)
        {
            if (deepCopy)
                _doc = new HeaderDoc(view._doc);
            else
            {
                _doc = new HeaderDoc();
                _doc.AssignTopLevelOnly(view._doc);
            }
        }

        /// <summary>
        /// Adds the child view's document object itself, not a copy, and always returns true.
        /// </summary>
        internal Boolean AddHdrAct([NotNull] HdrActDocView view)
        {
            _doc.Add(view._doc);
            return true;
        }

        internal Boolean DeleteHdrAct([NotNull] HdrActDocView view)
        {
            _doc.Remove(view._doc);
            return true;
        }

        /// <summary>
        /// On a match, wraps the found document in a new view. Each call returns a new view object,
        /// so two lookups of the same activity are not reference-equal. Returns null when Get finds
        /// nothing.
        /// </summary>
        internal HdrActDocView GetHdrAct(String act)
        {
            ItemActivityDoc doc;

            if (_doc.Get(act, out doc))
                return new HdrActDocView(doc);
            return null;
        }

        /// <summary>
        /// Needs a current view to step from; unlike GetNextItmAct there is no null case that
        /// starts from the first activity. Returns null when GetNext reports no further activity.
        /// </summary>
        internal HdrActDocView GetNextHdrAct([NotNull] HdrActDocView view)
        {
            ItemActivityDoc doc;
            if (_doc.GetNext(view._doc, out doc))
                return new HdrActDocView(doc);
            return null;
        }

        public override string Key()
        {
            return _doc.Name;
        }

        public override void XmlString(out byte[] xml)
        {
            _doc.Save(out xml, false);
        }

        public override string ReadableString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("Name:" + _doc.Name);
            sb.Append(FieldDelimiter + "Cat:" + _doc.Category);
            sb.Append(FieldDelimiter + "Sel:" + _doc.Selector);
            sb.Append(FieldDelimiter + "DefAct:" + _doc.DefaultActivity);
            sb.Append(FieldDelimiter + "Desc:" + _doc.Description);
            sb.Append(FieldDelimiter + "TaxableIsDefault:" + _doc.TaxableIsDefault);
            sb.Append(FieldDelimiter + "Taxable:" + _doc.Taxable);
            sb.Append(FieldDelimiter + "OPableIsDefault:" + _doc.OPableIsDefault);
            sb.Append(FieldDelimiter + "OPable:" + _doc.OPable);
            sb.Append(FieldDelimiter + "CoverageIsDefault:" + _doc.CoverageIsDefault);
            sb.Append(FieldDelimiter + "CoverageUsage:" + _doc.Coverage);
            sb.Append(FieldDelimiter + "Calc:" + _doc.Calculation);
            sb.Append(FieldDelimiter + "Unit:" + _doc.Unit);
            sb.Append(FieldDelimiter + "DefNotes:" + _doc.DefinitionNotes);
            sb.Append(FieldDelimiter + "DefinitionGraphic:" + _doc.DefinitionGraphic);

            return sb.ToString();
        }
        /// <summary>
        /// Builds the same category-plus-selector code that ItmDocView.Key returns, from the
        /// header's own Category and Selector.
        /// </summary>
        internal String Item
        {
            get { return Core.Data.Item.BuildCode(_doc.Category, _doc.Selector); }
        }
    }

    [ClassCertified(NoMonetaryCalculations = true)]
    public class HdrActDocView : ActDocView
    {
        /// <summary>
        /// Fixes the data type as HdrAct; the wrapped document is stored, not copied.
        /// </summary>
        internal HdrActDocView([NotNull] ItemActivityDoc doc)
            : base(PLDataType.HdrAct, doc)
        {

        }

        /// <summary>
        /// Accepts any ActDocView, so an item activity view can be copied into a header activity
        /// view.
        /// </summary>
        internal HdrActDocView([NotNull] ActDocView view, bool deepCopy)
            : base(PLDataType.HdrAct, view, deepCopy)
        {

        }
    }

    [ClassCertified(NoMonetaryCalculations = true)]
    public class AsmDocView : DocView
    {
        /// <summary>
        /// The assembly row shown by this view. Its component field is the view's key.
        /// </summary>
        internal AssemblyContents _asm;
        internal AsmDocView(PLDataType dataType, AssemblyContents asm)
            : base(dataType, false)
        {
            _asm = asm;
        }

        /// <summary>
        /// deepCopy reaches only the base; _asm is assigned straight from the source view in both
        /// cases.
        /// </summary>
        internal AsmDocView(PLDataType dataType, [NotNull] AsmDocView view, bool deepCopy)
            : base(dataType, deepCopy)
        {
            _asm = view._asm;
        }

        public override string Key()
        {
            return _asm.component;
        }

        /// <summary>
        /// Unlike the other views, the bytes come from ReadableString, one byte per character
        /// through Convert.ToByte. For example, "Cmp:A" gives 67, 109, 112, 58, 65. Convert.ToByte
        /// throws OverflowException for any character above 255.
        /// </summary>
        public override void XmlString(out byte[] xml)
        {
            string str = ReadableString();
            xml = new byte[str.Length];
            for (int i = 0; i < str.Length; i++)
                xml[i] = Convert.ToByte(str[i]);
        }

        /// <summary>
        /// Only the component, the supporting event and the direct yield are written, in that
        /// order.
        /// </summary>
        public override string ReadableString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("Cmp:" + _asm.component);
            sb.Append(FieldDelimiter + "Spt:" + _asm.supportingEvent);
            sb.Append(FieldDelimiter + "DY:" + _asm.directYield);

            return sb.ToString();
        }
    }

    /// <summary>
    /// This and the other assembly view subclasses differ only in the PLDataType passed to
    /// AsmDocView.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class HdrActMatAsmDocView : AsmDocView
    {
        internal HdrActMatAsmDocView(AssemblyContents asm)
            : base(PLDataType.HdrActMatAsm, asm)
        {

        }

        /// <summary>
        /// Takes any AsmDocView, so an assembly view of another type can be rebuilt as
        /// HdrActMatAsm.
        /// </summary>
        internal HdrActMatAsmDocView([NotNull] AsmDocView view, bool deepCopy)
            : base(PLDataType.HdrActMatAsm, view, deepCopy)
        {

        }
    }

    [ClassCertified(NoMonetaryCalculations = true)]
    public class HdrActLabAsmDocView : AsmDocView
    {
        internal HdrActLabAsmDocView(AssemblyContents asm)
            : base(PLDataType.HdrActLabAsm, asm)
        {

        }

        internal HdrActLabAsmDocView([NotNull] AsmDocView view, bool deepCopy)
            : base(PLDataType.HdrActLabAsm, view, deepCopy)
        {

        }
    }

    [ClassCertified(NoMonetaryCalculations = true)]
    public class HdrActEquAsmDocView : AsmDocView
    {
        internal HdrActEquAsmDocView( AssemblyContents asm)
            : base(PLDataType.HdrActEquAsm, asm)
        {

        }

        internal HdrActEquAsmDocView([NotNull] AsmDocView view, bool deepCopy)
            : base(PLDataType.HdrActEquAsm, view, deepCopy)
        {

        }
    }

    [ClassCertified(NoMonetaryCalculations = true)]
    public class ItmDocView : DocView
    {
        /// <summary>
        /// The wrapped item document, holding the item's activity documents.
        /// </summary>
        [NotNull]
        internal ItemDoc _doc;

        internal ItmDocView([NotNull] ItemDoc doc)
            : base(PLDataType.Itm, false)
        {
            _doc = doc;
        }

        /// <summary>
        /// Same clone-or-top-level copy rule as the header and activity views.
        /// </summary>
        internal ItmDocView([NotNull] ItmDocView view, bool deepCopy)
            : base(PLDataType.Itm, deepCopy)
        {
            if (deepCopy)
                _doc = new ItemDoc(view._doc);
            else
            {
                _doc = new ItemDoc();
                _doc.AssignTopLevelOnly(view._doc);
            }
        }

        /// <summary>
        /// Like AddHdrAct, this stores the child view's document object and always returns true.
        /// </summary>
        internal Boolean AddItmAct([NotNull] ItmActDocView view)
        {
            _doc.Add(view._doc);
            return true;
        }

        internal Boolean DeleteItmAct([NotNull] ItmActDocView view)
        {
            _doc.Remove(view._doc);
            return true;
        }

        /// <summary>
        /// Returns a new ItmActDocView for each match, or null when Get finds nothing.
        /// </summary>
        internal ItmActDocView GetItmAct(String act)
        {
            ItemActivityDoc doc;

            if (_doc.Get(act, out doc))
                return new ItmActDocView(doc);
            return null;
        }

        /// <summary>
        /// A null view starts at the first activity through GetFirst; otherwise the method steps
        /// past the given one. To walk every activity, pass null first, then pass each returned
        /// view back in until null comes out. Null is also returned when the item has no
        /// activities.
        /// </summary>
        [CanBeNull]
        internal ItmActDocView GetNextItmAct([CanBeNull] ItmActDocView view)
        {
            ItemActivityDoc doc;

            if (view == null)
            {
                // Get first
                if (_doc.GetFirst(out doc))
                    return new ItmActDocView(doc);
            }

            else
            {
                // Get next
                if (_doc.GetNext(view._doc, out doc))
                    return new ItmActDocView(doc);
            }

            return null;
        }

        /// <summary>
        /// The key is built from the item's Category and Selector with the same code form as
        /// HdrDocView.Item.
        /// </summary>
        public override string Key()
        {
            return Core.Data.Item.BuildCode(_doc.Category,_doc.Selector);
        }

        public override void XmlString(out byte[] xml)
        {
            _doc.Save(out xml, false);
        }

        /// <summary>
        /// Same layout as the header string, but without Name, with ShowPrefix added, and with
        /// Coverage in place of the header's CoverageUsage label.
        /// </summary>
        public override string ReadableString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("Cat:" + _doc.Category);
            sb.Append(FieldDelimiter + "Sel:" + _doc.Selector);
            sb.Append(FieldDelimiter + "DefAct:" + _doc.DefaultActivity);
            sb.Append(FieldDelimiter + "Desc:" + _doc.Description);
            sb.Append(FieldDelimiter + "TaxableIsDefault:" + _doc.TaxableIsDefault);
            sb.Append(FieldDelimiter + "Taxable:" + _doc.Taxable);
            sb.Append(FieldDelimiter + "OPableIsDefault:" + _doc.OPableIsDefault);
            sb.Append(FieldDelimiter + "OPable:" + _doc.OPable);
            sb.Append(FieldDelimiter + "CoverageIsDefault:" + _doc.CoverageIsDefault);
            sb.Append(FieldDelimiter + "Coverage:" + _doc.Coverage);
            sb.Append(FieldDelimiter + "Calc:" + _doc.Calculation);
            sb.Append(FieldDelimiter + "Unit:" + _doc.Unit);
            sb.Append(FieldDelimiter + "ShowPrefix:" + _doc.ShowPrefix);
            sb.Append(FieldDelimiter + "DefNotes:" + _doc.DefinitionNotes);
            sb.Append(FieldDelimiter + "DefinitionGraphic:" + _doc.DefinitionGraphic);

            return sb.ToString();
        }
    }

    [ClassCertified(NoMonetaryCalculations = true)]
    public class ItmActDocView : ActDocView
    {
        internal ItmActDocView([NotNull] ItemActivityDoc doc)
            : base(PLDataType.ItmAct, doc)
        {

        }

        /// <summary>
        /// Accepts any ActDocView, so a header activity view can be copied into an item activity
        /// view tagged ItmAct.
        /// </summary>
        internal ItmActDocView([NotNull] ActDocView view, bool deepCopy)
            : base(PLDataType.ItmAct, view, deepCopy)
        {

        }
    }

    [ClassCertified(NoMonetaryCalculations = true)]
    public class ItmActMatAsmDocView : AsmDocView
    {
        /// <summary>
        /// Item-level assembly views follow the same pattern as the header ones, tagged with the
        /// ItmAct data types.
        /// </summary>
        internal ItmActMatAsmDocView(AssemblyContents asm)
            : base(PLDataType.ItmActMatAsm, asm)
        {

        }

        internal ItmActMatAsmDocView([NotNull] AsmDocView view, bool deepCopy)
            : base(PLDataType.ItmActMatAsm, view, deepCopy)
        {

        }
    }

    [ClassCertified(NoMonetaryCalculations = true)]
    public class ItmActLabAsmDocView : AsmDocView
    {
        internal ItmActLabAsmDocView(AssemblyContents asm)
            : base(PLDataType.ItmActLabAsm, asm)
        {

        }

        internal ItmActLabAsmDocView([NotNull] AsmDocView view, bool deepCopy)
            : base(PLDataType.ItmActLabAsm, view, deepCopy)
        {

        }
    }

    [ClassCertified(NoMonetaryCalculations = true)]
    public class ItmActEquAsmDocView : AsmDocView
    {
        internal ItmActEquAsmDocView(AssemblyContents asm)
            : base(PLDataType.ItmActEquAsm, asm)
        {

        }

        internal ItmActEquAsmDocView([NotNull] AsmDocView view, bool deepCopy)
            : base(PLDataType.ItmActEquAsm, view, deepCopy)
        {

        }
    }
}
