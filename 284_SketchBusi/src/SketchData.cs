/*
 * Shared definitions for the scripter (collapse state, error codes, compiler object kinds, change
 * callback), for view filtering (selective-view bit flags and per-category modes), for object
 * sorting and for staircases. The non-flag enums all start at 0 and count up in declaration order,
 * so inserting a member mid-list renumbers every later one. The flag enums give each member an
 * explicit power-of-two value so members combine with bitwise OR.
 */
using System;

namespace Sketch.Busi
{
    /// <summary>
    /// None is 0, which is also the default value of an unset field of this type.
    /// </summary>
    internal enum ScripterCollapsedState
    {
        None,
        UnCollapsed,
        Collapsed
    }  

    /// <summary>
    /// None sits at 0, so a default ScripterErrorType value reports no error.
    /// </summary>
    public enum ScripterErrorType
    {
        None,
        Break,
        UnknownKeyword,
        LineContainsExtraInfo,
        MissingKeyword,
        MissingInfo,
        MissingEquals,
        MissingValue,
        MissingName,
        MissingApplyTo,
        MissingQuestionType,
        NoFilters,
        FilterStartMissing,
        FilterEndMissing,
        EndFilterMismatch,
        NotCalledFromFilter,
        NotCalledFromOutput,
        FunctionStartMissing,
        FunctionEndMissing,
        EndFunctionMismatch,
        MissingFunction,
        UnknownFunction,
        DuplicateFunctionName,
        CantBeUsedHere,
        EndQuestionMismatch,
        UnknownQuestionType,
        QuestionTypeAlreadySetOrImplied,
        QuestionTypeNotDropDown,
        QuestionTypeNotNumeric,
        ChoiceOnNonChoiceQuestion,
        EndFChoiceMismatch,
        OutputStartMissing,
        OutputEndMissing,
        EndOutputMismatch,
        EndDataMismatch,
        GlobalStartMissing,
        GlobalEndMissing,
        EndGlobalMismatch,
        DataTypeMissing,
        DataTypeUnknown,
        DataElementNameUnknown,
        ElseIfMismatch,
        ElseMismatch,
        EndIfMismatch,
        CaseMismatch,
        DuplicateCase,
        EndSwitchMismatch,
        AlreadySet,
        StringNotTerminated,
        StringEscapeUnknown,
        UnknownPrecompileCommand,
        InternalError,
        StringExpected,
        IllegalOperator,
        IllegalEndOperator,
        UnknownOperator,
        MissingLeftParen,
        MissingRightParen,
        IllegalNumber,
        WrongNumParams,
        MissingOperator,
        ImpliedMultiplyNotAllowed,
        IllegalType,
        UndefinedVar,
        UnknownExpressionError,
        ConditionDoesNotResolveToBoolean,
        ExpressionDoesNotResolveToString,
        ExpressionDoesNotResolveToNumeric,
        VariableAlreadySet,
        VariableTypeNotSupported,
        MapValueNotFound,
        DuplicateObjectID,
        ObjectTypeNotSet,
        UnknownObjectType,
        DuplicateFilterName,
        DuplicateQuestionName,
        DuplicateChoiceName,
        DefaultAlreadySet,
        DefaultNotValid,
        FilterNotFoundInDisplay,
        QuestionNotFoundInDisplay,
        NotCalledFromInsideQuestion,
        AnswerIsMult,
        UndoStackEmpty,
        RedoStackEmpty,
        ObjectIDNotFound,
        StartAlreadyCalled,
        StartNotCalled
    }
    /// <summary>
    /// Identifiers for Scripter OBJECT compiler.
    /// </summary>
    enum ScripterCompilerObjectType
    {
        /// <summary>
        /// Function is 0 and the numbering continues by position across all three lines. With no
        /// access modifier, this top-level enum is internal to its assembly.
        /// </summary>
        Function, Filter, Call, Question, Choice, Choices, Logic, Switch, Output, Global, Data, Break,
        SetDisplay, SetToolTip, SetHidden, SetBold, SetDisabled, SetAttention, SetMin, SetMax, SetNumDec, OnlyDefault,
        DropUnlessUsed, SetDefaultChoice, SetDefault, SetData, SetLocalVar, SetOrder, Map, CopyException, SetWarning, SetUnits
    }
 
