// Stand-in for Lucene.Net 3.x Store (Directory, FSDirectory, RAMDirectory, LockFactory, NoLockFactory), for this project (see Compat.cs).
extern alias L48;
using System;
using System.IO;
using LS = L48::Lucene.Net.Store;

#if MOBILE_LUCENE
namespace Mobile.Lucene.Net.Store
#else
namespace Lucene.Net.Store
#endif
{
    /// <summary>Where index files live.</summary>
    public abstract class Directory : IDisposable
    {
        internal readonly LS.Directory Inner;

        internal Directory(LS.Directory inner)
        {
            Inner = inner;
        }

        public void Close()
        {
            Inner.Dispose();
        }

        public void Dispose()
        {
            Close();
        }
    }

    /// <summary>Index files in a folder of the file system; the folder is made when the index is first written.</summary>
    public class FSDirectory : Directory
    {
        private FSDirectory(LS.FSDirectory inner)
            : base(inner)
        {
        }

        public static FSDirectory Open(string path)
        {
            return new FSDirectory(LS.FSDirectory.Open(path));
        }

        public static FSDirectory Open(DirectoryInfo path)
        {
            return new FSDirectory(LS.FSDirectory.Open(path));
        }

        public static FSDirectory Open(DirectoryInfo path, LockFactory lockFactory)
        {
            return new FSDirectory(LS.FSDirectory.Open(path, lockFactory.Inner));
        }
    }

    /// <summary>Index files held in memory.</summary>
    public class RAMDirectory : Directory
    {
        public RAMDirectory()
            : base(new LS.RAMDirectory())
        {
        }
    }

    /// <summary>How writers lock a directory.</summary>
    public abstract class LockFactory
    {
        internal readonly LS.LockFactory Inner;

        internal LockFactory(LS.LockFactory inner)
        {
            Inner = inner;
        }
    }

    /// <summary>Takes no locks (for readers of folders nobody writes to while they read).</summary>
    public class NoLockFactory : LockFactory
    {
        private static readonly NoLockFactory Singleton = new NoLockFactory();

        public NoLockFactory()
            : base(LS.NoLockFactory.GetNoLockFactory())
        {
        }

        public static NoLockFactory GetNoLockFactory()
        {
            return Singleton;
        }
    }
}
