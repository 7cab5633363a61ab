/*
 * Holds either a value or an error message, so callers branch on the outcome instead of catching
 * exceptions. OK and Fail build the two states. OnSuccess chains a further step or runs an action
 * only for a success, Either picks one of two callbacks, and InCaseOfFailure supplies a fallback
 * value.
 */
using System;

namespace Jalterel.MSOffice
{
    internal class Result<T>
    {
        readonly T _value;
        readonly bool _isSuccess;
        readonly string _err;

        Result(T value)
        {
            _isSuccess = true;
            _value = value;
        }

        /// <summary>
        /// The failure state leaves _isSuccess false and _value at its default, and Fail(null)
        /// gives a failure whose Error is null.
        /// </summary>
        Result(string error)
        {
            _err = error;
        }

        public static Result<T> OK(T value)
        {
            return new Result<T>(value);
        }

        public static Result<T> Fail(string error)
        {
            return new Result<T>(error);
        }

        public static Result<T> Fail()
        {
            return Result<T>.Fail("unspecified error");
        }

        public bool IsSuccess => _isSuccess;
        public bool IsFailure => !_isSuccess;
        public string Error => _err;
        /// <summary>
        /// Reading Value on a failure throws InvalidOperationException, so check IsSuccess first or
        /// use the helpers below.
        /// </summary>
        public T Value
        {
            get
            {
                if (!IsSuccess) throw new InvalidOperationException();
                return _value;
            }
        }
        
        public Result<TReturn> OnSuccess<TReturn>(Func<T, Result<TReturn>> func)
        {
            if (IsSuccess)
            {
                return func(Value);
            }
            else
            {
                // The error text carries over unchanged into the new result type; for example, a
                // failed Result<Application> becomes a failed Result<String>.
                return Result<TReturn>.Fail(Error);
            }
        }

        public void OnSuccess(Action<T> action)
        {
            if (IsSuccess)
            {
                action(Value);
            }
        }

        public TReturn Either<TReturn>(Func<TReturn> onFailure, Func<T, TReturn> onSuccess)
        {
            if (IsFailure) return onFailure();
            else return onSuccess(Value);
        }

        public void Either(Action onFailure, Action<T> onSuccess)
        {
            if (IsSuccess) onSuccess(Value);
            else onFailure();
        }

        public T InCaseOfFailure(Func<T> func)
        {
            if (IsSuccess) return Value;
            else return func();
        }
    }
}
