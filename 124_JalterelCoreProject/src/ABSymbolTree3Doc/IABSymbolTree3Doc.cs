using System.Collections.Generic;

namespace Jalterel.Core.Project.ABSymbolTree3Doc
{
    /// <summary>
    /// Interface for documents that contain IxpertVars.  This hides implementation in nested calculations.
    /// 
    /// </summary>
    public interface IABSymbolTree3Doc: IXpertBaseDoc, IHasXpertVarChildren
    {
        bool DeleteIndexedAnswerCalled { get; set; }
    }

    //Not sure if these names make sense - but this is used to identify what an IXpertVarDoc contains
    public interface IXpertNameBaseDoc
    {
        /// <summary>
        /// IsEnum marks whether the name refers to an enumeration.
        /// </summary>
        string Name { get; set; }
        bool IsEnum { get; set; }
    }

    //Not sure if these names make sense - but this is used to identify what an IXpertVarDoc contains
    public interface IXpertValueBaseDoc
    {
        /// <summary>
        /// The value is typed object, so callers must cast it to the type they expect.
        /// </summary>
        object Value { get; set; }
    }


    //Not sure if these names make sense - but this is used to identify what an IABSymbolTreeDoc contains
    public interface IHasXpertVarChildren
    {
        /// <summary>
        /// Children are added through the Create methods. The lists themselves are get-only.
        /// </summary>
        IList<IXpertVarDoc> XpertVarItems { get; }
        IList<IIteratedXpertVarDoc> IteratedXpertVarItems { get; }
        IXpertVarDoc CreateXpertVarItem();
        IIteratedXpertVarDoc CreateIteratedXpertVarItem();
    }

}