    /// <summary>
    /// Handlers receive only the action value, with no sender argument.
    /// </summary>
    public delegate void ScripterChangeEvent(ScripterChangeAction action);

/// <summary>
/// RG_OK is 0, so default(RG_RETVAL) is RG_OK.
/// </summary>
public enum RG_RETVAL
{
    RG_OK = 0,
    RG_INVALID,
} 



/// <summary>
/// Takes an object id and a variable name and returns a string in their place.
/// </summary>
public delegate string RemapObsoleteVariablesDelegate(long id, string variable);

/// <summary>
/// Backed by ulong, so bits above 31 are available for later members.
/// </summary>
[Flags]
public enum SelectiveViewFlags : ulong
{
    /// <summary>
    /// Each category takes two adjacent bits, OUTLINE then HIDE. For example, rooms use 4 and 8, so
    /// a value of 12 has both room bits set.
    /// </summary>
    ROOFS_OUTLINE = 1,
    ROOFS_HIDE = 2,
    ROOMS_OUTLINE = 4,
    ROOMS_HIDE = 8,
    EXTERIORSURFACES_OUTLINE = 16,
    EXTERIORSURFACES_HIDE = 32,
    REFERENCE_AREAS_OUTLINE = 64,
    REFERENCE_AREAS_HIDE = 128,
    TREES_OUTLINE = 256,
    TREES_HIDE = 512,
    // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
    NONE = 0,
    // Named by 289 (Sketch.UI.Logic), which no version of the enum held; added at the end, no number moved.
    WINDOWS_ONLY = 1024,
    /// <summary>
    /// These continue the power-of-two sequence from 1024 up to 524288 (bit 19), so none shares a
    /// bit with the category pairs above.
    /// </summary>
    WINDOWS_FULL_HEIGHT = 2048,
    WALL_FULL_HEIGHT = 4096,
    SHOW_FIRST_FLOOR_WALL_EDGES = 8192,
    SHOW_ALL_FLOOR_EDGES = 16384,
    OPENING_DIMENSIONS_ONLY = 32768,
    OPENINGS_FULL_HEIGHT = 65536,
    DOORS_ONLY = 131072,
    DOORS_FULL_HEIGHT = 262144,
    CLASSIFICATIONS_ONLY = 524288,
}

public enum SelectiveViewMode
{
    SHOW = 0,
    OUTLINE,
    HIDE,
}  /* SelectiveViewMode */

/// <summary>
/// Pairs an object with a precedence and a 2D size. As a struct it is copied on assignment, so
/// changing a copy's fields leaves the original unchanged.
/// </summary>
internal struct SortInfo
{
    public Base pObj;
    public Precedence precedence;
    public double size2D;
}  /* SortInfo */

[Flags]
public enum StairSections
{
    NONE  = 0,
    ABOVE = 1,
    BELOW = 2,
    /// <summary>
    /// ALL is 3 and covers only ABOVE and BELOW. A set such as ABOVE | Stairs is 5, and ALL |
    /// Landing is 11, so neither equals ALL.
    /// </summary>
    ALL   = (ABOVE | BELOW),
    // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
    // CoverFloor ORs them into a set, so they take bits of their own.
    Stairs = 4,
    Landing = 8,
}    /* StairSections */

/// <summary>
/// Values run FRONT 0 through ERR 3.
/// </summary>
public enum StaircaseWallPos
{
    FRONT = 0,
    BACK,
    SIDE,
    ERR,
}  /* StaircaseWallPos */

public enum StaircaseWallType
{
    /// <summary>
    /// Each member carries a UiName key string for its display name.
    /// </summary>
    [Sketch.CoreEnumerations.UiName("SKPROP_FULL")]
    FULL = 0,
    [Sketch.CoreEnumerations.UiName("SKPROPDEF_MISSING_END_TO_END")]
    MISSING,
    [Sketch.CoreEnumerations.UiName("SKPROP_MISSING_ABOVE_STAIRS")]
    MISSING_ABOVE_STAIRS,
    [Sketch.CoreEnumerations.UiName("SKPROP_PARTIAL_MISSING_ABOVE_STAIRS")]
    PARTIAL_MISSING_ABOVE_STAIRS,
}  /* StaircaseWallType */
}
