/*
 * Shared delegate types: callbacks for questions with buttons, abort checks, progress dialogs and
 * name uniqueness. It also declares OutFunc variants that take up to six inputs and return a value
 * alongside an out parameter.
 */
namespace Core.Sys
{
    using System;
    using JetBrains.Annotations;

    public delegate void VoidDelegate();

    /// <summary>
    /// The answer comes back through onQuestionAnswered as an int rather than as a return value;
    /// defaultButtonSelected defaults to true.
    /// </summary>
    public delegate void QuestionWithDefaultButtonDelegate(string message, [NotNull] string[] buttonTexts,
        [NotNull] Action<int> onQuestionAnswered, bool defaultButtonSelected = true);

    public delegate bool AbortCheckHandler();

    public delegate IDynamicProgress OpenDynamicProgressHandler();

    public delegate void CloseDynamicProgressHandler([NotNull] IDynamicProgress prog);

    public delegate bool IsUniqueDelegate(string name);

    /// <summary>
    /// TOutput stays invariant because out parameters are passed by reference, while TResult is
    /// covariant and the inputs are contravariant.
    /// </summary>
    public delegate TResult OutFunc<TOutput, out TResult>(out TOutput output);

    public delegate TResult OutFunc<in T, TOutput, out TResult>(T input, out TOutput output);

    public delegate TResult OutFunc<in T1, in T2, TOutput, out TResult>(T1 input1, T2 input2, out TOutput output);

    public delegate TResult OutFunc<in T1, in T2, in T3, TOutput, out TResult>(T1 input1, T2 input2, T3 input3, out TOutput output);

    public delegate TResult OutFunc<in T1, in T2, in T3, in T4, TOutput, out TResult>(T1 input1, T2 input2, T3 input3, T4 input4, out TOutput output);

    public delegate TResult OutFunc<in T1, in T2, in T3, in T4, in T5, TOutput, out TResult>(T1 input1, T2 input2, T3 input3, T4 input4, T5 input5, out TOutput output);

    public delegate TResult OutFunc<in T1, in T2, in T3, in T4, in T5, in T6, TOutput, out TResult>(T1 input1, T2 input2, T3 input3, T4 input4, T5 input5, T6 input6, out TOutput output);
}
