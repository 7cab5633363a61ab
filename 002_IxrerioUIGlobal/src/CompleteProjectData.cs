/*
 * Plain holder for a project's name, type code and status strings. The parameterless constructor
 * leaves all three null. The other constructor sets them through the properties, and none of the
 * values is checked.
 */
using System;

namespace Ixrerio.UI.Global
{
    public class CompleteProjectData
    {
        private string _projName;
        private string _typeCode;
        private string _status;

        public CompleteProjectData()
        {
        }

        public CompleteProjectData(string projectName, string typeCode, string status)
        {
            ProjectName = projectName;
            TypeCode = typeCode;
            Status = status;
        }

        public string ProjectName
        {
            get { return _projName; }
            set { _projName = value; }
        }

        public string TypeCode
        {
            get { return _typeCode; }
            set { _typeCode = value; }
        }

        public string Status
        {
            get { return _status; }
            set { _status = value; }
        }
    }
}
