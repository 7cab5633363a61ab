/*
 * Read-only set contract exposing an element count and a membership test.
 */
using System.Collections.Generic;

// ReSharper disable once CheckNamespace
namespace Jalterel.Core.Collections
{
    public interface IReadOnlySet<T> : IEnumerable<T>
    {
        int Count { get; }
        bool Contains(T item);
    }
}
