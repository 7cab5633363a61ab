/*
 * Holds two optional callbacks that open and close a progress reporter, and calls each one only
 * when it has been assigned.
 */
namespace Core.Sys
{
    public class DynamicProgressDelegates
    {
        public OpenDynamicProgressHandler OpenDynamicProgressFunction;

        public CloseDynamicProgressHandler CloseDynamicProgressFunction;

        /// <summary>
        /// When no open callback is assigned this returns null, so callers must cope with having no
        /// reporter.
        /// </summary>
        public IDynamicProgress OnOpenDynamicProgress()
        {
            if (OpenDynamicProgressFunction != null)
            {
                return OpenDynamicProgressFunction();
            }
            return null;
        }

        ///<param name="prog">prog</param>
        public void OnCloseDynamicProgress(IDynamicProgress prog)
        {
            if (CloseDynamicProgressFunction != null)
            {
                CloseDynamicProgressFunction(prog);
            }
        }
    }
}
