/*
 * Contract to switch to a CultureItem, reporting a Boolean through a callback.
 */
using System;
using Core.Sys;

namespace Ixrerio.Busi
{
    public interface ILanguageSwitch
    {
        void SwitchLanguage(CultureItem language, Action<Boolean> onSwitchComplete);
    }
}
