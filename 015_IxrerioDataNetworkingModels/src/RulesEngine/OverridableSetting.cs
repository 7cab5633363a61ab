/*
 * A default value with string-keyed overrides; Overrides stays null until it is assigned.
 */
using System.Collections.Generic;

namespace Ixrerio.Data.NetworkingModels.RulesEngine
{
    public class OverridableSetting<T>
    {
        public T DefaultValue { get; set; }
        public Dictionary<string, T> Overrides { get; set; }
    }
}
