/*
 * Declares the XC service command set and the WCF duplex contract over which clients call the
 * service and the service calls clients back. The base interface has no ServiceContract attribute,
 * so the IPC contract redeclares each base member with OperationContract to make it callable over
 * the pipe. The IPC contract also adds a connection check and download and import triggers. The
 * callback contract carries the two completion notices from the service to the client.
 */
using System;
using System.ServiceModel;
using Core.Sys;
using static Ixrerio.Busi.XCMilUpdateMgr;

namespace Ixrerio.Busi
{
    /// <summary>
    /// Interface unifying contract and callbacks for the XC service, shared between
    /// Client and Server.
    /// </summary>
    public interface IXCServiceCommand
    {
        bool SubscribeToCallbacks();
        bool UnsubscribeFromCallbacks();
        void AbortUpdate();
        XCServiceOperationalState PauseUpdate(TimeSpan duration);
        bool ResumeUpdate();
        XCServiceOperationalState GetOperationalState();
        /// <summary>
        /// The out parameters return a department name, a percent complete and department counts;
        /// department is marked NotNull.
        /// </summary>
        bool GetUpdateInfo([NotNull] out string department, out int pctComplete, out int departmentsComplete, out int totalDepartments);
        void SetMonitorIsOpen(bool value);
    }

    /// <summary>
    /// Contract for the XC service name pipe IPC server.
    /// </summary>
    [ServiceContract(CallbackContract = typeof(IXCServiceCommandCallback))]
    public interface IXCServiceCommandIPC : IXCServiceCommand
    {
        // Utility functions
        [OperationContract]
        bool VerifyConnection();

        [OperationContract]
        bool DownloadNow();

        [OperationContract]
        bool ImportNow(string smartObjectPath);

        // IXCServiceCommand Implementation
        [OperationContract]
        bool SubscribeToCallbacks();

        [OperationContract]
        bool UnsubscribeFromCallbacks();

        /// <summary>
        /// One-way: the caller does not wait for the service to run it and gets back no result or
        /// fault.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void AbortUpdate();

        [OperationContract]
        XCServiceOperationalState PauseUpdate(TimeSpan duration);

        [OperationContract]
        bool ResumeUpdate();

        [OperationContract]
        XCServiceOperationalState GetOperationalState();

        [OperationContract]
        bool GetUpdateInfo([NotNull] out string department, out int pctComplete, out int departmentsComplete, out int totalDepartments);

        [OperationContract(IsOneWay = true)]
        void SetMonitorIsOpen(bool value);
    }

    /// <summary>
    /// Internal callback contract; both operations are one-way, so the service never waits on a
    /// client's handler.
    /// </summary>
    [ServiceContract]
    interface IXCServiceCommandCallback
    {
        [OperationContract(IsOneWay = true)]
        void DownloadComplete(Boolean success, UpdateResult result, String message);

        [OperationContract(IsOneWay = true)]
        void ImportComplete(Boolean success, UpdateResult result, String message);
    }
}
