/*
 * Carries either a success value or an error message, with helpers that run a callback depending
 * on which case holds, so computations can be chained without checking flags by hand. Instances
 * are immutable and can only be created through OK and Fail.
 */
using System;

namespace Core.Sys
{
    public class Result<T>
    {
        private readonly T _value;
        private readonly bool _isSuccess;
        private readonly string _err;

        private Result(T value)
        {
            _isSuccess = true;
            _value = value;
        }

        /// <summary>
        /// Leaves _isSuccess false, so Fail(null) is still a failure, with a null Error.
        /// </summary>
        private Result(string error)
        {
            _err = error;
        }

        /// <summary>
        /// A null value still counts as success.
        /// </summary>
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
            return Fail("unspecified error");
        }

        /// <summary>
        /// true if succeeded
        /// </summary>
        public bool IsSuccess
        {
            get { return _isSuccess; }
        }

        /// <summary>
        /// true if failed
        /// </summary>
        public bool IsFailure
        {
            get { return !_isSuccess; }
        }

        /// <summary>
        /// Error message, if available. Null. if not
        /// </summary>
        public string Error
        {
            get { return _err; }
        }

        /// <summary>
        /// Success value. If failure, will throw exception
        /// </summary>
        public T Value
        {
            // Throws InvalidOperationException on failure, so check IsSuccess or use Either or
            // InCaseOfFailure before reading.
            get
            {
                if (!IsSuccess)
                {
                    throw new InvalidOperationException();
                }
                return _value;
            }
        }

        /// <summary>
        /// Chain your computations.
        /// </summary>
        public Result<TReturn> OnSuccess<TReturn>(Func<T, Result<TReturn>> func)
        {
            // On failure func is not called, and the error text is carried into a new failed
            // Result of the target type.
            return IsSuccess ? func(Value) : Result<TReturn>.Fail(Error);
        }

        public void OnSuccess(Action<T> action)
        {
            if (IsSuccess)
            {
                action(Value);
            }
        }

        /// <summary>
        /// Get the result, or a computed value if failed
        /// </summary>
        public TReturn Either<TReturn>(Func<TReturn> onFailure, Func<T, TReturn> onSuccess)
        {
            // Exactly one delegate runs; onFailure receives no argument, so read Error separately
            // if the message is needed.
            return IsSuccess ? onSuccess(Value) : onFailure();
        }

        public void Either(Action onFailure, Action<T> onSuccess)
        {
            if (IsSuccess)
            {
                onSuccess(Value);
            }
            else
            {
                onFailure();
            }
        }

        /// <summary>
        /// func is evaluated only on failure, which lets callers supply a fallback lazily.
        /// </summary>
        public T InCaseOfFailure(Func<T> func)
        {
            return IsSuccess ? Value : func();
        }
    }
}
