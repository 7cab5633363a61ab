/*
 * Holds response groups keyed by string, read through a converter given ResponseGroup and
 * IResponseGroup as type arguments.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using Jalterel.Core.Project.CustomForms.Json;

namespace Ixrerio.Data.CustomForms.Json
{
    public class Responses : IResponses
    {
        [JsonConverter(typeof(ConcreteDictionaryTypeConverter<string, ResponseGroup, IResponseGroup>))]
        public Dictionary<string, IResponseGroup> Groups { get; set; }
    }
}
