/*
 * Provides extensions that deep-copy a variable document, test it against question/answer pairs
 * and load it from one. Compare(ABPair) first matches the name through Compare(ABQuestion), then
 * compares the pair's answer with Value through CompareCoerced. PutABPair writes exactly the
 * fields these comparisons read.
 */
using System;
using System.Reflection;
using Jalterel.Core.Project.ABSymbolTree3Doc;

namespace Jalterel.Core.Project.Extensions.ABSymbolTree3Doc
{
	public static class XpertVarDocExtensions
	{
		public static void CopyTo(this IXpertVarDoc source, IXpertVarDoc dest)
		{
			dest.Name = source.Name;
			dest.IsEnum = source.IsEnum;
			dest.Value = source.Value;

			dest.XpertVarItems.Clear();
			foreach (IXpertVarDoc srcChild in source.XpertVarItems)
			{
				var destChild = dest.CreateXpertVarItem();
				srcChild.CopyTo(destChild);
				dest.XpertVarItems.Add(destChild);
			}

			dest.IteratedXpertVarItems.Clear();
			foreach (IIteratedXpertVarDoc srcChild in source.IteratedXpertVarItems)
			{
				var destChild = dest.CreateIteratedXpertVarItem();
				srcChild.CopyTo(destChild);
				dest.IteratedXpertVarItems.Add(destChild);
			}
		}

		public static bool HasChildren(this IXpertVarDoc doc)
		{
			return doc.XpertVarItems.Count + doc.IteratedXpertVarItems.Count > 0;
		}

		public static bool Compare(this IXpertVarDoc doc, ABPair pair)
		{
			if (doc.Compare(pair.Question))
			{
				object answer = pair.Answer.Answer;
				if (doc.CompareCoerced(answer, doc.Value))
				{
					return true;
				}
			}

			return false;
		}

		public static bool CompareCoerced(this IXpertVarDoc doc, object obj1, object obj2)
		{
			if (obj1 == null && obj2 == null) return true;
			if (obj1 == null || obj2 == null) return false;

			// Two primitives are compared as doubles, so int 3 and double 3.0 match. A string "3"
			// against int 3 falls through to Equals and does not match.
			if (obj1.GetType().GetTypeInfo().IsPrimitive && obj2.GetType().GetTypeInfo().IsPrimitive)
			{
				double dbl1 = Convert.ToDouble(obj1);
				double dbl2 = Convert.ToDouble(obj2);
				return dbl1 == dbl2;
			}

			return obj1.Equals(obj2);
		}

		public static bool Compare(this IXpertVarDoc doc, ABQuestion quest)
		{
			// A nonzero QuestionID matches only an enum document, while zero matches on name
			// alone.
			return String.Compare(doc.Name, quest.Question, StringComparison.CurrentCultureIgnoreCase) == 0 &&
			       (quest.QuestionID == 0 || doc.IsEnum);
		}

		public static void PutABPair(this IXpertVarDoc doc, ABPair pair)
		{
			doc.Name = pair.Question.Question;
			// IsEnum follows the same nonzero-QuestionID rule that Compare(ABQuestion) checks.
			doc.IsEnum = pair.Question.QuestionID != 0;
			doc.Value = pair.Answer.Answer;
		}
	}
}
