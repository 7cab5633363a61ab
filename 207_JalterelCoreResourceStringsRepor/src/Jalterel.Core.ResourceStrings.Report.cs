/*
 * Exposes a block of text tokens as static, read-only string properties of RS. Each getter passes
 * its own identifier, produced by nameof at compile time, to RC.GetStr and returns that call's
 * result unchanged. No field, cache or other state is kept in this class, so every read makes a
 * fresh call, and any exception from that call reaches the caller untouched. The properties do not
 * depend on each other, and callers may read them in any order without setup here. The key always
 * equals the property name exactly, for example "RES_TOK_19404", with no class or namespace
 * prefix.
 */
using Jalterel.Core.ResourceStrings;

namespace Jalterel.Core.ResourceStrings.Report
{
  public static partial class RS
  {
    /// <summary>
    /// Because the key comes from nameof rather than a typed literal, renaming this property
    /// through a refactoring tool also changes the string handed to RC.GetStr. The name and the key
    /// cannot drift apart, but the key does change with every rename.
    /// </summary>
    public static string RES_TOK_19404
    {
      get
      {
        // No null check, default or fallback is applied here. Whatever RC.GetStr returns, null
        // included, is what the caller receives, and a thrown exception propagates because there
        // is no try block.
        return RC.GetStr(nameof (RES_TOK_19404));
      }
    }

