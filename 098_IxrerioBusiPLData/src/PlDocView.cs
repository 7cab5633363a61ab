/*
 * Wraps price-list data documents in DocView subclasses, each reporting a fixed PLDataType and a
 * deep-copy flag to the base constructor. Every view gives the same three outputs, either directly
 * or by inheritance: Key returns one identifying field, XmlString serializes the wrapped document
 * through its Save method, and ReadableString renders "Label:value" pairs joined by
 * PlDocView.FieldDelimiter. Each class has two constructors. One wraps a caller's document by
 * reference; the other copies another view, either fully through the document's copy constructor
 * or as a new empty document filled by AssignTopLevelOnly. The component and supporting-event
 * views share base classes that hold the document as its base type and recover the concrete type
 * through GetDoc.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Text;

using Core.Sys;
using Core.Data;

using Ixrerio.Data;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.ProjPLShared;

#endregion


namespace Ixrerio.Busi.PLData
{
    /// <summary>
    /// View over a whole PriceList rather than a bare document; every output reads through
    /// _pl.PLDoc, mostly its PLInfo and ItemTree parts.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class PlDocView : DocView
    {
        /// <summary>
        /// The wrapping constructor stores this by reference, so later changes made elsewhere to
        /// the same PriceList show up in Key, XmlString and ReadableString.
        /// </summary>
        [NotNull]
        internal Ixrerio.Busi.PL.PriceList _pl;

        /// <summary>
        /// Passes false as the deep-copy flag because the view shares the caller's price list
        /// instead of copying it.
        /// </summary>
        internal PlDocView([NotNull] Ixrerio.Busi.PL.PriceList pl)
            : base(PLDataType.PL, false)
        {
            _pl = pl;
        }

        internal PlDocView([NotNull] PlDocView view, bool deepCopy)
            : base(PLDataType.PL, deepCopy)
        {
            // Deep mode hands the source PriceList to the PriceList copy constructor.
            if (deepCopy)
            {
                _pl = new Ixrerio.Busi.PL.PriceList(view._pl);
            }
            else
            {
                // The shallow copy builds a new PLDoc in three steps: top-level fields of the
                // whole document, then PLInfo assigned in full, then the item tree through
                // AssignTopLevelOnly only. PLInfo holds the name Key returns and most fields
                // ReadableString prints. The new PLDoc is a separate object, so this view does not
                // share the source view's document object.
                Ixrerio.Data.PLDoc.PLDoc plDoc = new Ixrerio.Data.PLDoc.PLDoc();
                plDoc.AssignTopLevelOnly(view._pl.PLDoc);
                plDoc.PLInfo.Assign(view._pl.PLDoc.PLInfo);
                plDoc.ItemTree.AssignTopLevelOnly(view._pl.PLDoc.ItemTree);
                _pl = new Ixrerio.Busi.PL.PriceList(plDoc);
            }
        }

        /// <summary>
        /// The price list's name from PLInfo serves as this view's key.
        /// </summary>
        public override string Key()
        {
            return _pl.PLDoc.PLInfo.Name;
        }

        /// <summary>
        /// The false second argument is passed on every Save call in this file; the byte array is
        /// whatever Save writes out.
        /// </summary>
        public override void XmlString(out byte[] xml)
        {
            _pl.PLDoc.Save(out xml, false);
        }

        /// <summary>
        /// Prints the PLInfo fields first, then the item-tree defaults, with FieldDelimiter before
        /// every pair but the first. For example, Name "Base" and Desc "Std" start the text as
        /// "Name:Base, Desc:Std, FendanexPricing:..."; bool values print as True or False, and a
        /// null string prints as nothing, e.g. "Note:".
        /// </summary>
        public override string ReadableString()
        {
            PLInfoDoc plInfoDoc = _pl.PLDoc.PLInfo;
            ItemTreeDoc itemTreeDoc = _pl.PLDoc.ItemTree;

            StringBuilder s = new StringBuilder();
            s.Append("Name:" + plInfoDoc.Name);
            s.Append(FieldDelimiter + "Desc:" + plInfoDoc.Desc);
            s.Append(FieldDelimiter + "FendanexPricing:" + plInfoDoc.FendanexPricing);
            s.Append(FieldDelimiter + "ProtectModify:" + plInfoDoc.ProtectModify);
            s.Append(FieldDelimiter + "ProtectDuplicate:" + plInfoDoc.ProtectDuplicate);
            s.Append(FieldDelimiter + "ProtectDelete:" + plInfoDoc.ProtectDelete);
            s.Append(FieldDelimiter + "Password:" + plInfoDoc.Password);
            s.Append(FieldDelimiter + "Note:" + plInfoDoc.Note);
            s.Append(FieldDelimiter + "Created:" + plInfoDoc.Created);
            s.Append(FieldDelimiter + "Modified:" + plInfoDoc.Modified);
            s.Append(FieldDelimiter + "SalesTaxesModified:" + plInfoDoc.SalesTaxesModified);
            s.Append(FieldDelimiter + "Currency:" + plInfoDoc.Currency);
            s.Append(FieldDelimiter + "OriginalCurrency:" + plInfoDoc.OrigCurrency);
            s.Append(FieldDelimiter + "ProfileCode:" + plInfoDoc.ProfileCode);

            // Each item-tree default is printed next to its IsDefault flag, in the order flag then
            // value.
            s.Append(FieldDelimiter + "DefActIsDefault:" + itemTreeDoc.DefaultActivityIsDefault);
            s.Append(FieldDelimiter + "DefAct:" + itemTreeDoc.DefaultActivity);
            s.Append(FieldDelimiter + "TaxableIsDefault:" + itemTreeDoc.TaxableIsDefault);
            s.Append(FieldDelimiter + "Taxable:" + itemTreeDoc.Taxable);
            s.Append(FieldDelimiter + "OPableIsDefault:" + itemTreeDoc.OPableIsDefault);
            s.Append(FieldDelimiter + "OPable:" + itemTreeDoc.OPable);
            s.Append(FieldDelimiter + "CoverageIsDefault:" + itemTreeDoc.CoverageIsDefault);
            s.Append(FieldDelimiter + "Coverage:" + itemTreeDoc.Coverage);

            return s.ToString();
        }

        /// <summary>
        /// True when the item tree's items hold at least one header or one item, so headers alone
        /// count. For example, HeaderCount 2 with ItemCount 0 gives true, and both at 0 gives
        /// false.
        /// </summary>
        public bool HasItems()
        {
            ItemsDoc itemsDoc = _pl.PLDoc.ItemTree.Items;
            return ((itemsDoc.HeaderCount > 0) || (itemsDoc.ItemCount > 0));
        }

        /// <summary>
        /// Static and not readonly, and every view in this file reads it, so assigning a new value
        /// changes the ReadableString output of all of them at once.
        /// </summary>
        internal static string FieldDelimiter = ", ";
    }

    /// <summary>
    /// View over a burden-tax document. It is keyed by its Type, and ReadableString prints that
    /// same Type under the label "Name".
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class BTaxDocView : DocView
    {
        [NotNull]
        internal BurdenTaxDoc _doc;

        internal BTaxDocView([NotNull] BurdenTaxDoc doc)
            : base(PLDataType.BTax, false)
        {
            _doc = doc;
        }

        /// <summary>
        /// Copy pattern used by every copy constructor here. When deepCopy is true, the document's
        /// copy constructor builds the new document. When it is false, a new empty document gets
        /// only what AssignTopLevelOnly carries. The same flag goes to the base class in both
        /// cases.
        /// </summary>
        internal BTaxDocView([NotNull] BTaxDocView view, bool deepCopy)
            : base(PLDataType.BTax, deepCopy)
        {
            if (deepCopy)
            {
                _doc = new BurdenTaxDoc(view._doc);
            }
            else
            {
                _doc = new BurdenTaxDoc();
                _doc.AssignTopLevelOnly(view._doc);
            }
        }

        public override string Key()
        {
            return _doc.Type;
        }

        public override void XmlString(out byte[] xml)
        {
            _doc.Save(out xml, false);
        }

        public override string ReadableString()
        {
            StringBuilder s = new StringBuilder();
            s.Append("Name:" + _doc.Type);
            // Rate is converted with ToString here. For example, Type "X" gives "Name:X, Rate:"
            // followed by that text.
            s.Append(PlDocView.FieldDelimiter + "Rate:" + _doc.Rate.ToString());
            return s.ToString();
        }
    }


    /// <summary>
    /// View over a jurisdiction document that also manages the jurisdiction's sales taxes through
    /// STaxDocView wrappers.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class JurisDocView : DocView
    {
        [NotNull]
        internal JurisdictionDoc _doc;

        internal JurisDocView([NotNull] JurisdictionDoc doc)
            : base(PLDataType.Juris, false)
        {
            _doc = doc;
        }

        internal JurisDocView([NotNull] JurisDocView view, bool deepCopy)
            : base(PLDataType.Juris, deepCopy)
        {
            if (deepCopy)
            {
                _doc = new JurisdictionDoc(view._doc);
            }
            else
            {
                _doc = new JurisdictionDoc();
                _doc.AssignTopLevelOnly(view._doc);
            }
        }

        /// <summary>
        /// Adds the SalesTaxDoc held by the given view to this jurisdiction's list, with null as
        /// the first argument. The list then holds the same object the view wraps, so later edits
        /// through that view reach this jurisdiction. The result is true on every return path.
        /// </summary>
        internal bool AddSTax([NotNull] STaxDocView view)
        {
            _doc.SalesTaxes.Add(null, view._doc);
            return true;
        }

        /// <summary>
        /// Removes by the wrapped SalesTaxDoc object, so the view passed in must wrap an object
        /// that is in this list. The result is true on every return path.
        /// </summary>
        internal bool DeleteSTax([NotNull] STaxDocView view)
        {
            _doc.SalesTaxes.Remove(view._doc);
            return true;
        }

        /// <summary>
        /// Looks up a sales tax by type. On a miss it returns null; on a hit it returns a new
        /// STaxDocView around the found document, so two calls give two view objects over one
        /// document.
        /// </summary>
        internal STaxDocView GetSTax(string type)
        {
            Ixrerio.Data.PLDoc.SalesTaxDoc doc;
            if (_doc.SalesTaxes.Get(type, out doc))
            {
                return new STaxDocView(doc);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Iteration protocol: pass null to get the first sales tax, then pass each returned view
        /// to get the one after it; null means there are no more. The lookup uses the passed view's
        /// _doc, so the view must come from this list. A loop reads: for (v = GetNextSTax(null); v
        /// != null; v = GetNextSTax(v)).
        /// </summary>
        internal STaxDocView GetNextSTax(STaxDocView view)
        {
            Ixrerio.Data.PLDoc.SalesTaxDoc doc;
            if (view == null)
            {
                if (_doc.SalesTaxes.GetFirst(out doc))
                {
                    return new STaxDocView(doc);
                }
            }
            else if (_doc.SalesTaxes.GetNext(view._doc, out doc))
            {
                return new STaxDocView(doc);
            }
            return null;
        }

        /// <summary>
        /// The jurisdiction's name serves as this view's key.
        /// </summary>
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
            StringBuilder s = new StringBuilder();
            s.Append("Name:" + _doc.Name);
            s.Append(PlDocView.FieldDelimiter + "IsPrimary:" + _doc.IsPrimary);
            return s.ToString();
        }
    }


    /// <summary>
    /// View over an exceptions document, registered with the base as PLDataType.TaxableDefaults.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class ExceptionDocView : DocView
    {
        [NotNull]
        internal ExceptionsDoc _doc;

        internal ExceptionDocView([NotNull] ExceptionsDoc doc)
            : base(PLDataType.TaxableDefaults, false)
        {
            _doc = doc;
        }

        internal ExceptionDocView([NotNull] ExceptionDocView view, bool deepCopy)
            : base(PLDataType.TaxableDefaults, deepCopy)
        {
            if (deepCopy)
            {
                _doc = new ExceptionsDoc(view._doc);
            }
            else
            {
                _doc = new ExceptionsDoc();
                _doc.AssignTopLevelOnly(view._doc);
            }
        }

        public override string Key()
        {
            return _doc.Name;
        }

        public override void XmlString(out byte[] xml)
        {
            _doc.Save(out xml, false);
        }

        /// <summary>
        /// Prints only the name followed by the delimiter. For example, Name "X" gives "Name:X, ".
        /// </summary>
        public override string ReadableString()
        {
            StringBuilder s = new StringBuilder();
            s.Append("Name:" + _doc.Name);
            s.Append(PlDocView.FieldDelimiter);
            return s.ToString();
        }
    }


    /// <summary>
    /// View over an exception-items document, registered as PLDataType.Exception. Its field is
    /// named ItemDoc rather than _doc.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class ExceptionItemDocView : DocView
    {
        [NotNull]
        internal ExceptionItemsDoc ItemDoc;

        internal ExceptionItemDocView([NotNull] ExceptionItemsDoc doc)
            : base(PLDataType.Exception, false)
        {
            ItemDoc = doc;
        }

        internal ExceptionItemDocView([NotNull] ExceptionItemDocView view, bool deepCopy)
            : base(PLDataType.Exception, deepCopy)
        {
            if (deepCopy)
            {
                ItemDoc = new ExceptionItemsDoc(view.ItemDoc);
            }
            else
            {
                ItemDoc = new ExceptionItemsDoc();
                ItemDoc.AssignTopLevelOnly(view.ItemDoc);
            }
        }

        public override string Key()
        {
            return ItemDoc.Name;
        }

        public override void XmlString(out byte[] xml)
        {
            ItemDoc.Save(out xml, false);
        }

        public override string ReadableString()
        {
            StringBuilder s = new StringBuilder();
            s.Append("Name:" + ItemDoc.Name);
            s.Append(PlDocView.FieldDelimiter);
            return s.ToString();
        }
    }


    /// <summary>
    /// View over a sales-tax item list. It is keyed by name, and ReadableString also prints the
    /// list's Contents.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class STaxItemListDocView : DocView
    {
        [NotNull]
        internal SalesTaxItemListDoc _doc;

        internal STaxItemListDocView([NotNull] SalesTaxItemListDoc doc)
            : base(PLDataType.STaxItemList, false)
        {
            _doc = doc;
        }

        internal STaxItemListDocView([NotNull] STaxItemListDocView view, bool deepCopy)
            : base(PLDataType.STaxItemList, deepCopy)
        {
            if (deepCopy)
            {
                _doc = new SalesTaxItemListDoc(view._doc);
            }
            else
            {
                _doc = new SalesTaxItemListDoc();
                _doc.AssignTopLevelOnly(view._doc);
            }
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
            StringBuilder s = new StringBuilder();
            s.Append("Name:" + _doc.Name);
            s.Append(PlDocView.FieldDelimiter + "Contents:" + _doc.Contents);
            return s.ToString();
        }
    }


    /// <summary>
    /// View over a single sales tax, keyed by its Type. JurisDocView creates these around documents
    /// that stay inside its SalesTaxes list.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class STaxDocView : DocView
    {
        [NotNull]
        internal Ixrerio.Data.PLDoc.SalesTaxDoc _doc;

        internal STaxDocView([NotNull] Ixrerio.Data.PLDoc.SalesTaxDoc doc)
            : base(PLDataType.STax, false)
        {
            _doc = doc;
        }

        internal STaxDocView([NotNull] STaxDocView view, bool deepCopy)
            : base(PLDataType.STax, deepCopy)
        {
            if (deepCopy)
            {
                _doc = new Ixrerio.Data.PLDoc.SalesTaxDoc(view._doc);
            }
            else
            {
                _doc = new Ixrerio.Data.PLDoc.SalesTaxDoc();
                _doc.AssignTopLevelOnly(view._doc);
            }
        }

        public override string Key()
        {
            return _doc.Type;
        }

        public override void XmlString(out byte[] xml)
        {
            _doc.Save(out xml, false);
        }

        /// <summary>
        /// TaxJob is printed under the label "TaxJobType"; the other labels match their properties.
        /// </summary>
        public override string ReadableString()
        {
            StringBuilder s = new StringBuilder();
            s.Append("Type:" + _doc.Type);
            s.Append(PlDocView.FieldDelimiter + "Base:" + _doc.Base);
            s.Append(PlDocView.FieldDelimiter + "Rate:" + _doc.Rate);
            s.Append(PlDocView.FieldDelimiter + "ItemsToTax:" + _doc.ItemsToTax);
            s.Append(PlDocView.FieldDelimiter + "ItemList:" + _doc.ItemList);
            s.Append(PlDocView.FieldDelimiter + "TaxOP:" + _doc.TaxOP);
            s.Append(PlDocView.FieldDelimiter + "TaxJobType:" + _doc.TaxJob);
            return s.ToString();
        }
    }


    /// <summary>
    /// View over a category document, keyed by its Code.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class CatDocView : DocView
    {
        [NotNull]
        internal CategoryDoc _doc;

        internal CatDocView([NotNull] CategoryDoc doc)
            : base(PLDataType.Cat, false)
        {
            _doc = doc;
        }

        internal CatDocView([NotNull] CatDocView view, bool deepCopy)
            : base(PLDataType.Cat, deepCopy)
        {
            if (deepCopy)
            {
                _doc = new CategoryDoc(view._doc);
            }
            else
            {
                _doc = new CategoryDoc();
                _doc.AssignTopLevelOnly(view._doc);
            }
        }

        public override string Key()
        {
            return _doc.Code;
        }

        public override void XmlString(out byte[] xml)
        {
            _doc.Save(out xml, false);
        }

        /// <summary>
        /// Prints the three distribution percentages and the taxable and OP flags, each default
        /// value next to its IsDefault flag.
        /// </summary>
        public override string ReadableString()
        {
            StringBuilder s = new StringBuilder();
            s.Append("Cat:" + _doc.Code);
            s.Append(PlDocView.FieldDelimiter + "Desc:" + _doc.Desc);
            s.Append(PlDocView.FieldDelimiter + "LabDist:" + _doc.LabDistPercent);
            s.Append(PlDocView.FieldDelimiter + "MatDist:" + _doc.MatDistPercent);
            s.Append(PlDocView.FieldDelimiter + "EquDist:" + _doc.EquDistPercent);
            s.Append(PlDocView.FieldDelimiter + "TaxableIsDefault:" + _doc.TaxableIsDefault);
            s.Append(PlDocView.FieldDelimiter + "Taxable:" + _doc.Taxable);
            s.Append(PlDocView.FieldDelimiter + "OPableIsDefault:" + _doc.OPableIsDefault);
            s.Append(PlDocView.FieldDelimiter + "OPable:" + _doc.OPable);
            s.Append(PlDocView.FieldDelimiter + "ShowPrefix:" + _doc.ShowPrefix);
            return s.ToString();
        }
    }

    /// <summary>
    /// Shared base for the material, labor and equipment component views. Its constructor leaves
    /// _doc unset, so each subclass constructor must assign it before Key, XmlString,
    /// ReadableString or GetDoc is used.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class CmpDocView : DocView
    {
        [NotNull]
        internal ComponentDoc _doc;

        /// <summary>
        /// Only forwards the data type and copy flag; the subclass supplies both.
        /// </summary>
        internal CmpDocView(PLDataType dataType, bool deepCopy)
            : base(dataType, deepCopy)
        {
        }

        /// <summary>
        /// Casts the stored document to T. A T that does not match the document's actual type
        /// throws InvalidCastException. The result is the stored object itself, so changes to it
        /// change this view.
        /// </summary>
        [NotNull]
        public T GetDoc<T>() where T : ComponentDoc
        {
            return (T)_doc;
        }

        public override string Key()
        {
            return _doc.Code;
        }

        public override void XmlString(out byte[] xml)
        {
            _doc.Save(out xml, false);
        }

        /// <summary>
        /// Common prefix for the component subclasses; each subclass starts its StringBuilder with
        /// this text and appends its own fields. For example, Code "C1" with Desc "Pipe" gives
        /// "Cmp:C1, Desc:Pipe, TaxableIsDefault:..., Taxable:...".
        /// </summary>
        public override string ReadableString()
        {
            StringBuilder s = new StringBuilder();
            s.Append("Cmp:" + _doc.Code);
            s.Append(PlDocView.FieldDelimiter + "Desc:" + _doc.Desc);
            s.Append(PlDocView.FieldDelimiter + "TaxableIsDefault:" + _doc.TaxableIsDefault);
            s.Append(PlDocView.FieldDelimiter + "Taxable:" + _doc.Taxable);
            return s.ToString();
        }
    }


    /// <summary>
    /// Material component view; the constructor takes a MaterialComponentDoc, so
    /// GetDoc&lt;MaterialComponentDoc&gt; succeeds on views built from a document.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class CmpMatDocView : CmpDocView
    {
        internal CmpMatDocView([NotNull] MaterialComponentDoc doc)
            : base(PLDataType.CmpMat, false)
        {
            _doc = doc;
        }

        internal CmpMatDocView([NotNull] CmpMatDocView view, bool deepCopy)
            : base(PLDataType.CmpMat, deepCopy)
        {
            if (deepCopy)
            {
                // GetDoc gives the copy constructor the concrete material type it needs.
                _doc = new MaterialComponentDoc(view.GetDoc<MaterialComponentDoc>());
            }
            else
            {
                _doc = new MaterialComponentDoc();
                _doc.AssignTopLevelOnly(view._doc);
            }
        }

        /// <summary>
        /// Appends unit, unit price and the contractor-supplied flag after the base text, giving
        /// for example "Cmp:C1, Desc:Pipe, TaxableIsDefault:True, Taxable:False, Unit:...,
        /// UnitPrice:..., ContractorSupplied:...".
        /// </summary>
        public override string ReadableString()
        {
            MaterialComponentDoc doc = GetDoc<MaterialComponentDoc>();
            StringBuilder s = new StringBuilder(base.ReadableString());
            s.Append(PlDocView.FieldDelimiter + "Unit:" + doc.Unit);
            s.Append(PlDocView.FieldDelimiter + "UnitPrice:" + doc.UnitPrice);
            s.Append(PlDocView.FieldDelimiter + "ContractorSupplied:" + doc.ContractorSupplied);
            return s.ToString();
        }
    }


    /// <summary>
    /// Labor component view; its document is a LaborComponentDoc.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class CmpLabDocView : CmpDocView
    {
        internal CmpLabDocView([NotNull] LaborComponentDoc doc)
            : base(PLDataType.CmpLab, false)
        {
            _doc = doc;
        }

        internal CmpLabDocView([NotNull] CmpLabDocView view, bool deepCopy)
            : base(PLDataType.CmpLab, deepCopy)
        {
            if (deepCopy)
            {
                _doc = new LaborComponentDoc(view.GetDoc<LaborComponentDoc>());
            }
            else
            {
                _doc = new LaborComponentDoc();
                _doc.AssignTopLevelOnly(view._doc);
            }
        }

        /// <summary>
        /// Appends the labor base, markup, BSC quantity and description, fringe benefits, workers'
        /// compensation and general liability fields after the base text, in that order.
        /// </summary>
        public override string ReadableString()
        {
            LaborComponentDoc doc = GetDoc<LaborComponentDoc>();
            StringBuilder s = new StringBuilder(base.ReadableString());
            s.Append(PlDocView.FieldDelimiter + "Base:" + doc.LabBase);
            s.Append(PlDocView.FieldDelimiter + "Markup:" + doc.LabMarkup);
            s.Append(PlDocView.FieldDelimiter + "BSCQty:" + doc.BSCQty);
            s.Append(PlDocView.FieldDelimiter + "BSCDesc:" + doc.BSCDesc);
            s.Append(PlDocView.FieldDelimiter + "FringeBenefitsPercent:" + doc.FringeBenefitsPercent);
            s.Append(PlDocView.FieldDelimiter + "FringeBenefitsAmount:" + doc.FringeBenefitsAmount);
            s.Append(PlDocView.FieldDelimiter + "WorkersCompType:" + doc.WorkersCompType);
            s.Append(PlDocView.FieldDelimiter + "WorkersCompAmount:" + doc.WorkersCompAmount);
            s.Append(PlDocView.FieldDelimiter + "GeneralLiabilityPercent:" + doc.GeneralLiabilityPercent);
            return s.ToString();
        }
    }


    /// <summary>
    /// Equipment component view; its document is an EquipmentComponentDoc.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class CmpEquDocView : CmpDocView
    {
        internal CmpEquDocView([NotNull] EquipmentComponentDoc doc)
            : base(PLDataType.CmpEqu, false)
        {
            _doc = doc;
        }

        internal CmpEquDocView([NotNull] CmpEquDocView view, bool deepCopy)
            : base(PLDataType.CmpEqu, deepCopy)
        {
            if (deepCopy)
            {
                _doc = new EquipmentComponentDoc(view.GetDoc<EquipmentComponentDoc>());
            }
            else
            {
                _doc = new EquipmentComponentDoc();
                // The source is cast with GetDoc, so a source view that does not hold an
                // EquipmentComponentDoc throws before anything is assigned.
                _doc.AssignTopLevelOnly(view.GetDoc<EquipmentComponentDoc>());
            }
        }

        /// <summary>
        /// Appends unit and unit price after the base component text.
        /// </summary>
        public override string ReadableString()
        {
            EquipmentComponentDoc doc = GetDoc<EquipmentComponentDoc>();
            StringBuilder s = new StringBuilder(base.ReadableString());
            s.Append(PlDocView.FieldDelimiter + "Unit:" + doc.Unit);
            s.Append(PlDocView.FieldDelimiter + "UnitPrice:" + doc.UnitPrice);
            return s.ToString();
        }
    }


    /// <summary>
    /// Shared base for the material, labor and equipment supporting-event views. It has the same
    /// design as CmpDocView but is built over SupportingEventDoc, and subclasses must assign _doc.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class SptDocView : DocView
    {
        [NotNull]
        internal SupportingEventDoc _doc;

        internal SptDocView(PLDataType dataType, bool deepCopy)
            : base(dataType, deepCopy)
        {
        }

        /// <summary>
        /// Casts the stored supporting-event document to T. It throws InvalidCastException on a
        /// mismatched T and returns the stored object itself, not a copy.
        /// </summary>
        [NotNull]
        public T GetDoc<T>() where T : SupportingEventDoc
        {
            return (T)_doc;
        }

        public override string Key()
        {
            return _doc.Code;
        }

        public override void XmlString(out byte[] xml)
        {
            _doc.Save(out xml, false);
        }

        /// <summary>
        /// Prints code, description and rate. SptMatDocView and SptEquDocView do not override this,
        /// so their text is exactly this output.
        /// </summary>
        public override string ReadableString()
        {
            StringBuilder s = new StringBuilder();
            s.Append("Spt:" + _doc.Code);
            s.Append(PlDocView.FieldDelimiter + "Desc:" + _doc.Desc);
            s.Append(PlDocView.FieldDelimiter + "Rate:" + _doc.Rate);
            return s.ToString();
        }
    }


    /// <summary>
    /// Material supporting-event view. It adds only constructors, so Key, XmlString and
    /// ReadableString come from SptDocView.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class SptMatDocView : SptDocView
    {
        internal SptMatDocView([NotNull] MaterialSupportingEventDoc doc)
            : base(PLDataType.SptMat, false)
        {
            _doc = doc;
        }

        internal SptMatDocView([NotNull] SptMatDocView view, bool deepCopy)
            : base(PLDataType.SptMat, deepCopy)
        {
            if (deepCopy)
            {
                _doc = new MaterialSupportingEventDoc(view.GetDoc<MaterialSupportingEventDoc>());
            }
            else
            {
                _doc = new MaterialSupportingEventDoc();
                _doc.AssignTopLevelOnly(view.GetDoc<MaterialSupportingEventDoc>());
            }
        }
    }


    /// <summary>
    /// Labor supporting-event view; it is the only supporting-event subclass that extends
    /// ReadableString.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class SptLabDocView : SptDocView
    {
        internal SptLabDocView([NotNull] LaborSupportingEventDoc doc)
            : base(PLDataType.SptLab, false)
        {
            _doc = doc;
        }

        internal SptLabDocView([NotNull] SptLabDocView view, bool deepCopy)
            : base(PLDataType.SptLab, deepCopy)
        {
            if (deepCopy)
            {
                _doc = new LaborSupportingEventDoc(view.GetDoc<LaborSupportingEventDoc>());
            }
            else
            {
                _doc = new LaborSupportingEventDoc();
                _doc.AssignTopLevelOnly(view.GetDoc<LaborSupportingEventDoc>());
            }
        }

        /// <summary>
        /// Appends the rest and total descriptions and rates after the base text. For example, it
        /// starts with "Spt:" plus the code and ends with ", TotalRate:...".
        /// </summary>
        public override string ReadableString()
        {
            LaborSupportingEventDoc doc = GetDoc<LaborSupportingEventDoc>();
            StringBuilder s = new StringBuilder(base.ReadableString());
            s.Append(PlDocView.FieldDelimiter + "RestDesc:" + doc.RestDesc);
            s.Append(PlDocView.FieldDelimiter + "RestRate:" + doc.RestRate);
            s.Append(PlDocView.FieldDelimiter + "TotalDesc:" + doc.TotalDesc);
            s.Append(PlDocView.FieldDelimiter + "TotalRate:" + doc.TotalRate);
            return s.ToString();
        }
    }


    /// <summary>
    /// Equipment supporting-event view. It adds only constructors, so all output comes from
    /// SptDocView.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class SptEquDocView : SptDocView
    {
        internal SptEquDocView([NotNull] EquipmentSupportingEventDoc doc)
            : base(PLDataType.SptEqu, false)
        {
            _doc = doc;
        }

        internal SptEquDocView([NotNull] SptEquDocView view, bool deepCopy)
            : base(PLDataType.SptEqu, deepCopy)
        {
            if (deepCopy)
            {
                _doc = new EquipmentSupportingEventDoc(view.GetDoc<EquipmentSupportingEventDoc>());
            }
            else
            {
                _doc = new EquipmentSupportingEventDoc();
                _doc.AssignTopLevelOnly(view.GetDoc<EquipmentSupportingEventDoc>());
            }
        }
    }


    /// <summary>
    /// View over a labor-minimum document, registered as PLDataType.LabMinGrp. Its key comes from
    /// the document's own GetKey rather than a single field.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class LabMinDocView : DocView
    {
        [NotNull]
        internal PlMinimumDoc _doc;

        internal LabMinDocView([NotNull] PlMinimumDoc doc)
            : base(PLDataType.LabMinGrp, false)
        {
            _doc = doc;
        }

        internal LabMinDocView([NotNull] LabMinDocView view, bool deepCopy)
            : base(PLDataType.LabMinGrp, deepCopy)
        {
            if (deepCopy)
            {
                _doc = new PlMinimumDoc(view._doc);
            }
            else
            {
                _doc = new PlMinimumDoc();
                _doc.AssignTopLevelOnly(view._doc);
            }
        }

        /// <summary>
        /// Converts the document's ID to text through the static PlMinimumDoc.GetStringID.
        /// </summary>
        [NotNull]
        public string ID
        {
            get
            {
                return PlMinimumDoc.GetStringID(_doc.ID);
            }
        }

        public override string Key()
        {
            return _doc.GetKey();
        }

        public override void XmlString(out byte[] xml)
        {
            _doc.Save(out xml, false);
        }

        /// <summary>
        /// Prints the document's Category under "Cat", then description, selector and amount.
        /// </summary>
        public override string ReadableString()
        {
            StringBuilder s = new StringBuilder();
            s.Append("Cat:" + _doc.Category);
            s.Append(PlDocView.FieldDelimiter + "Desc:" + _doc.Description);
            s.Append(PlDocView.FieldDelimiter + "Sel:" + _doc.Selector);
            s.Append(PlDocView.FieldDelimiter + "Amount:" + _doc.Amount);
            return s.ToString();
        }
    }
}
