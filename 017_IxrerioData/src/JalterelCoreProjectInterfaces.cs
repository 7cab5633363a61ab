/*
 * Makes the project data documents usable through the Jalterel.Core.Project interfaces by adding
 * to their partial classes. Leaf documents only declare their interface. Each collection document
 * adds an Items property and a CreateItem factory, both typed by the interface. The coverage codes
 * and the four description kinds each come in pairs: a collection document whose items are
 * themselves collections. The default comment and reason sets reuse the coverage child classes.
 */
using System.Collections.Generic;
using Jalterel.Core.Project;
using Jalterel.Core.Project.CoverageOptions;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Project.ProjectDefaultsDoc;

namespace Ixrerio.Data
{
    // The documents of this part as the Jalterel.Core.Project interfaces that the copy helpers there
    // (Jalterel.Core.Project.Extensions) and the general data provider work through. The item documents
    // already hold the interfaces' members under the same names. A collection's Items is a live list over
    // its child elements; CreateItem gives an unattached item to add to Items.

    public partial class CashSettlementRateDoc : ICashSettlementRateDoc { }

    // Joined for 050 (Ixrerio.Rpt.DataParse: the handlebars reports' company header).
    public partial class CompanyHeaderDoc : ICompanyHeaderDoc { }

    public partial class CashSettlementRatesDoc : ICashSettlementRatesDoc
    {
        /// <summary>
        /// Items builds a new XactDocList over this document on every read, so two reads give two
        /// list objects. PrintOptionSettings keeps its list in _items and clears it in
        /// DestroySubElements; these classes keep no field, so there is nothing to reset.
        /// </summary>
        public IList<ICashSettlementRateDoc> Items => new XactDocList<ICashSettlementRateDoc, CashSettlementRateDoc>(this);
        /// <summary>
        /// The constructor is given no parent, so CreateItem leaves this document as it is; the
        /// item becomes a child only once it is added through Items.
        /// </summary>
        public ICashSettlementRateDoc CreateItem() => new CashSettlementRateDoc();
    }

    public partial class CategoryAddonDoc : ICategoryAddonDoc { }

    public partial class CategoryAddonsDoc : ICategoryAddonsDoc
    {
        /// <summary>
        /// The second type argument is the concrete class and must implement the first. The
        /// declaration above makes CategoryAddonDoc an ICategoryAddonDoc.
        /// </summary>
        public IList<ICategoryAddonDoc> Items => new XactDocList<ICategoryAddonDoc, CategoryAddonDoc>(this);
        public ICategoryAddonDoc CreateItem() => new CategoryAddonDoc();
    }

    public partial class StatementDoc : IStatementDoc { }

    public partial class StatementsDoc : IStatementsDoc
    {
        /// <summary>
        /// The same pattern as the rate collection, with StatementDoc as the item class.
        /// </summary>
        public IList<IStatementDoc> Items => new XactDocList<IStatementDoc, StatementDoc>(this);
        public IStatementDoc CreateItem() => new StatementDoc();
    }

    // The coverage options: codes hold causes of loss, which hold comment codes, which hold reason codes.

    public partial class CoverageCodesDoc : ICoverageCodesDoc
    {
        /// <summary>
        /// The top of the coverage chain. Its items are CoverageCodeDoc, which is itself a
        /// collection, so a code's causes of loss are reached through that item's own Items.
        /// </summary>
        public IList<ICoverageCodeDoc> Items => new XactDocList<ICoverageCodeDoc, CoverageCodeDoc>(this);
        public ICoverageCodeDoc CreateItem() => new CoverageCodeDoc();
    }

    public partial class CoverageCodeDoc : ICoverageCodeDoc
    {
        /// <summary>
        /// A coverage code serves both as an item of CoverageCodesDoc and as the collection of its
        /// causes of loss.
        /// </summary>
        public IList<ICoverageCauseOfLossDoc> Items => new XactDocList<ICoverageCauseOfLossDoc, CoverageCauseOfLossDoc>(this);
        public ICoverageCauseOfLossDoc CreateItem() => new CoverageCauseOfLossDoc();
    }

    public partial class CoverageCauseOfLossDoc : ICoverageCauseOfLossDoc
    {
        /// <summary>
        /// One level down, each cause of loss holds comment codes in the same way.
        /// </summary>
        public IList<ICoverageCommentCodeDoc> Items => new XactDocList<ICoverageCommentCodeDoc, CoverageCommentCodeDoc>(this);
        public ICoverageCommentCodeDoc CreateItem() => new CoverageCommentCodeDoc();
    }

