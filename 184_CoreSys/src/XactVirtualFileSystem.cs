/*
 * Read-only file-system abstraction. Directories hand out subdirectories and files by name and
 * list their contents, optionally by pattern and search depth. Files open a read stream. Every
 * name, path, returned object and list is annotated not null, so existence is asked for separately
 * through Exists.
 */
namespace Core.Sys
{
    using JetBrains.Annotations;
    using System;
    using System.Collections.Generic;
    using System.IO;

    public interface IVirtualFile
    {
        [NotNull]
        string FullName { get; }

        [NotNull]
        string Name { get; }

        [NotNull]
        IVirtualDirectory Directory { get; }

        bool Exists();

        [NotNull]
        Stream OpenRead();
    }

    public interface IVirtualDirectory
    {
        [NotNull]
        string FullName { get; }

        [NotNull]
        string Name { get; }

        bool Exists();

        [NotNull]
        IVirtualDirectory SubDirectory(String name);

        [NotNull]
        IVirtualFile SubFile(String name);

        [NotNull]
        List<IVirtualDirectory> GetDirectories();

        [NotNull]
        List<IVirtualFile> GetFiles();

        [NotNull]
        List<IVirtualFile> GetFiles(String pattern, SearchOption searchOption);
    }
}
