// Core.UI's form that carries the program's core state: the base of the XactNet client form (108's BaseClient)
// and of Ixrerio's Xm8Form (157), which hand it the state through Initialize and read it back as CoreState.
// No file of the tree declares it.
using Core.Interface.ITables;

namespace Core.UI
{
	public class CoreForm : FormBase
	{
		public ICoreState CoreState { get; private set; }

		public virtual void Initialize(ICoreState coreState)
		{
			CoreState = coreState;
		}
	}
}
