namespace Ixrerio.UI.Reporting
{
    /// <summary>
    /// A token or section's name and data path, with the description the breadcrumb shows for it.
    /// Two pairs are equal when name and data path are (the duplicate check lists each once); the
    /// duplicate message lists the names.
    /// </summary>
    internal class PathPair
    {
        internal readonly string _name;
        internal readonly string _desc;
        internal readonly string _dataPath;

        internal PathPair(string name, string dataPath)
            : this(name, name, dataPath)
        {
        }

        internal PathPair(string name, string desc, string dataPath)
        {
            _name = name;
            _desc = desc;
            _dataPath = dataPath;
        }

        public override bool Equals(object obj)
        {
            var other = obj as PathPair;
            return other != null && other._name == _name && other._dataPath == _dataPath;
        }

        public override int GetHashCode()
        {
            return (_name ?? "").GetHashCode() ^ (_dataPath ?? "").GetHashCode();
        }

        public override string ToString()
        {
            return _name;
        }
    }
}
