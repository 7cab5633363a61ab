/*
 * BaseFieldState holds the shared field flags and an untyped object value. BaseFieldState<T> hides
 * that value with a typed Val and routes the IFieldState.Val view through it.
 */
using System;
using Ixrerio.Busi;

namespace Ixdalor.Helpers.States
{
	public abstract class BaseFieldState : BaseState, IFieldState
	{
		public BaseFieldState(string id, StateType stateType, RequiredField requiredField)
			: base(id, stateType)
		{
			RequiredField = requiredField;
		}

		/// <summary>
		/// Required is freely settable and kept apart from RequiredField, which is fixed at
		/// construction.
		/// </summary>
		public bool Required { get; set; }
		public RequiredField RequiredField { get; }
		public bool ReadOnly { get; set; }
		public string Format { get; set; }
		public object Val { get; set; }
		public string Error { get; set; }
		public Action<string> ValChanged { get; set; }
	}

	public class BaseFieldState<T> : BaseFieldState, IFieldState<T>
	{
		public BaseFieldState(string id, StateType stateType, RequiredField requiredField)
			: base(id, stateType, requiredField)
		{
		}

		new public T Val { get; set; }
		/// <summary>
		/// Forwards to the typed Val; assigning a value of the wrong type throws
		/// InvalidCastException, and a null for a value-type T throws on unboxing. A
		/// BaseFieldState-typed reference still reads the hidden object Val, a separate value.
		/// </summary>
		object IFieldState.Val
		{
			get => Val;
			set => Val = (T)value;
		}
	}
}
