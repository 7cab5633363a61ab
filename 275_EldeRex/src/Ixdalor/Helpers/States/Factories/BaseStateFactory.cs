using Ixrerio.Busi;

namespace Ixdalor.Helpers.States.Factories
{
    /// <summary>
    /// Provides an abstract class to create states of fields on screen.
    /// </summary>
    public abstract class BaseStateFactory : IStateFactory
    {
        public abstract bool CanCreateState (string id);

        public abstract IFieldState CreateField (string id);

        /// <summary>
        /// Shared by every factory: a header is built from its id alone, whatever section it
        /// belongs to.
        /// </summary>
        public IHeaderState CreateHeader(string id)
        {
            return new HeaderState(id);
        }
    }
}
