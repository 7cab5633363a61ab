/*
 * Implements IFileInterface over System.IO's File and Directory classes. Most methods report
 * failure as false, or as the default value, instead of throwing. DeleteFile and DeleteDirectory
 * call straight through, so their exceptions reach the caller. SafeDelete wraps DeleteFile to get
 * the quiet form.
 */
using System;
using System.IO;
using Core.Sys.Windows.Interface;

namespace Core.Sys.Windows
{
    public class WindowsFileSystem : IFileInterface
    {
        public bool AppendAllText(string path, string contents)
        {
            return WrapCallWithTryCatch(() => File.AppendAllText(path, contents));
        }

        public bool CreateDirectory(string path)
        {
            // The braces make this a statement lambda, which fits only the Action overload.
            // Without them the Func overload would be chosen, and it returns a DirectoryInfo, not
            // a bool.
            return WrapCallWithTryCatch(() => { Directory.CreateDirectory(path); });
        }

        public bool CreateFile(string path)
        {
            return WrapCallWithTryCatch(() =>
            {
                // Disposing the returned stream closes the handle at once, leaving an empty file.
                // A file already at the path is overwritten.
                using (File.Create(path))
                {
                }
            });
        }

        public void DeleteDirectory(string path)
        {
            Directory.Delete(path);
        }

        public void DeleteFile(string path)
        {
            File.Delete(path);
        }

        public bool DirectoryExists(string path)
        {
            // Both overloads fit this lambda, and C# prefers the Func one. The result is therefore
            // Directory.Exists itself, or false if that call throws.
            return WrapCallWithTryCatch(() => Directory.Exists(path));
        }

        public bool FileExists(string path)
        {
            return WrapCallWithTryCatch(() => File.Exists(path));
        }

        public bool WriteAllBytes(string path, byte[] bytesToWrite)
        {
            return WrapCallWithTryCatch(() => File.WriteAllBytes(path, bytesToWrite));
        }

        public bool TryReadAllBytes(string path, out byte[] readBytes)
        {
            readBytes = null;

            try
            {
                readBytes = File.ReadAllBytes(path);

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Returns true when the file is absent or deleted, and false only when the check or the
        /// delete throws.
        /// </summary>
        public bool SafeDelete(string path)
        {
            return WrapCallWithTryCatch(() =>
            {
                if (FileExists(path))
                {
                    DeleteFile(path);
                }
            });
        }

        /// <summary>
        /// Tries up to 10 random GUID names and returns the first one not found under rootPath, as
        /// a bare name without the path. It returns an empty string if all ten exist or if
        /// combining the path throws.
        /// </summary>
        public string GetNewFileName(string rootPath)
        {
            try
            {
                const int numberOfIterationsToCheck = 10;

                for (var index = 0; index < numberOfIterationsToCheck; ++index)
                {
                    // Get a random filename and see if it already exists on the disk. If it does, skip ahead to the next guid.
                    var filename = Guid.NewGuid().ToString();

                    if (!File.Exists(Path.Combine(rootPath, filename)))
                    {
                        return filename;
                    }
                }
            }
            catch (Exception)
            {
            }
            return string.Empty;
        }

        private static bool WrapCallWithTryCatch(Action action)
        {
            try
            {
                action();

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private static T WrapCallWithTryCatch<T>(Func<T> func)
        {
            try
            {
                return func();
            }
            catch (Exception)
            {
                return default(T);
            }
        }
    }
}
