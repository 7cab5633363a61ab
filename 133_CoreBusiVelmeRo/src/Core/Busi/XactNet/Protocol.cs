/*
 * Abstract base for protocol steps that share one ProtocolManager. Subclasses implement DoStep and
 * read _step, which outside code sets through the write-only Step property. They reach the control
 * and data connections through that manager. Two helpers turn an unexpected reply on the control
 * connection into a VelmeRoException, which they return rather than throw. Disposing a Protocol
 * also disposes the manager it was given.
 */
using System;
using System.Collections.Generic;

using Core.Data;
using Core.Data.XactNet;
using Core.Data.VelmeRo;
using Core.Busi.VelmeRo;

namespace Core.Busi.XactNet
{
    abstract internal class Protocol : IDisposable
    {
        #region Constructor
        protected Protocol(ProtocolManager manager)
        {
            this._mgr = manager;
        }
        #endregion

        #region Fields
        protected ProtocolManager _mgr;
        protected int _step;
        #endregion

        #region Properties
        /// <summary>
        /// Read through the manager on every access, so it reflects the connection the manager
        /// holds at that moment. After Dispose, _mgr is null and this getter throws
        /// NullReferenceException.
        /// </summary>
        protected ControlConnection CtrlConn
        {
            get
            {
                return this._mgr.CtrlConn;
            }
        }

        protected DataConnection DataConn
        {
            get
            {
                return this._mgr.DataConn;
            }
        }

        internal int Step
        {
            set
            {
                this._step = value;
            }
        }
        #endregion

        #region Methods
        internal abstract void DoStep();

        /// <summary>
        /// Does nothing by default; subclasses may override it to release step-specific state.
        /// </summary>
        internal virtual void Cleanup()
        {
        }

        /// <summary>
        /// Always logs the last opcode as an error. If the connection reports Error, an error code
        /// that IsVelmeRoAddressError accepts is also stored on the manager, and the returned
        /// exception is GenericError carrying the control connection's error code. Any other opcode
        /// gives UnexpectedData.
        /// </summary>
        protected VelmeRoException UnexpectedOpcodeError(Connection conn)
        {
            this._mgr.OnLogMessage(string.Format("Unexpected Opcode: {0}", conn.LastOpcode), true, LogLevel.Error);
            if (conn.Opcode == Opcode.Error)
            {
                if (ProtocolManager.IsVelmeRoAddressError(conn.VelmeRoError))
                {
                    this._mgr.VelmeRoAddressError = conn.VelmeRoError;
                }
                return new VelmeRoException(ExceptionType.GenericError, this.CtrlConn.VelmeRoError);
            }
            return new VelmeRoException(ExceptionType.UnexpectedData);
        }

        /// <summary>
        /// Returns null when the control connection reports Error with a code in allowedErrors, so
        /// the caller can go on; a null list allows no codes. For any other Error, only Handshake,
        /// Registration and GenericError carry the error code, and other types are created without
        /// it. A non-error opcode is handed to UnexpectedOpcodeError, which also logs it.
        /// </summary>
        protected VelmeRoException TestForException(ExceptionType exceptionType, List<int> allowedErrors)
        {
            Opcode opcode = this._mgr.CtrlConn.Opcode;
            if (opcode == Opcode.Error)
            {
                if (allowedErrors != null && allowedErrors.Contains(this._mgr.CtrlConn.VelmeRoError))
                {
                    return null;
                }
                else
                {
                    switch (exceptionType)
                    {
                        case ExceptionType.Handshake:
                        case ExceptionType.Registration:
                        case ExceptionType.GenericError:
                            return new VelmeRoException(exceptionType, this._mgr.CtrlConn.VelmeRoError);
                    }
                    return new VelmeRoException(exceptionType);
                }
            }
            return this.UnexpectedOpcodeError(this._mgr.CtrlConn);
        }
        #endregion


        #region IDisposable Members
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Setting _mgr to null turns a second Dispose into a no-op instead of disposing
                // the shared manager twice.
                if (this._mgr != null)
                {
                    this._mgr.Dispose();
                    this._mgr = null;
                }
            }
        }
        #endregion
    }
}