    public partial class CoverageCommentCodeDoc : ICoverageCommentCodeDoc
    {
        /// <summary>
        /// The chain ends here: CoverageReasonCodeDoc declares no Items of its own.
        /// </summary>
        public IList<ICoverageReasonCodeDoc> Items => new XactDocList<ICoverageReasonCodeDoc, CoverageReasonCodeDoc>(this);
        public ICoverageReasonCodeDoc CreateItem() => new CoverageReasonCodeDoc();
    }

    public partial class CoverageReasonCodeDoc : ICoverageReasonCodeDoc { }

    public partial class DefaultSetOfCommentCodesDoc : IDefaultSetOfCommentCodesDoc
    {
        /// <summary>
        /// The default set reuses CoverageCommentCodeDoc, so each of its items has its own
        /// reason-code Items, just as a comment code under a cause of loss does.
        /// </summary>
        public IList<ICoverageCommentCodeDoc> Items => new XactDocList<ICoverageCommentCodeDoc, CoverageCommentCodeDoc>(this);
        public ICoverageCommentCodeDoc CreateItem() => new CoverageCommentCodeDoc();
    }

    public partial class DefaultSetOfReasonCodesDoc : IDefaultSetOfReasonCodesDoc
    {
        /// <summary>
        /// Reuses the leaf CoverageReasonCodeDoc, so these items carry no further list.
        /// </summary>
        public IList<ICoverageReasonCodeDoc> Items => new XactDocList<ICoverageReasonCodeDoc, CoverageReasonCodeDoc>(this);
        public ICoverageReasonCodeDoc CreateItem() => new CoverageReasonCodeDoc();
    }

    // The descriptions of the codes, each with its translations (LanguageDescription: culture and text).

    public partial class LanguageDescription : ILanguageDescription { }

    public partial class CoverageCodeDescsDoc : ICoverageCodeDescsDoc
    {
        public IList<ICoverageCodeDescDoc> Items => new XactDocList<ICoverageCodeDescDoc, CoverageCodeDescDoc>(this);
        public ICoverageCodeDescDoc CreateItem() => new CoverageCodeDescDoc();
    }

    public partial class CoverageCodeDescDoc : ICoverageCodeDescDoc
    {
        /// <summary>
        /// Each description document is an item of its descs collection and also a collection of
        /// LanguageDescription entries. CreateItem gives an empty translation to fill in and add.
        /// </summary>
        public IList<ILanguageDescription> Items => new XactDocList<ILanguageDescription, LanguageDescription>(this);
        public ILanguageDescription CreateItem() => new LanguageDescription();
    }

    public partial class CoverageCauseOfLossDescsDoc : ICoverageCauseOfLossDescsDoc
    {
        public IList<ICoverageCauseOfLossDescDoc> Items => new XactDocList<ICoverageCauseOfLossDescDoc, CoverageCauseOfLossDescDoc>(this);
        public ICoverageCauseOfLossDescDoc CreateItem() => new CoverageCauseOfLossDescDoc();
    }

    public partial class CoverageCauseOfLossDescDoc : ICoverageCauseOfLossDescDoc
    {
        /// <summary>
        /// The same translation list as the coverage code description, for a cause of loss.
        /// </summary>
        public IList<ILanguageDescription> Items => new XactDocList<ILanguageDescription, LanguageDescription>(this);
        public ILanguageDescription CreateItem() => new LanguageDescription();
    }

    public partial class CoverageCommentCodeDescsDoc : ICoverageCommentCodeDescsDoc
    {
        public IList<ICoverageCommentCodeDescDoc> Items => new XactDocList<ICoverageCommentCodeDescDoc, CoverageCommentCodeDescDoc>(this);
        public ICoverageCommentCodeDescDoc CreateItem() => new CoverageCommentCodeDescDoc();
    }

    public partial class CoverageCommentCodeDescDoc : ICoverageCommentCodeDescDoc
    {
        /// <summary>
        /// Holds the translations of one comment code description.
        /// </summary>
        public IList<ILanguageDescription> Items => new XactDocList<ILanguageDescription, LanguageDescription>(this);
        public ILanguageDescription CreateItem() => new LanguageDescription();
    }

    public partial class CoverageReasonCodeDescsDoc : ICoverageReasonCodeDescsDoc
    {
        public IList<ICoverageReasonCodeDescDoc> Items => new XactDocList<ICoverageReasonCodeDescDoc, CoverageReasonCodeDescDoc>(this);
        public ICoverageReasonCodeDescDoc CreateItem() => new CoverageReasonCodeDescDoc();
    }

    public partial class CoverageReasonCodeDescDoc : ICoverageReasonCodeDescDoc
    {
        /// <summary>
        /// Holds the translations of one reason code description, the last of the four description
        /// pairs.
        /// </summary>
        public IList<ILanguageDescription> Items => new XactDocList<ILanguageDescription, LanguageDescription>(this);
        public ILanguageDescription CreateItem() => new LanguageDescription();
    }
}
