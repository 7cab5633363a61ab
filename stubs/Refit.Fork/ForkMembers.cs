// Stand-in for members of the Refit fork that Shared.Networking was written against (not in NuGet's Refit, not
// served anywhere): a per-method custom reader of the reply, the attribute naming it, and the attribute marking
// a string argument to be sent JSON-encoded. NuGet's Refit does not read these attributes.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace Refit
{
    /// <summary>Reads a reply into T in place of Refit's JSON reading.</summary>
    public interface ICustomDeserializer<T>
    {
        Task<T> Deserialize(HttpResponseMessage response);
    }

    /// <summary>Names the ICustomDeserializer type that reads a method's reply.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class DeserializerAttribute : Attribute
    {
        public DeserializerAttribute(Type deserializerType)
        {
            DeserializerType = deserializerType;
        }

        public Type DeserializerType { get; }
    }

    /// <summary>Marks an argument that is sent JSON-encoded.</summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public class JsonPreserializerAttribute : Attribute
    {
    }
}
