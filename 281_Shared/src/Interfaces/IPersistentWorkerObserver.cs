/*
 * Callback pair a persistent worker uses to report progress and completion by worker identifier.
 */
namespace Shared.Interfaces
{
    public interface IPersistentWorkerObserver
    {
        void WorkerProgressChanged(string workerIdentifier, int progressPercentage, object stateData);
        void WorkerCompleted(string workerIdentifier, object stateData);
    }
}
