// Stand-in for the Microsoft Project COM library (the application, its projects and tasks), for
// this project. No Project application is registered here: creating ApplicationClass fails as an
// unregistered class does, the path Core.Data.ThirdPartyApps.MSProj.Init takes when Project is
// not installed.
using System.Runtime.InteropServices;

namespace MSProject
{
    public enum PjPoolOpen
    {
        pjDoNotOpenPool
    }

    public enum PjFileFormat
    {
        pjMPP
    }

    public enum PjSaveType
    {
        pjPromptSave
    }

    public interface Task
    {
        string Name { get; }

        int UniqueID { get; }

        string Predecessors { get; set; }

        object Start { get; set; }

        /// <summary>
        /// In minutes.
        /// </summary>
        object Duration { get; set; }
    }

    public interface Tasks : System.Collections.IEnumerable
    {
        int Count { get; }

        /// <summary>
        /// Adds a task named name at the 1-based position before.
        /// </summary>
        Task Add(object name, object before);
    }

    public interface _IProjectDoc
    {
        Tasks Tasks { get; }
    }

    public interface Project : _IProjectDoc
    {
    }

    public interface Projects
    {
        Project Add(object displayProjectInfo, object template, object fileNewDialog);
    }

    public class ApplicationClass
    {
        const int REGDB_E_CLASSNOTREG = unchecked((int)0x80040154);

        public ApplicationClass()
        {
            throw NotRegistered();
        }

        static COMException NotRegistered()
        {
            return new COMException("The Project application COM class is not registered.", REGDB_E_CLASSNOTREG);
        }

        public bool Visible
        {
            get { throw NotRegistered(); }
            set { throw NotRegistered(); }
        }

        public Projects Projects { get { throw NotRegistered(); } }

        public Project ActiveProject { get { throw NotRegistered(); } }

        public bool FileOpen(object name, object readOnly, object a3, object a4, object a5, object a6, object a7,
            object a8, object a9, object a10, object a11, PjPoolOpen poolOpen, object a13, object a14, object a15,
            object a16) { throw NotRegistered(); }

        public bool FileSaveAs(object name, PjFileFormat format, object a3, object a4, object a5, object a6, object a7,
            object a8, object a9, object a10, object a11, object a12, object a13, object a14, object a15, object a16,
            object a17, object a18, object a19) { throw NotRegistered(); }

        public void Quit(PjSaveType saveChanges) { throw NotRegistered(); }
    }
}
