using System;

namespace Core.Rpt.Data
{
	/// <summary>
	/// EvaluatorItem is used in 2 ways.
	///  1. When a token is being printed, this object is used to contain the evaluated value 
	///  being printed.
	///  2. For an end-user to create simple evaluators and immediately use them. Both usages
	///  are fundamentally the same.
	/// </summary>
	public class EvaluatorItem
	{
		#region instance variables
		private Type _returnType;
		private string _expression;
		private string _name;
		#endregion
		#region public instance methods

		/// <summary>
		/// The values are stored as given, without any checks, and every one can be replaced later
		/// through its property.
		/// </summary>
		public EvaluatorItem(Type returnType, string expression, string name)
		{
			_returnType = returnType;
			_expression = expression;
			_name = name;
		}

		public Type ReturnType
		{
			get
			{
				return _returnType;
			}

			set
			{
				_returnType = value;
			}
		}

		public string Expression
		{
			get
			{
				return _expression;
			}

			set
			{
				_expression = value;
			}
		}

		public string Name
		{
			get
			{
				return _name;
			}

			set
			{
				_name = value;
			}
		}

		#endregion
	}
}
