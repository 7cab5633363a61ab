/*
 * Holds a result string with its key and data path, set once in the constructor and read-only
 * afterwards.
 */
namespace Ixrerio.Rpt.DataParse
{
    internal class SecResult
    {
        /// <summary>
        /// The empty defaults are always overwritten by the constructor, so a null argument stays
        /// null.
        /// </summary>
        private readonly string _result = "";
        private readonly string _key = "";
        private readonly string _dataPath = "";

        public SecResult(string result, string key, string dataPath)
        {
            _result = result;
            _key = key;
            _dataPath = dataPath;
        }

        public string Result
        {
            get { return _result; }
        }

        public string Key
        {
            get { return _key; }
        }

        public string DataPath
        {
            get { return _dataPath; }
        }
    }
}
