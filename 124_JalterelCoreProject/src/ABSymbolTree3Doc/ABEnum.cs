/*
 * Carries the state of one enumeration step: a pair set used as a filter, an item number, the last
 * answer and a parent handler. Callers set all of them, and the class adds no logic of its own.
 */
namespace Jalterel.Core.Project.ABSymbolTree3Doc
{
	//****************************************************************
	public class ABEnum
	{
		private ABPairSet _psWorking;

		//==================================================
		public ABEnum()
		{ 
		}

		//==================================================
		public ABEnum( ABPairSet pairSet )
		{
			_psWorking = pairSet;
		}

		//==================================================
		public int ItemNum
		{
			get; set;
		}

		//==================================================
		public object LastAnswer
		{
			get; set;
		}

		//==================================================
		public ABPairSet GetFilter()
		{
			// Null when the object was built with the parameterless constructor.
			return _psWorking;
		}

		//==================================================
		public IIteratedXpertVarDoc ABHandlerParent
		{
			get;
			set;
		}
	}
}