    /// <summary>
    /// Every getter in this class has this same single-call shape. A new token should copy it and
    /// keep nameof, so the compiler guarantees the key matches the property's identifier.
    /// </summary>
    public static string RES_TOK_19405
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19405));
      }
    }

    public static string RES_TOK_19406
    {
      get
      {
        // nameof (RES_TOK_19406) is folded by the compiler into the constant "RES_TOK_19406". No
        // reflection or runtime name lookup happens, and the only work at run time is the one
        // call.
        return RC.GetStr(nameof (RES_TOK_19406));
      }
    }

    public static string RES_TOK_19407
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19407));
      }
    }

    /// <summary>
    /// The property has a getter and no setter, so RS offers no way to replace this text. A
    /// different value can only come from a different result of RC.GetStr.
    /// </summary>
    public static string RES_TOK_19408
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19408));
      }
    }

    public static string RES_TOK_19409
    {
      get
      {
        // The space between nameof and its parenthesis is legal and has no effect on the result.
        // The key is still exactly "RES_TOK_19409", thirteen characters: the eight-character
        // prefix plus five digits.
        return RC.GetStr(nameof (RES_TOK_19409));
      }
    }

    /// <summary>
    /// This token sits between RES_TOK_19409 and RES_TOK_19410 because members are arranged in
    /// ordinal string order of their names, not by numeric value. Compare "1941" with "19409": at
    /// the fourth digit 1 beats 0, so 19409 comes first. "1941" is a prefix of "19410", so it comes
    /// before that one. Declaration order has no effect on behaviour.
    /// </summary>
    public static string RES_TOK_1941
    {
      get
      {
        // nameof yields "RES_TOK_1941", twelve characters. The digits are never parsed as a
        // number, so this key stays distinct from "RES_TOK_19410" even though one is a prefix of
        // the other.
        return RC.GetStr(nameof (RES_TOK_1941));
      }
    }

    /// <summary>
    /// This opens the five-digit run 19410 to 19419 that follows RES_TOK_1941. Sorting names as
    /// plain strings tells you where a new token belongs.
    /// </summary>
    public static string RES_TOK_19410
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19410));
      }
    }

    public static string RES_TOK_19411
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19411));
      }
    }

    public static string RES_TOK_19412
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19412));
      }
    }

    public static string RES_TOK_19413
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19413));
      }
    }

    public static string RES_TOK_19414
    {
      get
      {
        // Reading this property inside a loop repeats the call on every iteration. When one value
        // is wanted for the whole loop, read it once into a local.
        return RC.GetStr(nameof (RES_TOK_19414));
      }
    }

    public static string RES_TOK_19415
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19415));
      }
    }

    public static string RES_TOK_19416
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19416));
      }
    }

    public static string RES_TOK_19417
    {
      get
      {
        // The getter touches no shared state of its own, so this class adds no locking concern for
        // concurrent reads. Whether parallel reads are sound depends only on RC.GetStr.
        return RC.GetStr(nameof (RES_TOK_19417));
      }
    }

    public static string RES_TOK_19418
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19418));
      }
    }

    public static string RES_TOK_19419
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19419));
      }
    }

    /// <summary>
    /// RES_TOK_1942 follows RES_TOK_19419 in ordinal order: at the fourth digit of "1942" against
    /// "19419", 2 beats 1. It precedes RES_TOK_19420 because "1942" is a prefix of "19420".
    /// </summary>
    public static string RES_TOK_1942
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_1942));
      }
    }

    public static string RES_TOK_19420
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19420));
      }
    }

    public static string RES_TOK_19421
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19421));
      }
    }

    public static string RES_TOK_19422
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19422));
      }
    }

    /// <summary>
    /// A caller that misspells this token, say RES_TOK_19432 for RES_TOK_19423, gets a compile
    /// error only if no such property exists. A mistyped raw string passed straight to RC.GetStr
    /// compiles either way, which is what these typed members avoid.
    /// </summary>
    public static string RES_TOK_19423
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19423));
      }
    }

    public static string RES_TOK_19424
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19424));
      }
    }

    public static string RES_TOK_19425
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19425));
      }
    }

    public static string RES_TOK_19426
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19426));
      }
    }

    public static string RES_TOK_19427
    {
      get
      {
        // Each access is a separate call, so an expression that reads RES_TOK_19427 twice calls
        // RC.GetStr twice. Whether the two results are equal is decided by that method alone.
        return RC.GetStr(nameof (RES_TOK_19427));
      }
    }

    public static string RES_TOK_19428
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19428));
      }
    }

    public static string RES_TOK_19429
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19429));
      }
    }

    /// <summary>
    /// RES_TOK_1943 follows RES_TOK_19429 and precedes RES_TOK_19430. Every four-digit token here
    /// except RES_TOK_1950 and RES_TOK_1960 is placed the same way, right after the five-digit run
    /// ending in 9 just below it.
    /// </summary>
    public static string RES_TOK_1943
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_1943));
      }
    }

    public static string RES_TOK_19430
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19430));
      }
    }

    public static string RES_TOK_19431
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19431));
      }
    }

    public static string RES_TOK_19432
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19432));
      }
    }

    public static string RES_TOK_19433
    {
      get
      {
        // Callers write RS.RES_TOK_19433. RS is a static class, so there is no instance to
        // construct, and reading this property needs no earlier call to any other member of the
        // class.
        return RC.GetStr(nameof (RES_TOK_19433));
      }
    }

    public static string RES_TOK_19434
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19434));
      }
    }

    public static string RES_TOK_19435
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19435));
      }
    }

    public static string RES_TOK_19436
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19436));
      }
    }

    public static string RES_TOK_19437
    {
      get
      {
        // The getter has no side effects of its own, but evaluating it, even for a debugger watch
        // or a log line, still calls RC.GetStr each time.
        return RC.GetStr(nameof (RES_TOK_19437));
      }
    }

    public static string RES_TOK_19438
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19438));
      }
    }

    public static string RES_TOK_19439
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19439));
      }
    }

    public static string RES_TOK_1944
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_1944));
      }
    }

    public static string RES_TOK_19440
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19440));
      }
    }

    public static string RES_TOK_19441
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19441));
      }
    }

    public static string RES_TOK_19442
    {
      get
      {
        // The return statement is the getter's only statement. Anything added around this call,
        // such as trimming or a default for null, would change this token alone and leave its
        // neighbours as they are.
        return RC.GetStr(nameof (RES_TOK_19442));
      }
    }

    public static string RES_TOK_19443
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19443));
      }
    }

    public static string RES_TOK_19444
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19444));
      }
    }

    public static string RES_TOK_19445
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19445));
      }
    }

    public static string RES_TOK_19446
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19446));
      }
    }

    public static string RES_TOK_19447
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19447));
      }
    }

    public static string RES_TOK_19448
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19448));
      }
    }

    /// <summary>
    /// C# forbids two members of one class with the same name. Since each key equals a name, the
    /// keys passed from this class are all distinct, and a duplicate token cannot be declared by
    /// accident.
    /// </summary>
    public static string RES_TOK_19449
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19449));
      }
    }

    public static string RES_TOK_1945
    {
      get
      {
        // "RES_TOK_1945" comes after "RES_TOK_19449" because 5 outranks 4 at the fourth digit. It
        // comes before "RES_TOK_19450" by the prefix rule.
        return RC.GetStr(nameof (RES_TOK_1945));
      }
    }

    public static string RES_TOK_19450
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19450));
      }
    }

    public static string RES_TOK_19451
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19451));
      }
    }

    public static string RES_TOK_19452
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19452));
      }
    }

    public static string RES_TOK_19453
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19453));
      }
    }

    public static string RES_TOK_19454
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19454));
      }
    }

    public static string RES_TOK_19455
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19455));
      }
    }

    public static string RES_TOK_19456
    {
      get
      {
        // Searching the source for the text RES_TOK_19456 finds both this getter and every caller,
        // since the property name and the key it passes share one spelling.
        return RC.GetStr(nameof (RES_TOK_19456));
      }
    }

    public static string RES_TOK_19457
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19457));
      }
    }

    public static string RES_TOK_19458
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19458));
      }
    }

    public static string RES_TOK_19459
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19459));
      }
    }

    public static string RES_TOK_1946
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_1946));
      }
    }

    public static string RES_TOK_19460
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19460));
      }
    }

    public static string RES_TOK_19461
    {
      get
      {
        // Removing this property breaks compilation at every caller that uses it. The build
        // therefore lists all usages before the key stops being requested through RS.
        return RC.GetStr(nameof (RES_TOK_19461));
      }
    }

    public static string RES_TOK_19462
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19462));
      }
    }

    public static string RES_TOK_19463
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19463));
      }
    }

    public static string RES_TOK_19464
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19464));
      }
    }

    public static string RES_TOK_19465
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19465));
      }
    }

    public static string RES_TOK_19466
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19466));
      }
    }

    public static string RES_TOK_19467
    {
      get
      {
        // The key is "RES_TOK_19467". It is built only from the identifier, with no culture,
        // format or number conversion involved, so it is the same on every machine that runs the
        // compiled code.
        return RC.GetStr(nameof (RES_TOK_19467));
      }
    }

    public static string RES_TOK_19468
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19468));
      }
    }

    public static string RES_TOK_19469
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19469));
      }
    }

    public static string RES_TOK_1947
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_1947));
      }
    }

    public static string RES_TOK_19470
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19470));
      }
    }

    public static string RES_TOK_19471
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19471));
      }
    }

    public static string RES_TOK_19472
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19472));
      }
    }

    public static string RES_TOK_19473
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19473));
      }
    }

    public static string RES_TOK_19474
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19474));
      }
    }

    public static string RES_TOK_19475
    {
      get
      {
        // The getter takes no arguments, because properties cannot. A token whose text must be
        // combined with values is returned as is, and any combining happens where the caller uses
        // the result.
        return RC.GetStr(nameof (RES_TOK_19475));
      }
    }

    public static string RES_TOK_19476
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19476));
      }
    }

    public static string RES_TOK_19477
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19477));
      }
    }

    public static string RES_TOK_19478
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19478));
      }
    }

    public static string RES_TOK_19479
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19479));
      }
    }

    public static string RES_TOK_1948
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_1948));
      }
    }

    public static string RES_TOK_19480
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19480));
      }
    }

    public static string RES_TOK_19481
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19481));
      }
    }

    public static string RES_TOK_19482
    {
      get
      {
        // This is a plain static property with no attributes, so ordinary member access is its
        // only use: RS.RES_TOK_19482 compiles to a call of its get accessor, which in turn makes
        // the single call below.
        return RC.GetStr(nameof (RES_TOK_19482));
      }
    }

    public static string RES_TOK_19483
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19483));
      }
    }

    public static string RES_TOK_19484
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19484));
      }
    }

    public static string RES_TOK_19485
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19485));
      }
    }

    public static string RES_TOK_19486
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19486));
      }
    }

    public static string RES_TOK_19487
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19487));
      }
    }

    public static string RES_TOK_19488
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19488));
      }
    }

    public static string RES_TOK_19489
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19489));
      }
    }

    public static string RES_TOK_1949
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_1949));
      }
    }

    public static string RES_TOK_19490
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19490));
      }
    }

    public static string RES_TOK_19491
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19491));
      }
    }

    public static string RES_TOK_19492
    {
      get
      {
        // Inside this getter, nameof (RES_TOK_19492) names the very property being read, but it
        // does not recurse. nameof never invokes the getter; it only yields the text
        // "RES_TOK_19492".
        return RC.GetStr(nameof (RES_TOK_19492));
      }
    }

    public static string RES_TOK_19493
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19493));
      }
    }

    public static string RES_TOK_19494
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19494));
      }
    }

    public static string RES_TOK_19495
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19495));
      }
    }

    public static string RES_TOK_19496
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19496));
      }
    }

    public static string RES_TOK_19497
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19497));
      }
    }

    public static string RES_TOK_19498
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19498));
      }
    }

    public static string RES_TOK_19499
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19499));
      }
    }

    /// <summary>
    /// This three-digit token sits after RES_TOK_19499. Comparing "195" with "19499", 5 beats 4 at
    /// the third digit. It comes before RES_TOK_1950, since "195" is a prefix of "1950". Its key
    /// "RES_TOK_195" is eleven characters long.
    /// </summary>
    public static string RES_TOK_195
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_195));
      }
    }

    /// <summary>
    /// RES_TOK_1950 is one of the two four-digit exceptions to the placement pattern. It follows
    /// the three-digit RES_TOK_195 rather than a run ending in 9, and it precedes RES_TOK_19500 by
    /// the prefix rule.
    /// </summary>
    public static string RES_TOK_1950
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_1950));
      }
    }

    public static string RES_TOK_19500
    {
      get
      {
        // "RES_TOK_19500" is thirteen characters, the eight-character prefix plus five digits. It
        // shares its first twelve characters with "RES_TOK_1950" but is a different key.
        return RC.GetStr(nameof (RES_TOK_19500));
      }
    }

    public static string RES_TOK_19501
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19501));
      }
    }

    public static string RES_TOK_19502
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19502));
      }
    }

    public static string RES_TOK_19503
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19503));
      }
    }

    public static string RES_TOK_19504
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19504));
      }
    }

    public static string RES_TOK_19505
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19505));
      }
    }

    public static string RES_TOK_19506
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19506));
      }
    }

    public static string RES_TOK_19507
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19507));
      }
    }

    public static string RES_TOK_19508
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19508));
      }
    }

    public static string RES_TOK_19509
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19509));
      }
    }

    /// <summary>
    /// RES_TOK_1951 returns to the usual pattern: it comes after RES_TOK_19509 and before
    /// RES_TOK_19510.
    /// </summary>
    public static string RES_TOK_1951
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_1951));
      }
    }

    public static string RES_TOK_19510
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19510));
      }
    }

    public static string RES_TOK_19511
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19511));
      }
    }

    public static string RES_TOK_19512
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19512));
      }
    }

    public static string RES_TOK_19513
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19513));
      }
    }

    public static string RES_TOK_19514
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19514));
      }
    }

    public static string RES_TOK_19515
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19515));
      }
    }

    public static string RES_TOK_19516
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19516));
      }
    }

    public static string RES_TOK_19517
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19517));
      }
    }

    public static string RES_TOK_19518
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19518));
      }
    }

    public static string RES_TOK_19519
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19519));
      }
    }

    public static string RES_TOK_1952
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_1952));
      }
    }

    public static string RES_TOK_19520
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19520));
      }
    }

    public static string RES_TOK_19521
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19521));
      }
    }

    public static string RES_TOK_19522
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19522));
      }
    }

    public static string RES_TOK_19523
    {
      get
      {
        // As with every token here, nothing in the getter validates the key or the result. A token
        // that RC.GetStr does not recognise shows up only through whatever that method returns or
        // throws for "RES_TOK_19523".
        return RC.GetStr(nameof (RES_TOK_19523));
      }
    }

    public static string RES_TOK_19524
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19524));
      }
    }

    public static string RES_TOK_19525
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19525));
      }
    }

    public static string RES_TOK_19526
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19526));
      }
    }

    public static string RES_TOK_19527
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19527));
      }
    }

    public static string RES_TOK_19528
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19528));
      }
    }

    public static string RES_TOK_19529
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19529));
      }
    }

    public static string RES_TOK_1953
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_1953));
      }
    }

    public static string RES_TOK_19530
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19530));
      }
    }

    public static string RES_TOK_19531
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19531));
      }
    }

    public static string RES_TOK_19532
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19532));
      }
    }

    public static string RES_TOK_19533
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19533));
      }
    }

    public static string RES_TOK_19534
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19534));
      }
    }

    public static string RES_TOK_19535
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19535));
      }
    }

    public static string RES_TOK_19536
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19536));
      }
    }

    public static string RES_TOK_19537
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19537));
      }
    }

    public static string RES_TOK_19538
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19538));
      }
    }

    public static string RES_TOK_19539
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19539));
      }
    }

    public static string RES_TOK_1954
    {
      get
      {
        // Tokens from the 195xx range and the four-digit 195x tokens interleave in this order:
        // 19539, then 1954, then 19540. Keep that order when inserting a token nearby so the list
        // stays scannable.
        return RC.GetStr(nameof (RES_TOK_1954));
      }
    }

    public static string RES_TOK_19540
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19540));
      }
    }

    public static string RES_TOK_19541
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19541));
      }
    }

    public static string RES_TOK_19542
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19542));
      }
    }

    public static string RES_TOK_19543
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19543));
      }
    }

    public static string RES_TOK_19544
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19544));
      }
    }

    public static string RES_TOK_19545
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19545));
      }
    }

    public static string RES_TOK_19546
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19546));
      }
    }

    public static string RES_TOK_19547
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19547));
      }
    }

    public static string RES_TOK_19548
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19548));
      }
    }

    public static string RES_TOK_19549
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19549));
      }
    }

    public static string RES_TOK_1955
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_1955));
      }
    }

    public static string RES_TOK_19550
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19550));
      }
    }

    public static string RES_TOK_19551
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19551));
      }
    }

    public static string RES_TOK_19552
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19552));
      }
    }

    public static string RES_TOK_19553
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19553));
      }
    }

    public static string RES_TOK_19554
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19554));
      }
    }

    public static string RES_TOK_19555
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19555));
      }
    }

    public static string RES_TOK_19556
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19556));
      }
    }

    public static string RES_TOK_19557
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19557));
      }
    }

    public static string RES_TOK_19558
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19558));
      }
    }

    public static string RES_TOK_19559
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19559));
      }
    }

    public static string RES_TOK_1956
    {
      get
      {
        // The digits in this name carry no meaning for the code. Only the exact string
        // "RES_TOK_1956" reaches RC.GetStr, and changing a single digit produces a different key.
        return RC.GetStr(nameof (RES_TOK_1956));
      }
    }

    public static string RES_TOK_19560
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19560));
      }
    }

    public static string RES_TOK_19561
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19561));
      }
    }

    public static string RES_TOK_19562
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19562));
      }
    }

    public static string RES_TOK_19563
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19563));
      }
    }

    public static string RES_TOK_19564
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19564));
      }
    }

    public static string RES_TOK_19565
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19565));
      }
    }

    public static string RES_TOK_19566
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19566));
      }
    }

    public static string RES_TOK_19567
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19567));
      }
    }

    public static string RES_TOK_19568
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19568));
      }
    }

    public static string RES_TOK_19569
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19569));
      }
    }

    public static string RES_TOK_1957
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_1957));
      }
    }

    public static string RES_TOK_19570
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19570));
      }
    }

    public static string RES_TOK_19571
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19571));
      }
    }

    public static string RES_TOK_19572
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19572));
      }
    }

    public static string RES_TOK_19573
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19573));
      }
    }

    public static string RES_TOK_19574
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19574));
      }
    }

    public static string RES_TOK_19575
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19575));
      }
    }

    public static string RES_TOK_19576
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19576));
      }
    }

    public static string RES_TOK_19577
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19577));
      }
    }

    public static string RES_TOK_19578
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19578));
      }
    }

    public static string RES_TOK_19579
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19579));
      }
    }

    public static string RES_TOK_1958
    {
      get
      {
        // A call site cannot tell this property apart from a constant by its syntax, yet the value
        // is computed on every read. Code that needs a compile-time constant, such as a case label
        // or an attribute argument, cannot use it.
        return RC.GetStr(nameof (RES_TOK_1958));
      }
    }

    public static string RES_TOK_19580
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19580));
      }
    }

    public static string RES_TOK_19581
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19581));
      }
    }

    public static string RES_TOK_19582
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19582));
      }
    }

    public static string RES_TOK_19583
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19583));
      }
    }

    public static string RES_TOK_19584
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19584));
      }
    }

    public static string RES_TOK_19585
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19585));
      }
    }

    public static string RES_TOK_19586
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19586));
      }
    }

    public static string RES_TOK_19587
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19587));
      }
    }

    public static string RES_TOK_19588
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19588));
      }
    }

    public static string RES_TOK_19589
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19589));
      }
    }

    public static string RES_TOK_1959
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_1959));
      }
    }

    public static string RES_TOK_19590
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19590));
      }
    }

    public static string RES_TOK_19591
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19591));
      }
    }

    public static string RES_TOK_19592
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19592));
      }
    }

    public static string RES_TOK_19593
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19593));
      }
    }

    public static string RES_TOK_19594
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19594));
      }
    }

    public static string RES_TOK_19595
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19595));
      }
    }

    public static string RES_TOK_19596
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19596));
      }
    }

    public static string RES_TOK_19597
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19597));
      }
    }

    public static string RES_TOK_19598
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19598));
      }
    }

    public static string RES_TOK_19599
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19599));
      }
    }

    /// <summary>
    /// RES_TOK_196 follows RES_TOK_19599 because 6 beats 5 at the third digit of "196" against
    /// "19599". It precedes RES_TOK_1960 as that name's prefix, mirroring where RES_TOK_195 sits.
    /// </summary>
    public static string RES_TOK_196
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_196));
      }
    }

    public static string RES_TOK_1960
    {
      get
      {
        // RES_TOK_1960 is the second exception to the four-digit placement pattern. It follows
        // RES_TOK_196 rather than a run ending in 9, and it precedes RES_TOK_19600 by the prefix
        // rule.
        return RC.GetStr(nameof (RES_TOK_1960));
      }
    }

    public static string RES_TOK_19600
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19600));
      }
    }

    public static string RES_TOK_19601
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19601));
      }
    }

    public static string RES_TOK_19602
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19602));
      }
    }

    public static string RES_TOK_19603
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19603));
      }
    }

    public static string RES_TOK_19604
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19604));
      }
    }

    public static string RES_TOK_19605
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19605));
      }
    }

    public static string RES_TOK_19606
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19606));
      }
    }

    public static string RES_TOK_19607
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19607));
      }
    }

    public static string RES_TOK_19608
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19608));
      }
    }

    public static string RES_TOK_19609
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19609));
      }
    }

    public static string RES_TOK_1961
    {
      get
      {
        // RES_TOK_1961 follows RES_TOK_19609 and precedes RES_TOK_19610, in line with the other
        // regular four-digit tokens.
        return RC.GetStr(nameof (RES_TOK_1961));
      }
    }

    public static string RES_TOK_19610
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19610));
      }
    }

    public static string RES_TOK_19611
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19611));
      }
    }

    public static string RES_TOK_19612
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19612));
      }
    }

    public static string RES_TOK_19613
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19613));
      }
    }

    public static string RES_TOK_19614
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19614));
      }
    }

    public static string RES_TOK_19615
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19615));
      }
    }

    public static string RES_TOK_19616
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19616));
      }
    }

    public static string RES_TOK_19617
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19617));
      }
    }

    public static string RES_TOK_19618
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19618));
      }
    }

    public static string RES_TOK_19619
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19619));
      }
    }

    public static string RES_TOK_1962
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_1962));
      }
    }

    public static string RES_TOK_19620
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19620));
      }
    }

    public static string RES_TOK_19621
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19621));
      }
    }

    public static string RES_TOK_19622
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19622));
      }
    }

    public static string RES_TOK_19623
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19623));
      }
    }

    public static string RES_TOK_19624
    {
      get
      {
        // Code that needs the key text itself can write nameof (RS.RES_TOK_19624) to get
        // "RES_TOK_19624" without reading the property, and so without calling RC.GetStr.
        return RC.GetStr(nameof (RES_TOK_19624));
      }
    }

    public static string RES_TOK_19625
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19625));
      }
    }

    public static string RES_TOK_19626
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19626));
      }
    }

    public static string RES_TOK_19627
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19627));
      }
    }

    public static string RES_TOK_19628
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19628));
      }
    }

    public static string RES_TOK_19629
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19629));
      }
    }

    public static string RES_TOK_1963
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_1963));
      }
    }

    public static string RES_TOK_19630
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19630));
      }
    }

    public static string RES_TOK_19631
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19631));
      }
    }

    public static string RES_TOK_19632
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19632));
      }
    }

    public static string RES_TOK_19633
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19633));
      }
    }

    public static string RES_TOK_19634
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19634));
      }
    }

    public static string RES_TOK_19635
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19635));
      }
    }

    public static string RES_TOK_19636
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19636));
      }
    }

    public static string RES_TOK_19637
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19637));
      }
    }

    public static string RES_TOK_19638
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19638));
      }
    }

    public static string RES_TOK_19639
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19639));
      }
    }

    public static string RES_TOK_1964
    {
      get
      {
        // "RES_TOK_1964" versus "RES_TOK_19639": the fourth digit 4 beats 3, so this property
        // comes after the 1963x run and before RES_TOK_19640.
        return RC.GetStr(nameof (RES_TOK_1964));
      }
    }

    public static string RES_TOK_19640
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19640));
      }
    }

    public static string RES_TOK_19641
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19641));
      }
    }

    public static string RES_TOK_19642
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19642));
      }
    }

    public static string RES_TOK_19643
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19643));
      }
    }

    public static string RES_TOK_19644
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19644));
      }
    }

    public static string RES_TOK_19645
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19645));
      }
    }

    public static string RES_TOK_19646
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19646));
      }
    }

    public static string RES_TOK_19647
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19647));
      }
    }

    public static string RES_TOK_19648
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19648));
      }
    }

    public static string RES_TOK_19649
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19649));
      }
    }

    public static string RES_TOK_1965
    {
      get
      {
        // RES_TOK_1965 is the last four-digit token in this block. It follows RES_TOK_19649 and
        // precedes RES_TOK_19650.
        return RC.GetStr(nameof (RES_TOK_1965));
      }
    }

    public static string RES_TOK_19650
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19650));
      }
    }

    public static string RES_TOK_19651
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19651));
      }
    }

    public static string RES_TOK_19652
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19652));
      }
    }

    public static string RES_TOK_19653
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19653));
      }
    }

    public static string RES_TOK_19654
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19654));
      }
    }

    public static string RES_TOK_19655
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19655));
      }
    }

    public static string RES_TOK_19656
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19656));
      }
    }

    public static string RES_TOK_19657
    {
      get
      {
        return RC.GetStr(nameof (RES_TOK_19657));
      }
    }

    /// <summary>
    /// This is the last member of the class body. A token added after it should keep ordinal order:
    /// RES_TOK_19659 would come next, then RES_TOK_1966, because at the fourth digit 6 beats 5 when
    /// "1966" is compared with "19659".
    /// </summary>
    public static string RES_TOK_19658
    {
      get
      {
        // This is the same pass-through as every other getter. The value returned for
        // "RES_TOK_19658" is exactly what RC.GetStr produces, with nothing added or checked here.
        return RC.GetStr(nameof (RES_TOK_19658));
      }
    }
  }
}
