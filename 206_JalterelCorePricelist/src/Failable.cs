/*
 * Represents an operation result as a validity flag, an optional error text and, in the generic
 * form, a value. Instances come only from the static factories, because neither constructor is
 * public.
 */
namespace Jalterel.Core.Pricelist
{
  public class Failable
  {
    protected Failable() { }

    public bool IsValid { get; protected set; }
    public string Error { get; protected set; }

    public static Failable Success()
    {
      return new Failable
      {
        IsValid = true,
        Error = null
      };
    }

    public static Failable Invalid(string error = null)
    {
      return new Failable
      {
        IsValid = false,
        Error = error
      };
    }
  }

  public class Failable<T> : Failable
  {
    private Failable() { }

    public T Value { get; private set; }

    public static Failable<T> Success(T value)
    {
      return new Failable<T>
      {
        Value = value,
        IsValid = true,
        Error = null
      };
    }

    /// <summary>
    /// An invalid result carries default(T), so callers should check IsValid before reading Value.
    /// </summary>
    public static Failable<T> Invalid(string error = null)
    {
      return new Failable<T>
      {
        Value = default(T),
        IsValid = false,
        Error = error
      };
    }

    /// <summary>
    /// Takes the value, validity and error as given, without checking that they agree.
    /// </summary>
    public static Failable<T> New(T value, bool isValid, string error = null)
    {
      return new Failable<T>
      {
        Value = value,
        IsValid = isValid,
        Error = error
      };
    }
  }
}
