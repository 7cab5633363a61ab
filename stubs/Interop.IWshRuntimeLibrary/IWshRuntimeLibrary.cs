// Stand-in for the Windows Script Host object library, for Core.UI (109)'s NetworkTypicalForm, which makes
// and reads program shortcuts. Windows .lnk files are not written here: a shortcut is kept at its path as
// plain "Name=value" lines (TargetPath, Arguments, WorkingDirectory, IconLocation, Description), which
// CreateShortcut reads back. For 107 (Ixrerio.App.Helper's FirstTime, which backs up the shortcuts in the
// desktop and start-menu folders): IWshShell3's SpecialFolders, named as the script host names them.
using System;
using System.Collections.Generic;
using System.IO;

namespace IWshRuntimeLibrary
{
    /// <summary>A program shortcut.</summary>
    public interface IWshShortcut
    {
        string FullName { get; }
        string TargetPath { get; set; }
        string Arguments { get; set; }
        string WorkingDirectory { get; set; }
        string IconLocation { get; set; }
        string Description { get; set; }
        void Save();
    }

    /// <summary>The script host's shell object.</summary>
    public interface WshShell
    {
        object CreateShortcut(string pathLink);
    }

    /// <summary>The special folders by their script-host names.</summary>
    public interface IWshCollection
    {
        object Item(ref object index);
    }

    /// <summary>The shell object with its special folders.</summary>
    public interface IWshShell3 : WshShell
    {
        IWshCollection SpecialFolders { get; }
    }

    /// <summary>The shell object: makes shortcuts, reading an existing one's settings.</summary>
    public class WshShellClass : IWshShell3
    {
        public IWshCollection SpecialFolders { get { return new Folders(); } }

        private sealed class Folders : IWshCollection
        {
            // An unknown name gives null.
            public object Item(ref object index)
            {
                switch (index as string)
                {
                    case "Desktop": return Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
                    case "AllUsersDesktop": return Environment.GetFolderPath(Environment.SpecialFolder.CommonDesktopDirectory);
                    case "StartMenu": return Environment.GetFolderPath(Environment.SpecialFolder.StartMenu);
                    case "AllUsersStartMenu": return Environment.GetFolderPath(Environment.SpecialFolder.CommonStartMenu);
                    default: return null;
                }
            }
        }

        public object CreateShortcut(string pathLink)
        {
            return new Shortcut(pathLink);
        }

        private sealed class Shortcut : IWshShortcut
        {
            private readonly Dictionary<string, string> _values = new Dictionary<string, string>();

            public Shortcut(string path)
            {
                FullName = path;
                if (!File.Exists(path)) return;
                foreach (var line in File.ReadAllLines(path))
                {
                    var i = line.IndexOf('=');
                    if (i > 0) _values[line.Substring(0, i)] = line.Substring(i + 1);
                }
            }

            public string FullName { get; private set; }
            public string TargetPath { get { return Get("TargetPath"); } set { _values["TargetPath"] = value; } }
            public string Arguments { get { return Get("Arguments"); } set { _values["Arguments"] = value; } }
            public string WorkingDirectory { get { return Get("WorkingDirectory"); } set { _values["WorkingDirectory"] = value; } }
            public string IconLocation { get { return Get("IconLocation"); } set { _values["IconLocation"] = value; } }
            public string Description { get { return Get("Description"); } set { _values["Description"] = value; } }

            public void Save()
            {
                var lines = new List<string>();
                foreach (var pair in _values) lines.Add(pair.Key + "=" + pair.Value);
                File.WriteAllLines(FullName, lines);
            }

            private string Get(string name)
            {
                string value;
                return _values.TryGetValue(name, out value) ? value : string.Empty;
            }
        }
    }
}
