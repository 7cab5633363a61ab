/*
 * Holds a project name and a server name for an upload as two string properties.
 */
namespace Ixrerio.UI.Global
{
    public class UploadServerData
    {
        private string _projName = "";

        public string ProjectName
        {
            get { return _projName; }
            set { _projName = value; }
        }

        private string _server = "";

        public string Server
        {
            get { return _server; }
            set { _server = value; }
        }

        /// <summary>
        /// Both values start as empty strings rather than null.
        /// </summary>
        public UploadServerData()
        {
            _projName = "";
            _server = "";
        }

        /// <summary>
        /// The values are stored exactly as given, so passing null stores null.
        /// </summary>
        public UploadServerData(string projectName, string server)
        {
            _projName = projectName;
            _server = server;
        }

    }
}
