using Core.Sys;
using Ixrerio.Data.ProjDoc;
using System;

namespace Ixrerio.MP.EWD.Model
{
    /// <summary>
    /// Used to do reflectComponentChangesInPriceListAsync asynchronously.
    /// </summary>
    public delegate void ReflectComponentChangesInPriceListAsyncDelegate([NotNull]ComponentDoc component, Action<string> errorHandler, [NotNull]Action<string, Action<bool?>> yesNoQuestionHandler, [NotNull]Action OnComplete);
}
