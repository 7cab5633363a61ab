/*
 * Contract for a dialog view that receives its view model through Initialize.
 */
namespace Core.Sys.Windows.MVVM
{
    /// <summary>
    /// Both type parameters are contravariant ("in").
    /// </summary>
    public interface IMVVMViewDialog<in VewModelType, in EventArgsType> where VewModelType : ViewModelBase<EventArgsType> where EventArgsType : ViewModelBaseEventArgs
    {
        void Initialize(VewModelType vewModel);
    }
}
