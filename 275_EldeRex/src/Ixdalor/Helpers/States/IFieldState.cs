/*
 * Field state that adds required, read-only, format and error settings to IState. It holds an
 * untyped Val, and its ValChanged callback takes a string.
 */
using System;
using Ixrerio.Busi;

namespace Ixdalor.Helpers.States
{
    public interface IFieldState : IState
    {
        bool Required { get; set; }
        RequiredField RequiredField { get; }
        bool ReadOnly { get; set; }
        string Format { get; set; }
        object Val { get; set; }
        string Error { get; set; }
        Action<string> ValChanged { get; set; }
    }
}
