using Core.Sys.NoRes;
using System.Collections.Generic;
using System.IO;

namespace Core.Sys {

  /// <summary>
  /// Abstraction of a directory, giving access to its subdirectories and files.
  /// </summary>
  public interface IVirtualDirectory {
    [NotNull]
    string FullName { get; }

    // Various wrappers 
    bool Exists();
    [NotNull]
    IVirtualDirectory SubDirectory(string name);
    [NotNull]
    IVirtualFile SubFile(string name);

    [NotNull]
    List<IVirtualDirectory> GetDirectories();
    [NotNull]
    List<IVirtualFile> GetFiles();
    [NotNull]
    List<IVirtualFile> GetFiles(string pattern, SearchOption searchOption);
  }
}
