using System.Collections.Generic;

namespace Core.Sys
{
    // The expert variable tree as Jalterel.Core.Project's ABSymbolTree3Doc interfaces, which the project
    // documents' XpertVars are read through (the copy helpers and the answer lookups of Jalterel.Core.Project
    // work on them). Plain and iterated variables sit side by side under one parent, so each kind is a live
    // list over the children of its own tag; the Create methods give an unattached child to add to a list.
    // Written after Core.Sys.AB's copy (193), which implements them on the other XactDoc family.

    public partial class ABSymbolTree3Doc : Jalterel.Core.Project.ABSymbolTree3Doc.IABSymbolTree3Doc
    {
        public IList<Jalterel.Core.Project.ABSymbolTree3Doc.IXpertVarDoc> XpertVarItems => new XactDocListWithCheckTag<Jalterel.Core.Project.ABSymbolTree3Doc.IXpertVarDoc, XpertVarDoc>(this);
        public IList<Jalterel.Core.Project.ABSymbolTree3Doc.IIteratedXpertVarDoc> IteratedXpertVarItems => new XactDocListWithCheckTag<Jalterel.Core.Project.ABSymbolTree3Doc.IIteratedXpertVarDoc, IteratedXpertVarDoc>(this);
        public Jalterel.Core.Project.ABSymbolTree3Doc.IXpertVarDoc CreateXpertVarItem() => new XpertVarDoc();
        public Jalterel.Core.Project.ABSymbolTree3Doc.IIteratedXpertVarDoc CreateIteratedXpertVarItem() => new IteratedXpertVarDoc();

        // The flag DeleteIndexedAnswer sets for GetNextIndexedAnswer.
        public bool DeleteIndexedAnswerCalled
        {
            get { return _deleteIndexedAnswerCalled; }
            set { _deleteIndexedAnswerCalled = value; }
        }
    }

    internal sealed partial class XpertVarDoc : Jalterel.Core.Project.ABSymbolTree3Doc.IXpertVarDoc
    {
        public IList<Jalterel.Core.Project.ABSymbolTree3Doc.IXpertVarDoc> XpertVarItems => new XactDocListWithCheckTag<Jalterel.Core.Project.ABSymbolTree3Doc.IXpertVarDoc, XpertVarDoc>(this);
        public IList<Jalterel.Core.Project.ABSymbolTree3Doc.IIteratedXpertVarDoc> IteratedXpertVarItems => new XactDocListWithCheckTag<Jalterel.Core.Project.ABSymbolTree3Doc.IIteratedXpertVarDoc, IteratedXpertVarDoc>(this);
        public Jalterel.Core.Project.ABSymbolTree3Doc.IXpertVarDoc CreateXpertVarItem() => new XpertVarDoc();
        public Jalterel.Core.Project.ABSymbolTree3Doc.IIteratedXpertVarDoc CreateIteratedXpertVarItem() => new IteratedXpertVarDoc();
    }

    internal sealed partial class IteratedXpertVarDoc : Jalterel.Core.Project.ABSymbolTree3Doc.IIteratedXpertVarDoc
    {
        public IList<Jalterel.Core.Project.ABSymbolTree3Doc.IIXV_ValueDoc> Items => new XactDocListWithCheckTag<Jalterel.Core.Project.ABSymbolTree3Doc.IIXV_ValueDoc, IXV_ValueDoc>(this);
        public Jalterel.Core.Project.ABSymbolTree3Doc.IIXV_ValueDoc CreateItem() => new IXV_ValueDoc();
    }

    internal sealed partial class IXV_ValueDoc : Jalterel.Core.Project.ABSymbolTree3Doc.IIXV_ValueDoc
    {
        public IList<Jalterel.Core.Project.ABSymbolTree3Doc.IXpertVarDoc> XpertVarItems => new XactDocListWithCheckTag<Jalterel.Core.Project.ABSymbolTree3Doc.IXpertVarDoc, XpertVarDoc>(this);
        public IList<Jalterel.Core.Project.ABSymbolTree3Doc.IIteratedXpertVarDoc> IteratedXpertVarItems => new XactDocListWithCheckTag<Jalterel.Core.Project.ABSymbolTree3Doc.IIteratedXpertVarDoc, IteratedXpertVarDoc>(this);
        public Jalterel.Core.Project.ABSymbolTree3Doc.IXpertVarDoc CreateXpertVarItem() => new XpertVarDoc();
        public Jalterel.Core.Project.ABSymbolTree3Doc.IIteratedXpertVarDoc CreateIteratedXpertVarItem() => new IteratedXpertVarDoc();
    }
}
