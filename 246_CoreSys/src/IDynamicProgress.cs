/*
 * Progress reporting in nested steps: Push begins a step with a maximum, and Pop ends it.
 */
namespace Core.Sys {
    public interface IDynamicProgress {
        void Push(string action, int maximum, AllowCancelEnum allowCancel);
        string Item { set; }
        int Value { set; }
        bool Pop();
        bool Cancelled { get; }
    }
}
