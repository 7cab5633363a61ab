// Stand-in for the QA Agent COM library (IQaAgent and the CQaAgent coclass), for this project.
// No QA Agent COM server is registered here: creating CQaAgent fails as an unregistered class
// does, the path Core.Data.QaAgent.Load() takes when the agent is not installed.
using System.Runtime.InteropServices;

namespace QA
{
    public interface IQaAgent
    {
        /// <summary>
        /// Raises the QA flag for the given process.
        /// </summary>
        void Start(int processId);

        /// <summary>
        /// Lowers the QA flag for the given process.
        /// </summary>
        void Exit(int processId);

        /// <summary>
        /// The registry key the agent reads its settings under.
        /// </summary>
        void SetBaseRegistryKey(string baseRegistryKey);

        /// <summary>
        /// Non-zero hides the agent's disable option.
        /// </summary>
        int HideDisableOption { get; set; }
    }

    public class CQaAgent : IQaAgent
    {
        const int REGDB_E_CLASSNOTREG = unchecked((int)0x80040154);

        public CQaAgent()
        {
            throw new COMException("The QA Agent COM class is not registered.", REGDB_E_CLASSNOTREG);
        }

        public void Start(int processId) { }

        public void Exit(int processId) { }

        public void SetBaseRegistryKey(string baseRegistryKey) { }

        public int HideDisableOption { get; set; }
    }
}
