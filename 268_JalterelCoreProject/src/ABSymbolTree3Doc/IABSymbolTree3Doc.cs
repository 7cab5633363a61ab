/*
 * Declares the document contracts for a symbol tree of xpert variables: plain and iterated child
 * docs are exposed as lists and made through factory methods, with small contracts for a name and
 * enum flag and for a boxed value.
 */
using System.Collections.Generic;

namespace Jalterel.Core.Project.ABSymbolTree3Doc
{
    public interface IABSymbolTree3Doc : IXpertBaseDoc, IHasXpertVarChildren
    {
        bool DeleteIndexedAnswerCalled { get; set; }
    }

    /// <summary>
    /// IABSymbolTree3Doc inherits this contract, so ITransferItemDoc.LinXpertVars exposes both
    /// variable lists and both create methods.
    /// </summary>
    public interface IHasXpertVarChildren
    {
        IList<ABSymbolTree3Doc.IXpertVarDoc> XpertVarItems { get; }

        IList<IIteratedXpertVarDoc> IteratedXpertVarItems { get; }

        ABSymbolTree3Doc.IXpertVarDoc CreateXpertVarItem();

        IIteratedXpertVarDoc CreateIteratedXpertVarItem();
    }

    public interface IXpertNameBaseDoc
    {
        string Name { get; set; }
        bool IsEnum { get; set;}
    }

    public interface IXpertValueBaseDoc
    {
        object Value { get; set; }
    }
}
