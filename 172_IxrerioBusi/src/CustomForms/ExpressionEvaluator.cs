/*
 * Evaluates a tree of form-logic expressions against the answers a user has given, and yields
 * either a visibility decision or a typed result. Each public entry point stores the caller's
 * culture and sources in thread-static fields, then calls EvaluateExpression. EvaluateExpression
 * dispatches on the node's runtime type to the private evaluators, which recurse back into it for
 * child nodes. A null operand mostly propagates as a null Value instead of raising an error.
 * Division or modulo by zero gives a null result. Unsupported nodes, operators, functions,
 * argument counts or answer types throw with the sources' TargetItemId, and a control id absent
 * from the sources also throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using Jalterel.Core.Calculations;
using Jalterel.Core.Project.CustomForms.Json;
using Jalterel.Core.Project.CustomForms.Json.Enums;
using Ixrerio.Data.CustomForms.Json.Expressions;
using Ixrerio.Data.CustomForms.Json.Expressions.Enums;
using Ixrerio.Data.CustomForms.Json.Enums;
using JsonResponse = Ixrerio.Data.CustomForms.Json;

namespace Ixrerio.Busi.CustomForms
{
	//Evaluates the given logic expression against the given lists of sources for a form item; returns true if the logic action applies.
	public class ExpressionEvaluator
	{
		/// <summary>
		/// Culture supplied by the caller of each public entry point, kept per thread next to the
		/// sources; a [ThreadStatic] field starts as null on every thread until an entry point
		/// assigns it.
		/// </summary>
		[ThreadStatic]
		private static CultureInfo _logicCultureInfo;
		/// <summary>
		/// The evaluator's state lives in thread-static fields set by each public entry point and read by
		/// every private evaluator, so calls on different threads at once each keep their own
		/// culture and sources.
		/// </summary>
		[ThreadStatic]
		private static ExpressionSources _sources;

		#region Public Functions

		/// <summary>
		/// Decides visibility for a Show or Hide action; a null result counts as false, so Show
		/// needs a true result and Hide shows the item unless the result is true.
		/// </summary>
		public static bool ShowItem(JsonResponse.Enums.LogicAction logicAction, IExpression expression, ExpressionSources sources, CultureInfo logicCultureInfo)
		{
			// With no expression, every action except Hide shows the item; Hide with no expression
			// gives false.
			if (expression == null) {
				return logicAction != Ixrerio.Data.CustomForms.Json.Enums.LogicAction.Hide;
			}
			// Both fields must be assigned before EvaluateExpression runs, because every private
			// evaluator reads _sources from the thread-static field rather than from a parameter.
			_logicCultureInfo = logicCultureInfo;
			_sources = sources;
			var value = EvaluateExpression(expression);
			bool? isActive = value.IsNull() ? null : value.CastTo(JsonResponse.Expressions.Enums.ValueType.Bool).BoolValue;
			// Trace: Show with a null result gives isActive null, which becomes false, so the
			// method returns false; Hide with the same null result returns true.
			if (logicAction == JsonResponse.Enums.LogicAction.Show && (isActive ?? false)) {
				return true;
			}
			if (logicAction == JsonResponse.Enums.LogicAction.Hide) {
				return !(isActive ?? false);
			}
			// Any action other than Show or Hide always hides, whatever the expression gives.
			return false;
		}

		/// <summary>
		/// Returns false both for a missing expression and for a result that is null or that casts
		/// to a null bool.
		/// </summary>
		public static bool GetResultOfBoolExpression(IExpression expression, ExpressionSources sources, CultureInfo logicCultureInfo)
		{
			if (expression == null) {
				return false;
			}
			_logicCultureInfo = logicCultureInfo;
			_sources = sources;
			var value = EvaluateExpression(expression);
			bool? isActive = value.IsNull() ? null : value.CastTo(JsonResponse.Expressions.Enums.ValueType.Bool).BoolValue;
			return isActive ?? false;
		}

		/// <summary>
		/// This getter and the ones after it return null for a missing expression or a null result,
		/// and otherwise return the cast property, which may still be null if the cast fails.
		/// </summary>
		public static int? GetResultOfIntExpression(IExpression expression, ExpressionSources sources, CultureInfo logicCultureInfo)
		{
			if (expression == null) {
				return null;
			}
			_logicCultureInfo = logicCultureInfo;
			_sources = sources;
			var value = EvaluateExpression(expression);
			return value.IsNull() ? null : value.CastTo(JsonResponse.Expressions.Enums.ValueType.Int).IntValue;
		}

		public static double? GetResultOfDoubleExpression(IExpression expression, ExpressionSources sources, CultureInfo logicCultureInfo)
		{
			if (expression == null) {
				return null;
			}
			_logicCultureInfo = logicCultureInfo;
			_sources = sources;
			var value = EvaluateExpression(expression);
			return value.IsNull() ? null : value.CastTo(JsonResponse.Expressions.Enums.ValueType.Double).DoubleValue;
		}

		public static string GetResultOfStringExpression(IExpression expression, ExpressionSources sources, CultureInfo logicCultureInfo)
		{
			if (expression == null) {
				return null;
			}
			_logicCultureInfo = logicCultureInfo;
			_sources = sources;
			var value = EvaluateExpression(expression);
			return value.IsNull() ? null : value.CastTo(JsonResponse.Expressions.Enums.ValueType.String).StringValue;
		}

		public static DateTime? GetResultOfDateTimeExpression(IExpression expression, ExpressionSources sources, CultureInfo logicCultureInfo)
		{
			if (expression == null) {
				return null;
			}
			_logicCultureInfo = logicCultureInfo;
			_sources = sources;
			var value = EvaluateExpression(expression);
			return value.IsNull() ? null : value.CastTo(JsonResponse.Expressions.Enums.ValueType.DateTime).DateTimeValue;
		}

		/// <summary>
		/// Unlike the other entry points, this one has no null check; a null expression reaches
		/// EvaluateExpression and comes back as a null Int value.
		/// </summary>
		public static Value EvaluateExpressionForUnitTest(IExpression expression, ExpressionSources sources, CultureInfo logicCultureInfo)
		{
			_logicCultureInfo = logicCultureInfo;
			_sources = sources;
			return EvaluateExpression(expression);
		}

		#endregion
		#region Private Functions

		/// <summary>
		/// The type checks run in a fixed order, and a null expression matches none of the 'is'
		/// tests, so it only reaches the null branch after all of them fail.
		/// </summary>
		private static Value EvaluateExpression(IExpression expression)
		{
			if (expression is BinaryExpression) {
				return EvaluateBinaryExpression((BinaryExpression)expression);
			}
			if (expression is LiteralExpression) {
				return EvaluateLiteralExpression((LiteralExpression)expression);
			}
			if (expression is ControlReferenceExpression) {
				return EvaluateControlReferenceExpression((ControlReferenceExpression)expression);
			}
			if (expression is UnaryExpression) {
				return EvaluateUnaryExpression((UnaryExpression)expression);
			}
			if (expression is ConditionalExpression) {
				return EvaluateConditionalExpression((ConditionalExpression)expression);
			}
			if (expression is FunctionExpression) {
				return EvaluateFunctionExpression((FunctionExpression)expression);
			}
			if (expression == null) {
				return Value.CreateIntValue(null);
			}
			throw new Exception($"EvaluateExpression: Non-supported expression type; TargetItemId: {_sources?.TargetItemId}.");
		}

		/// <summary>
		/// And and Or get their own evaluators so they can short-circuit; every other supported
		/// operator evaluates both sides through EvaluateBinaryOperation.
		/// </summary>
		private static Value EvaluateBinaryExpression(BinaryExpression expression)
		{
			switch (expression.Operator) {
				case BinaryOperator.And:
					return EvaluateAnd(expression.Left, expression.Right);
				case BinaryOperator.Or:
					return EvaluateOr(expression.Left, expression.Right);
				case BinaryOperator.Equals:
				case BinaryOperator.NotEquals:
				case BinaryOperator.GreaterThan:
				case BinaryOperator.LessThan:
				case BinaryOperator.GreaterThanOrEquals:
				case BinaryOperator.LessThanOrEquals:
				case BinaryOperator.Add:
				case BinaryOperator.Subtract:
				case BinaryOperator.Multiply:
				case BinaryOperator.Divide:
				case BinaryOperator.Mod:
					return EvaluateBinaryOperation(expression.Left, expression.Right, expression.Operator);
				default:
					throw new Exception($"EvaluateBinaryExpression: Non-supported comparison operator; TargetItemId: {_sources?.TargetItemId}.");
			}
		}

		/// <summary>
		/// Returns the left Value itself when it is null or false, so the right side is never
		/// evaluated; null AND anything gives null, not false.
		/// </summary>
		private static Value EvaluateAnd(IExpression leftExpression, IExpression rightExpression)
		{
			var left = EvaluateExpression(leftExpression);
			if (left.IsNull() || !left.AsBool()) {
				return left;
			}
			// Left is true here; the right operand decides, and a null or false right is returned
			// as is, so true AND null gives null.
			var right = EvaluateExpression(rightExpression);
			if (right.IsNull() || !right.AsBool()) {
				return right;
			}
			return Value.CreateBoolValue(true);
		}

		/// <summary>
		/// Mirror of EvaluateAnd: a null or true left is returned without evaluating the right, so
		/// null OR true gives null.
		/// </summary>
		private static Value EvaluateOr(IExpression leftExpression, IExpression rightExpression)
		{
			var left = EvaluateExpression(leftExpression);
			if (left.IsNull() || left.AsBool()) {
				return left;
			}
			var right = EvaluateExpression(rightExpression);
			if (right.IsNull() || right.AsBool()) {
				return right;
			}
			return Value.CreateBoolValue(false);
		}

		/// <summary>
		/// Evaluates left before right and stops at the first null; the right out value is then
		/// filled from left.AsNull() so that both out parameters are always assigned.
		/// </summary>
		private static bool EvaluatePair(IExpression leftExpression, IExpression rightExpression, out Value left, out Value right)
		{
			left = EvaluateExpression(leftExpression);
			if (left.IsNull()) {
				right = left.AsNull();
				return false;
			}
			right = EvaluateExpression(rightExpression);
			if (right.IsNull()) {
				return false;
			}
			return true;
		}

		/// <summary>
		/// Both operands are converted to a shared type from ElevateTypePair before comparing or
		/// computing, so values of mixed types are compared after conversion.
		/// </summary>
		private static Value EvaluateBinaryOperation(IExpression leftExpression, IExpression rightExpression, BinaryOperator op)
		{
			Value left;
			Value right;
			if (!EvaluatePair(leftExpression, rightExpression, out left, out right)) {
				// Comparison operators give a null Bool when either side is null; arithmetic
				// operators give the left operand's AsNull result instead.
				if (op.IsComparisonOperator()) {
					return Value.CreateBoolValue(null);
				}
				return left.AsNull();
			}

			var type = ValueHelper.ElevateTypePair(left.Type, right.Type);

			var leftValue = left.CastTo(type);
			var rightValue = right.CastTo(type);

			// The cast to the shared type can itself produce a null, which is handled the same way
			// as a missing operand.
			if (leftValue.IsNull() || rightValue.IsNull()) {
				return left.AsNull();
			}

			// Equals and NotEquals work for any shared type; ordering and arithmetic are limited
			// to Int, Double, Option (computed as double) and DateTime, and any other type throws.
			switch (op) {
				case BinaryOperator.Equals:
					return Value.CreateBoolValue(leftValue.Equals(rightValue));
				case BinaryOperator.NotEquals:
					return Value.CreateBoolValue(!leftValue.Equals(rightValue));
				default:
					switch (type) {
						case JsonResponse.Expressions.Enums.ValueType.Int:
							return EvaluateIntBinaryOperation(leftValue.AsInt(), rightValue.AsInt(), op);
						case JsonResponse.Expressions.Enums.ValueType.Double:
						case JsonResponse.Expressions.Enums.ValueType.Option:
							return EvaluateDoubleBinaryOperation(leftValue.AsDouble(), rightValue.AsDouble(), op);
						case JsonResponse.Expressions.Enums.ValueType.DateTime:
							return EvaluateDateTimeBinaryOperation(leftValue.AsDateTime(), rightValue.AsDateTime(), op);
						default:
							throw new Exception($"Non-supported comparison operator called on non-numeric value; TargetItemId: {_sources?.TargetItemId}.");
					}
			}
		}

		/// <summary>
		/// Add, Subtract and Multiply are checked, so an int overflow throws OverflowException
		/// instead of wrapping; Divide and Mod by zero give a null Int.
		/// </summary>
		private static Value EvaluateIntBinaryOperation(int left, int right, BinaryOperator op)
		{
			switch (op) {
				case BinaryOperator.GreaterThan:
					return Value.CreateBoolValue(left > right);
				case BinaryOperator.LessThan:
					return Value.CreateBoolValue(left < right);
				case BinaryOperator.GreaterThanOrEquals:
					return Value.CreateBoolValue(left >= right);
				case BinaryOperator.LessThanOrEquals:
					return Value.CreateBoolValue(left <= right);
				case BinaryOperator.Add:
					return Value.CreateIntValue(checked(left + right));
				case BinaryOperator.Subtract:
					return Value.CreateIntValue(checked(left - right));
				case BinaryOperator.Mod:
					if (right == 0) {
						return Value.CreateIntValue(null);
					}
					// C# remainder takes the sign of the dividend: -7 % 2 gives -1.
					return Value.CreateIntValue(left % right);
				case BinaryOperator.Multiply:
					return Value.CreateIntValue(checked(left * right));
				case BinaryOperator.Divide:
					if (right == 0) {
						return Value.CreateIntValue(null);
					}
					// Integer division truncates toward zero: 7 / 2 gives 3 and -7 / 2 gives -3.
					return Value.CreateIntValue(left/right);
				default:
					throw new ArgumentException($"EvaluateIntBinaryOperation called with non-supported operator; TargetItemId: {_sources?.TargetItemId}.", nameof(op));
			}
		}

		/// <summary>
		/// Ordering comparisons go through SysMath.CompareDoubles rather than the raw operators,
		/// and Divide uses the same helper to detect a zero divisor.
		/// </summary>
		private static Value EvaluateDoubleBinaryOperation(double left, double right, BinaryOperator op)
		{
			switch (op) {
				case BinaryOperator.GreaterThan:
					return Value.CreateBoolValue(SysMath.CompareDoubles(left, right) > 0);
				case BinaryOperator.LessThan:
					return Value.CreateBoolValue(SysMath.CompareDoubles(left, right) < 0);
				case BinaryOperator.GreaterThanOrEquals:
					return Value.CreateBoolValue(SysMath.CompareDoubles(left, right) >= 0);
				case BinaryOperator.LessThanOrEquals:
					return Value.CreateBoolValue(SysMath.CompareDoubles(left, right) <= 0);
				case BinaryOperator.Add:
					return Value.CreateDoubleValue(left + right);
				case BinaryOperator.Subtract:
					return Value.CreateDoubleValue(left - right);
				case BinaryOperator.Mod:
					return Value.CreateDoubleValue(left % right);
				case BinaryOperator.Multiply:
					return Value.CreateDoubleValue(left * right);
				case BinaryOperator.Divide:
					// A divisor that CompareDoubles judges equal to zero gives a null Double
					// instead of an infinity.
					if (SysMath.CompareDoubles(right, 0) == 0) {
						return Value.CreateDoubleValue(null);
					}
					return Value.CreateDoubleValue(left/right);
				default:
					throw new ArgumentException($"EvaluateDoubleBinaryOperation called with non-supported operator; TargetItemId: {_sources?.TargetItemId}.", nameof(op));
			}
		}

		/// <summary>
		/// DateTime values support only ordering here; Add, Subtract, Multiply, Divide or Mod on
		/// dates reach the default branch and throw ArgumentException.
		/// </summary>
		private static Value EvaluateDateTimeBinaryOperation(DateTime left, DateTime right, BinaryOperator op)
		{
			switch (op) {
				case BinaryOperator.GreaterThan:
					return Value.CreateBoolValue(left > right);
				case BinaryOperator.LessThan:
					return Value.CreateBoolValue(left < right);
				case BinaryOperator.GreaterThanOrEquals:
					return Value.CreateBoolValue(left >= right);
				case BinaryOperator.LessThanOrEquals:
					return Value.CreateBoolValue(left <= right);
				default:
					throw new ArgumentException($"EvaluateDateTimeBinaryOperation called with non-supported operator; TargetItemId: {_sources?.TargetItemId}.", nameof(op));
			}
		}
		
		/// <summary>
		/// Every argument is evaluated before the function is chosen, so a missing control id in
		/// any argument throws, even for IsNull.
		/// </summary>
		private static Value EvaluateFunctionExpression(FunctionExpression expression)
		{
			var arguments = expression.Arguments.Select(EvaluateExpression).ToList();
			switch (expression.Function) {
				case FunctionType.Contains:
					return EvaluateContains(arguments);
				case FunctionType.CountSelected:
					return EvaluateCountSelected(arguments);
				case FunctionType.IsOtherSelected:
					return EvaluateIsOtherSelected(arguments);
				case FunctionType.IsNull:
					return EvaluateIsNull(arguments);
				case FunctionType.HasSelection:
					return EvaluateHasSelection(arguments);
				case FunctionType.Product:
					return EvaluateProduct(arguments);
				case FunctionType.Quotient:
					return EvaluateQuotient(arguments);
				case FunctionType.Sum:
					return EvaluateSum(arguments);
				default:
					throw new Exception($"EvaluateFunctionExpression: Non-supported function; TargetItemId: {_sources?.TargetItemId}.");
			}
		}

		/// <summary>
		/// Takes exactly two arguments, a value to look up and then a list or string to search, and
		/// returns a null first argument unchanged.
		/// </summary>
		private static Value EvaluateContains(List<Value> arguments)
		{
			if (arguments.Count != 2) {
				throw new ArgumentException($"Expected 2 parameters, found {arguments.Count}; TargetItemId: {_sources?.TargetItemId}.");
			}
			if (arguments[0].IsNull()) {
				return arguments[0];
			}
			Value lookupValue = arguments[0];
			// The list test runs before the string test, so a value that can be cast to both is
			// searched as a list by element equality, not as text.
			if (arguments[1].Type.CanCastTo(JsonResponse.Expressions.Enums.ValueType.List)) {
				var list = arguments[1].CastTo(JsonResponse.Expressions.Enums.ValueType.List);
				if (list.IsNull()) {
					return Value.CreateBoolValue(false);
				}
				return Value.CreateBoolValue(list.Values.Any(v => Equivalent(lookupValue, v)));
			}
			// Text search: the lookup value is turned into a string, and an empty lookup string
			// always gives false.
			if (arguments[1].Type.CanCastTo(JsonResponse.Expressions.Enums.ValueType.String)) {
				lookupValue = lookupValue.CastTo(JsonResponse.Expressions.Enums.ValueType.String);
				if (lookupValue.StringValue == string.Empty) {
					return Value.CreateBoolValue(false);
				}
				var str = arguments[1].CastTo(JsonResponse.Expressions.Enums.ValueType.String);
				if (str.IsNull()) {
					return Value.CreateBoolValue(null);
				}
				// The match is a case-insensitive substring search using invariant-culture rules:
				// looking up "abc" in "xABCy" gives true.
				return Value.CreateBoolValue(str.StringValue.IndexOf(lookupValue.StringValue, StringComparison.InvariantCultureIgnoreCase) != -1);
			}
			throw new Exception($"Contains called on values that cannot be cast as a string or a list; TargetItemId: {_sources?.TargetItemId}.");
		}

		/// <summary>
		/// Converts the pair to a shared type like EvaluateBinaryOperation does, but returns false
		/// instead of null when either side becomes null after the cast.
		/// </summary>
		private static bool Equivalent(Value left, Value right)
		{
			var type = ValueHelper.ElevateTypePair(left.Type, right.Type);
			var leftValue = left.CastTo(type);
			var rightValue = right.CastTo(type);
			if (leftValue.IsNull() || rightValue.IsNull()) {
				return false;
			}
			return leftValue.Equals(rightValue);
		}

		/// <summary>
		/// Counts selected options over all arguments: a selected option adds one, and a list made
		/// only of options adds its number of selected entries; other types are skipped.
		/// </summary>
		private static Value EvaluateCountSelected(List<Value> arguments)
		{
			if (arguments.Count == 0) {
				throw new ArgumentException($"Expected a parameter, none found; TargetItemId: {_sources?.TargetItemId}.");
			}
			int count = 0;
			foreach (var argument in arguments) {
				if (argument.Type.CanCastTo(JsonResponse.Expressions.Enums.ValueType.Option)) {
					// Example: one selected option plus a list of three options with two selected
					// gives 3.
					if (argument.IsSelectedOption()) {
						count = checked(count + 1);
					}
				} else if (argument.Type.CanCastTo(JsonResponse.Expressions.Enums.ValueType.List)) {
					var list = argument.CastTo(JsonResponse.Expressions.Enums.ValueType.List);
					// A null list, or a list holding anything other than options, adds nothing to
					// the count.
					if (!list.IsNull() && list.IsListOfOnly(JsonResponse.Expressions.Enums.ValueType.Option)) {
						count = checked(count + list.Values.Count(v => v.IsSelectedOption()));
					}
				}
			}
			return Value.CreateIntValue(count);
		}

		/// <summary>
		/// Unlike most evaluators this one does not propagate null; it turns a null argument into
		/// true and anything else into false.
		/// </summary>
		private static Value EvaluateIsNull(List<Value> arguments)
		{
			if (arguments.Count != 1) {
				throw new ArgumentException($"Expected 1 parameter, found {arguments.Count}; TargetItemId: {_sources?.TargetItemId}.");
			}
			return Value.CreateBoolValue(arguments[0].IsNull());
		}

		/// <summary>
		/// Requires exactly one argument; for a single option it uses ValueHelper.IsOther, and for
		/// a list it is true if any entry is an "other" option.
		/// </summary>
		private static Value EvaluateIsOtherSelected(List<Value> arguments)
		{
			if (arguments.Count != 1) {
				throw new ArgumentException($"Expected 1 parameter, found {arguments.Count}; TargetItemId: {_sources?.TargetItemId}.");
			}
			if (arguments[0].Type.CanCastTo(JsonResponse.Expressions.Enums.ValueType.Option)) {
				return Value.CreateBoolValue(ValueHelper.IsOther(arguments[0]));
			}
			if (arguments[0].Type.CanCastTo(JsonResponse.Expressions.Enums.ValueType.List)) {
				var list = arguments[0].CastTo(JsonResponse.Expressions.Enums.ValueType.List);
				// A null list or a list that is not purely options gives false instead of
				// throwing.
				if (list.IsNull() || !list.IsListOfOnly(JsonResponse.Expressions.Enums.ValueType.Option)) {
					return Value.CreateBoolValue(false);
				}
				return Value.CreateBoolValue(list.Values.Any(ValueHelper.IsOther));
			}
			throw new Exception($"IsOtherSelected called on value that cannot be cast to an Option or List of Options; TargetItemId: {_sources?.TargetItemId}.");
		}

		/// <summary>
		/// Same shape as EvaluateIsOtherSelected, but it tests IsSelectedOption on the option or on
		/// each list entry.
		/// </summary>
		private static Value EvaluateHasSelection(List<Value> arguments)
		{
			if (arguments.Count != 1) {
				throw new ArgumentException($"Expected 1 parameter, found {arguments.Count}; TargetItemId: {_sources?.TargetItemId}.");
			}
			if (arguments[0].Type.CanCastTo(JsonResponse.Expressions.Enums.ValueType.Option)) {
				return Value.CreateBoolValue(arguments[0].IsSelectedOption());
			}
			if (arguments[0].Type.CanCastTo(JsonResponse.Expressions.Enums.ValueType.List)) {
				var list = arguments[0].CastTo(JsonResponse.Expressions.Enums.ValueType.List);
				if (list.IsNull() || !list.IsListOfOnly(JsonResponse.Expressions.Enums.ValueType.Option)) {
					return Value.CreateBoolValue(false);
				}
				return Value.CreateBoolValue(list.Values.Any(v => v.IsSelectedOption()));
			}
			throw new Exception($"HasSelection called on value that cannot be cast to an Option or List of Options; TargetItemId: {_sources?.TargetItemId}.");
		}

		/// <summary>
		/// Starts from Int 1 and multiplies every numeric argument in; if no argument could be
		/// multiplied, the result is a null Int rather than the seed 1.
		/// </summary>
		private static Value EvaluateProduct(List<Value> arguments)
		{
			if (arguments.Count == 0) {
				throw new ArgumentException($"Expected a parameter, found none; TargetItemId: {_sources?.TargetItemId}.");
			}
			var value = Value.CreateIntValue(1);
			var result = GetAccumulationOfValues(arguments, value, BinaryOperator.Multiply);
			if (result.Item2) {
				return result.Item1;
			}
			return Value.CreateIntValue(null);
		}

		/// <summary>
		/// Takes exactly two arguments and always returns an Int, truncating the quotient toward
		/// zero.
		/// </summary>
		private static Value EvaluateQuotient(List<Value> arguments)
		{
			if (arguments.Count != 2) {
				throw new ArgumentException($"Expected two parameters, found {arguments.Count}; TargetItemId: {_sources?.TargetItemId}.");
			}
			var numerator = arguments[0];
			var denominator = arguments[1];

			// Options are turned into doubles first, so that the numeric check below accepts them.
			if (numerator.Type == JsonResponse.Expressions.Enums.ValueType.Option) {
				numerator = numerator.CastTo(JsonResponse.Expressions.Enums.ValueType.Double);
			}
			if (denominator.Type == JsonResponse.Expressions.Enums.ValueType.Option) {
				denominator = denominator.CastTo(JsonResponse.Expressions.Enums.ValueType.Double);
			}

			if (!numerator.Type.IsNumeric() || !denominator.Type.IsNumeric()) {
				throw new ArgumentException($"Quotient requires two numeric parameters; TargetItemId: {_sources?.TargetItemId}.");
			}

			// The zero test runs per type: an Int zero is compared directly, and a Double zero
			// goes through CompareDoubles.
			if (numerator.IsNull() || denominator.IsNull() || (denominator.Type == JsonResponse.Expressions.Enums.ValueType.Int && denominator.IntValue == 0)
			    || (denominator.Type == JsonResponse.Expressions.Enums.ValueType.Double && denominator.DoubleValue.HasValue && SysMath.CompareDoubles(denominator.DoubleValue.Value, 0) == 0)) {
				// Missing operands or a divide by zero give an empty result
				return Value.CreateIntValue(null);
			}

			var type = ValueHelper.ElevateTypePair(numerator.Type, denominator.Type);
			Value left = numerator.CastTo(type);
			Value right = denominator.CastTo(type);
			if (type == JsonResponse.Expressions.Enums.ValueType.Int && left.IntValue != null && right.IntValue != null) {
				return Value.CreateIntValue(left.IntValue.Value / right.IntValue.Value);
			}
			if (type == JsonResponse.Expressions.Enums.ValueType.Double && left.DoubleValue != null && right.DoubleValue != null) {
				// The double quotient is truncated toward zero: 7.5 / 2.0 = 3.75 gives 3, and the
				// checked cast throws OverflowException when the quotient is outside the int
				// range.
				return Value.CreateIntValue(checked((int)(left.DoubleValue.Value / right.DoubleValue.Value)));
			}
			return Value.CreateIntValue(null);
		}

		/// <summary>
		/// Starts from Int 0 and adds every numeric argument; when only non-numeric values were
		/// given, the result is a null Int rather than 0.
		/// </summary>
		private static Value EvaluateSum(List<Value> arguments)
		{
			if (arguments.Count == 0) {
				throw new ArgumentException($"Expected a parameter, found none; TargetItemId: {_sources?.TargetItemId}.");
			}
			var value = Value.CreateIntValue(0);
			var result = GetAccumulationOfValues(arguments, value, BinaryOperator.Add);
			if (result.Item2) {
				return result.Item1;
			}
			return Value.CreateIntValue(null);
		}

		/// <summary>
		/// Folds the values into initialValue with op, going into nested lists recursively; the
		/// bool is true only if at least one operation was applied.
		/// </summary>
		private static Tuple<Value, bool> GetAccumulationOfValues(List<Value> values, Value initialValue, BinaryOperator op)
		{
			bool accumulated = false;
			foreach (var value in values) {
				if (value.Type == JsonResponse.Expressions.Enums.ValueType.List) {
					if (!value.IsNull()) {
						// The running total is passed into the nested call and carried back out,
						// so the contents of a list count the same as top-level arguments.
						var result = GetAccumulationOfValues(value.Values, initialValue, op);
						initialValue = result.Item1;
						if (result.Item2) {
							accumulated = true;
						}
					}
				} else {
					var val = value;
					// An option is kept only if it can be cast to a non-null double; other
					// non-numeric values are skipped silently rather than throwing.
					if (value.Type == JsonResponse.Expressions.Enums.ValueType.Option) {
						val = value.CastTo(JsonResponse.Expressions.Enums.ValueType.Double);
						if (val.IsNull()) {
							continue;
						}
					} else if (!value.Type.IsNumeric()) {
						continue;
					}
					// The accumulator's type is elevated against each new value, so a running Int
					// can become a Double part way through the fold.
					var type = ValueHelper.ElevateTypePair(initialValue.Type, val.Type);
					if (type.IsNumeric()) {
						var leftValue = initialValue.CastTo(type);
						var rightValue = value.CastTo(type);
						if (!rightValue.IsNull()) {
							if (type == JsonResponse.Expressions.Enums.ValueType.Int) {
								// These are the same Int and Double operations the binary
								// operators use, so checked overflow throws here too.
								leftValue = EvaluateIntBinaryOperation(leftValue.AsInt(), rightValue.AsInt(), op);
								accumulated = true;
							}
							if (type == JsonResponse.Expressions.Enums.ValueType.Double) {
								leftValue = EvaluateDoubleBinaryOperation(leftValue.AsDouble(), rightValue.AsDouble(), op);
								accumulated = true;
							}
							initialValue = leftValue;
						}
					}
				}
			}
			return new Tuple<Value, bool>(initialValue, accumulated);
		}

		/// <summary>
		/// A null inner value is returned unchanged, so NOT null stays null; Not is the only
		/// supported operator, and the inner value is cast to Bool first.
		/// </summary>
		private static Value EvaluateUnaryExpression(UnaryExpression expression)
		{
			var inner = EvaluateExpression(expression.Inner);
			if (inner.IsNull()) {
				return inner;
			}
			UnaryOperator op = expression.Operator;
			if (op == UnaryOperator.Not) {
				return Value.CreateBoolValue(!inner.CastTo(JsonResponse.Expressions.Enums.ValueType.Bool).AsBool());
			}
			throw new Exception($"EvaluateUnaryExpression: Non-supported comparison operator; TargetItemId: {_sources?.TargetItemId}.");
		}

		/// <summary>
		/// Turns the answer for the referenced control into a Value; a control id missing from
		/// AnswerByControlId throws instead of giving null.
		/// </summary>
		private static Value EvaluateControlReferenceExpression(ControlReferenceExpression expression)
		{
			if (!_sources.AnswerByControlId.ContainsKey(expression.ControlId)) {
				throw new Exception($"EvaluateControlReferenceExpression ControlId not found in sources.AnswerByControlId; TargetItemId: {_sources?.TargetItemId}");
			}
			var responseAnswer = _sources.AnswerByControlId[expression.ControlId];
			switch (responseAnswer.AnswerType) {
				case AnswerType.Int:
					return Value.CreateIntValue(responseAnswer.IntAnswer);
				case AnswerType.Double:
					return Value.CreateDoubleValue(responseAnswer.DoubleAnswer);
				case AnswerType.Date:
					return Value.CreateDateTimeValue(responseAnswer.DateAnswer);
				case AnswerType.SingleSelection:
					// The selected option is cast to ResponseOption before it is wrapped in an
					// Option value.
					return Value.CreateOptionValue((Ixrerio.Data.CustomForms.Json.ResponseOption)responseAnswer.SelectedOption);
				case AnswerType.MultiSelection:
					// A null SelectedOptions collection is passed on as a null list rather than an
					// empty one.
					return Value.CreateListValue(responseAnswer.SelectedOptions?.Select(o => Value.CreateOptionValue((Ixrerio.Data.CustomForms.Json.ResponseOption)o)).ToList());
				case AnswerType.Signature:
					// A signature becomes a Bool that shows only whether a signature answer is
					// present.
					return Value.CreateBoolValue(responseAnswer.SignatureAnswer != null && true) ;
				case AnswerType.ImageAttachments:
					// Image attachments become their count, with a null id collection counted as
					// 0.
					return Value.CreateIntValue(responseAnswer.AttachedImageIds?.Count ?? 0);
				case AnswerType.Text:
					return Value.CreateStringValue(responseAnswer.TextAnswer);
				default:
					throw new Exception($"EvaluateControlReferenceExpression: Control with Id: {expression.ControlId} has an unsupported AnswerType.");
			}
		}

		/// <summary>
		/// A null condition is returned as the result; otherwise only the chosen branch is
		/// evaluated, so the other branch cannot throw.
		/// </summary>
		private static Value EvaluateConditionalExpression(ConditionalExpression expression)
		{
			var condition = EvaluateExpression(expression.Condition);
			if (condition.IsNull()) {
				return condition;
			}
			if (condition.AsBool()) {
				return EvaluateExpression(expression.Consequent);
			}
			return EvaluateExpression(expression.Alternative);
		}

		/// <summary>
		/// Literals carry their Value already built, so nothing is cast or looked up.
		/// </summary>
		private static Value EvaluateLiteralExpression(LiteralExpression expression)
		{
			return expression.Value;
		}

		#endregion
	}
}
