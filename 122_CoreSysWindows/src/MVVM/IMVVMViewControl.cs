/*
 * Contract for a control view that receives its view model through Initialize.
 */
namespace Core.Sys.Windows.MVVM
{
    /// <summary>
    /// Both type parameters are contravariant ("in").
    /// </summary>
    public interface IMVVMViewControl<in VewModelType, in EventArgsType> where VewModelType : ViewModelBase<EventArgsType> where EventArgsType : ViewModelBaseEventArgs
    {
        void Initialize(VewModelType vewModel);
    }
}
