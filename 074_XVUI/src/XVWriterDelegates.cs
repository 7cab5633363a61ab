/*
 * Extends WriterDelegates with a settable navigation callback and a shutdown handler fixed at
 * construction.
 */
using Core.Busi.VelmeRo;
using Ixrerio.UI.EWD;

namespace XV.UI
{
    public class XVWriterDelegates : WriterDelegates
    {
        /// <summary>
        /// Public field that stays null until assigned, and invoking it while null throws.
        /// </summary>
        public NavigateDelegate Navigate;
        public readonly NeedToShutdownHandler NeedToShutdownFunction;
        public XVWriterDelegates(NeedToShutdownHandler needToShutdownFunction)
        {
            this.NeedToShutdownFunction = needToShutdownFunction;
        }
    }
}
