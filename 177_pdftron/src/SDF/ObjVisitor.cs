using System;

namespace pdftron.SDF
{
	/// <summary>
	/// Receives an object through Obj.Accept, one Visit call for the object's type; each does
	/// nothing unless a subclass overrides it.
	/// </summary>
	public class ObjVisitor
	{
		public virtual void VisitBool(Obj obj)
		{
		}
		public virtual void VisitNumber(Obj obj)
		{
		}
		public virtual void VisitNull(Obj obj)
		{
		}
		public virtual void VisitStr(Obj obj)
		{
		}
		public virtual void VisitName(Obj obj)
		{
		}
		public virtual void VisitArray(Obj obj)
		{
		}
		public virtual void VisitDict(Obj obj)
		{
		}
		public virtual void VisitStream(Obj obj)
		{
		}
	}
}
