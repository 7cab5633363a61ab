/*
 * Controls a progress display that is shown, updated through SetAction, SetN and SetM, and closed.
 */
namespace Core.Busi
{
    public interface IProgressProvider
    {
        bool EnableParent(bool enable);
        void Show();
        void Close();
        void Initialize(string init);
        void DisableCancel();
        void SetN(int n);
        void SetM(int m);
        void SetAction(string action);
    }
}
