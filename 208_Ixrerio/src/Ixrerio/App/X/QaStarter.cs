/*
 * Ties QaAgent to a scope: the constructor calls QaAgent.Start and Dispose calls QaAgent.Exit, so
 * a using block brackets the agent's run.
 */
using System;
using Core.Data;

namespace Ixrerio.App.X
{
    internal class QaStarter : IDisposable
    {
        #region ctor
        internal QaStarter()
        {
            QaAgent.Start();
        }
        #endregion

        #region Dispose
        public void Dispose()
        {
            QaAgent.Exit();
        }
        #endregion
    }
}
