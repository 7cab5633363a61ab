using Core.Sys;
using Ixrerio.Data.ProjDoc;
using System;
namespace Ixrerio.MP.EWD.Model
{
    /// <summary>
    /// Used to do reflectSuppEventChangesInPriceListAsync asynchronously.
    /// </summary>
    public delegate void ReflectSupportingEventChangesInPriceListAsyncDelegate([NotNull]SuppEventDoc component, Action<string> errorHandler, [NotNull]Action<string, Action<bool?>> yesNoQuestionHandler, [NotNull]Action OnComplete);
}
