/*
 * Carries either a value or an error message, so callers can chain steps that may fail without
 * using exceptions. Success is fixed by which factory is chosen, OK or Fail. The combinators run a
 * function only on success, and otherwise pass the error along or call the failure branch.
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
        /// Leaves _isSuccess false, so even Fail(null) is a failure, with a null Error.
        /// </summary>
        private Result(string error)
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

        public bool IsSuccess
        {
            get { return _isSuccess; }
        }

        public bool IsFailure
        {
            get { return !_isSuccess; }
        }

        public string Error
        {
            get { return _err; }
        }

        public T Value
        {
            get
            {
                // Reading Value on a failure throws, so check IsSuccess first or use Either or
                // InCaseOfFailure.
                if (!IsSuccess)
                {
                    throw new InvalidOperationException();
                }
                return _value;
            }
        }

        public Result<TReturn> OnSuccess<TReturn>(Func<T, Result<TReturn>> func)
        {
            if (IsSuccess)
            {
                return func(Value);
            }
            // The error message carries over into a failed result of the new type, and func is not
            // called.
            return Result<TReturn>.Fail(Error);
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

        public T InCaseOfFailure(Func<T> func)
        {
            // func runs only on failure, and its result stands in for the missing value.
            return IsSuccess ? Value : func();
        }
    }
}
