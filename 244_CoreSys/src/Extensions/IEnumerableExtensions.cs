using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Core.Sys.Extensions {

  public static partial class IEnumerableExtensions {

    /// <summary>
    /// Every item in IEnumerable gets the body invocation and is awaited
    ///
    /// Sample use:
    /// <code>
    /// // Use WhenAll(IEnumerable T)
    /// var tasks = new List<Tasks>();
    /// foreach (var request in requests) {
    ///   tasks.Add(this.MakeRequest(request));
    ///   await Task.WhenAll(tasks);
    /// }
    /// </code>
    /// Becomes
    /// <code>
    /// // ForEachAsync
    /// await requests.ForEachAsync(async request => {
    ///   await this.MakeRequest(request);
    /// });
    /// </code>
    /// </summary>
    public static Task ForEachAsync<T>(this IEnumerable<T> source, System.Func<T, Task> body, int degreeOfParallelism = 10) {
      return Task.WhenAll(
        from partition in Partitioner.Create(source).GetPartitions(degreeOfParallelism)
        select Task.Run(async delegate {
          using (partition)
            while (partition.MoveNext())
              await body(partition.Current);
        }));
    }
  }
}
