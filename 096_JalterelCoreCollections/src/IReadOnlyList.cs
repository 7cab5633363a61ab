/*
 * Read-only list contract exposing an element count and indexed reads.
 */
using System.Collections.Generic;

namespace Jalterel.Core.Collections
{
    public interface IReadOnlyList<out T> : IEnumerable<T>
    {
        int Count { get; }
        T this[int index] { get; }
    }
}
