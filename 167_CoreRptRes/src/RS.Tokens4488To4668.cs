/*
 * Exposes a fixed set of named string lookups as static read-only properties. Each property passes
 * its own name, written out as a string literal, to RC.GetStr and returns the result unchanged.
 * Nothing is stored here, so every property read makes a fresh call and the caller sees whatever
 * RC.GetStr returns at that moment. The 201 properties fall into three runs by numeric suffix: 45
 * and 46, 449 through 466, and 4488 through 4668. Because each property's name doubles as the key
 * it sends, the name and the literal must always stay identical.
 */
namespace Core.Rpt.Res
{
    /// <summary>
    /// String Resources
    /// </summary>
    public static partial class RS
    {
        /// <summary>
        /// Every property has the same shape: a get-only static string whose body is a single call
        /// passing a literal equal to the property's name. Here that is "RES_TOK_45" for
        /// RES_TOK_45. The key is a plain literal rather than nameof, so an automated rename of the
        /// property leaves the old key in place. Both must be edited together.
        /// </summary>
        [Core.Sys.NotNull]public static string RES_TOK_45 { get { return RC.GetStr("RES_TOK_45"); } }
        /// <summary>
        /// The Core.Sys.NotNull attribute on each property is metadata only. The getter adds no
        /// check of its own and hands back exactly what RC.GetStr yields, so any non-null result
        /// depends on that call.
        /// </summary>
        [Core.Sys.NotNull]public static string RES_TOK_46 { get { return RC.GetStr("RES_TOK_46"); } }
        /// <summary>
        /// The suffix jumps from 46 to 449 here. Nothing in this class derives one property from
        /// another, so a gap in the numbers means nothing to the code: a number that is absent
        /// simply has no property.
        /// </summary>
        [Core.Sys.NotNull]public static string RES_TOK_449 { get { return RC.GetStr("RES_TOK_449"); } }
        [Core.Sys.NotNull]public static string RES_TOK_450 { get { return RC.GetStr("RES_TOK_450"); } }
        [Core.Sys.NotNull]public static string RES_TOK_451 { get { return RC.GetStr("RES_TOK_451"); } }
        [Core.Sys.NotNull]public static string RES_TOK_452 { get { return RC.GetStr("RES_TOK_452"); } }
        [Core.Sys.NotNull]public static string RES_TOK_453 { get { return RC.GetStr("RES_TOK_453"); } }
        [Core.Sys.NotNull]public static string RES_TOK_454 { get { return RC.GetStr("RES_TOK_454"); } }
        [Core.Sys.NotNull]public static string RES_TOK_455 { get { return RC.GetStr("RES_TOK_455"); } }
        [Core.Sys.NotNull]public static string RES_TOK_456 { get { return RC.GetStr("RES_TOK_456"); } }
        [Core.Sys.NotNull]public static string RES_TOK_457 { get { return RC.GetStr("RES_TOK_457"); } }
        [Core.Sys.NotNull]public static string RES_TOK_458 { get { return RC.GetStr("RES_TOK_458"); } }
        [Core.Sys.NotNull]public static string RES_TOK_459 { get { return RC.GetStr("RES_TOK_459"); } }
        [Core.Sys.NotNull]public static string RES_TOK_460 { get { return RC.GetStr("RES_TOK_460"); } }
        [Core.Sys.NotNull]public static string RES_TOK_461 { get { return RC.GetStr("RES_TOK_461"); } }
        [Core.Sys.NotNull]public static string RES_TOK_462 { get { return RC.GetStr("RES_TOK_462"); } }
        [Core.Sys.NotNull]public static string RES_TOK_463 { get { return RC.GetStr("RES_TOK_463"); } }
        [Core.Sys.NotNull]public static string RES_TOK_464 { get { return RC.GetStr("RES_TOK_464"); } }
        [Core.Sys.NotNull]public static string RES_TOK_465 { get { return RC.GetStr("RES_TOK_465"); } }
        /// <summary>
        /// RES_TOK_466 closes the run that began at 449. That run holds 466 − 449 + 1 = 18
        /// properties, which makes 20 together with RES_TOK_45 and RES_TOK_46.
        /// </summary>
        [Core.Sys.NotNull]public static string RES_TOK_466 { get { return RC.GetStr("RES_TOK_466"); } }
        /// <summary>
        /// Start of the longest run, 4488 through 4668, which holds 4668 − 4488 + 1 = 181
        /// properties. Entries follow the numeric value of the suffix, not ordinal string order.
        /// Compared as strings, "RES_TOK_4488" sorts before "RES_TOK_449", because after the shared
        /// "RES_TOK_44" the next characters are '8' and '9'. New entries should follow the numeric
        /// order used here.
        /// </summary>
        [Core.Sys.NotNull]public static string RES_TOK_4488 { get { return RC.GetStr("RES_TOK_4488"); } }
        /// <summary>
        /// Two properties with the same name are a compile error. Two differently named properties
        /// passing the same literal would compile and both send the same key. Keeping each literal
        /// equal to its own property's name rules this out.
        /// </summary>
        [Core.Sys.NotNull]public static string RES_TOK_4489 { get { return RC.GetStr("RES_TOK_4489"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4490 { get { return RC.GetStr("RES_TOK_4490"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4491 { get { return RC.GetStr("RES_TOK_4491"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4492 { get { return RC.GetStr("RES_TOK_4492"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4493 { get { return RC.GetStr("RES_TOK_4493"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4494 { get { return RC.GetStr("RES_TOK_4494"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4495 { get { return RC.GetStr("RES_TOK_4495"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4496 { get { return RC.GetStr("RES_TOK_4496"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4497 { get { return RC.GetStr("RES_TOK_4497"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4498 { get { return RC.GetStr("RES_TOK_4498"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4499 { get { return RC.GetStr("RES_TOK_4499"); } }
        /// <summary>
        /// RES_TOK_4500 is at offset 12 in this run (4500 − 4488), so it is the 13th entry. Any
        /// property's offset is its suffix minus 4488, which is a quick way to check that no number
        /// was skipped or repeated.
        /// </summary>
        [Core.Sys.NotNull]public static string RES_TOK_4500 { get { return RC.GetStr("RES_TOK_4500"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4501 { get { return RC.GetStr("RES_TOK_4501"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4502 { get { return RC.GetStr("RES_TOK_4502"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4503 { get { return RC.GetStr("RES_TOK_4503"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4504 { get { return RC.GetStr("RES_TOK_4504"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4505 { get { return RC.GetStr("RES_TOK_4505"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4506 { get { return RC.GetStr("RES_TOK_4506"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4507 { get { return RC.GetStr("RES_TOK_4507"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4508 { get { return RC.GetStr("RES_TOK_4508"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4509 { get { return RC.GetStr("RES_TOK_4509"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4510 { get { return RC.GetStr("RES_TOK_4510"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4511 { get { return RC.GetStr("RES_TOK_4511"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4512 { get { return RC.GetStr("RES_TOK_4512"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4513 { get { return RC.GetStr("RES_TOK_4513"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4514 { get { return RC.GetStr("RES_TOK_4514"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4515 { get { return RC.GetStr("RES_TOK_4515"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4516 { get { return RC.GetStr("RES_TOK_4516"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4517 { get { return RC.GetStr("RES_TOK_4517"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4518 { get { return RC.GetStr("RES_TOK_4518"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4519 { get { return RC.GetStr("RES_TOK_4519"); } }
        /// <summary>
        /// Reading one of these properties is a method call, not a field read. Code that uses the
        /// same string many times in a loop therefore calls RC.GetStr on every read. A caller that
        /// needs one value for the whole loop can read it once into a local.
        /// </summary>
        [Core.Sys.NotNull]public static string RES_TOK_4520 { get { return RC.GetStr("RES_TOK_4520"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4521 { get { return RC.GetStr("RES_TOK_4521"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4522 { get { return RC.GetStr("RES_TOK_4522"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4523 { get { return RC.GetStr("RES_TOK_4523"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4524 { get { return RC.GetStr("RES_TOK_4524"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4525 { get { return RC.GetStr("RES_TOK_4525"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4526 { get { return RC.GetStr("RES_TOK_4526"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4527 { get { return RC.GetStr("RES_TOK_4527"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4528 { get { return RC.GetStr("RES_TOK_4528"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4529 { get { return RC.GetStr("RES_TOK_4529"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4530 { get { return RC.GetStr("RES_TOK_4530"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4531 { get { return RC.GetStr("RES_TOK_4531"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4532 { get { return RC.GetStr("RES_TOK_4532"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4533 { get { return RC.GetStr("RES_TOK_4533"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4534 { get { return RC.GetStr("RES_TOK_4534"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4535 { get { return RC.GetStr("RES_TOK_4535"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4536 { get { return RC.GetStr("RES_TOK_4536"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4537 { get { return RC.GetStr("RES_TOK_4537"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4538 { get { return RC.GetStr("RES_TOK_4538"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4539 { get { return RC.GetStr("RES_TOK_4539"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4540 { get { return RC.GetStr("RES_TOK_4540"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4541 { get { return RC.GetStr("RES_TOK_4541"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4542 { get { return RC.GetStr("RES_TOK_4542"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4543 { get { return RC.GetStr("RES_TOK_4543"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4544 { get { return RC.GetStr("RES_TOK_4544"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4545 { get { return RC.GetStr("RES_TOK_4545"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4546 { get { return RC.GetStr("RES_TOK_4546"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4547 { get { return RC.GetStr("RES_TOK_4547"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4548 { get { return RC.GetStr("RES_TOK_4548"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4549 { get { return RC.GetStr("RES_TOK_4549"); } }
        /// <summary>
        /// The class is static, so there is no instance to create or dispose. Each property is
        /// public and can be read wherever the public class in Core.Rpt.Res is visible.
        /// </summary>
        [Core.Sys.NotNull]public static string RES_TOK_4550 { get { return RC.GetStr("RES_TOK_4550"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4551 { get { return RC.GetStr("RES_TOK_4551"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4552 { get { return RC.GetStr("RES_TOK_4552"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4553 { get { return RC.GetStr("RES_TOK_4553"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4554 { get { return RC.GetStr("RES_TOK_4554"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4555 { get { return RC.GetStr("RES_TOK_4555"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4556 { get { return RC.GetStr("RES_TOK_4556"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4557 { get { return RC.GetStr("RES_TOK_4557"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4558 { get { return RC.GetStr("RES_TOK_4558"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4559 { get { return RC.GetStr("RES_TOK_4559"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4560 { get { return RC.GetStr("RES_TOK_4560"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4561 { get { return RC.GetStr("RES_TOK_4561"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4562 { get { return RC.GetStr("RES_TOK_4562"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4563 { get { return RC.GetStr("RES_TOK_4563"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4564 { get { return RC.GetStr("RES_TOK_4564"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4565 { get { return RC.GetStr("RES_TOK_4565"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4566 { get { return RC.GetStr("RES_TOK_4566"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4567 { get { return RC.GetStr("RES_TOK_4567"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4568 { get { return RC.GetStr("RES_TOK_4568"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4569 { get { return RC.GetStr("RES_TOK_4569"); } }
        /// <summary>
        /// Changing the case, spelling or underscores in the literal changes the key that RC.GetStr
        /// receives. The property name would still compile, so such a slip shows up only at run
        /// time through whatever the call returns.
        /// </summary>
        [Core.Sys.NotNull]public static string RES_TOK_4570 { get { return RC.GetStr("RES_TOK_4570"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4571 { get { return RC.GetStr("RES_TOK_4571"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4572 { get { return RC.GetStr("RES_TOK_4572"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4573 { get { return RC.GetStr("RES_TOK_4573"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4574 { get { return RC.GetStr("RES_TOK_4574"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4575 { get { return RC.GetStr("RES_TOK_4575"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4576 { get { return RC.GetStr("RES_TOK_4576"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4577 { get { return RC.GetStr("RES_TOK_4577"); } }
        /// <summary>
        /// RES_TOK_4578 is the middle of this run. It sits at offset 90 of offsets 0 to 180, with
        /// 90 properties on each side.
        /// </summary>
        [Core.Sys.NotNull]public static string RES_TOK_4578 { get { return RC.GetStr("RES_TOK_4578"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4579 { get { return RC.GetStr("RES_TOK_4579"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4580 { get { return RC.GetStr("RES_TOK_4580"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4581 { get { return RC.GetStr("RES_TOK_4581"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4582 { get { return RC.GetStr("RES_TOK_4582"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4583 { get { return RC.GetStr("RES_TOK_4583"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4584 { get { return RC.GetStr("RES_TOK_4584"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4585 { get { return RC.GetStr("RES_TOK_4585"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4586 { get { return RC.GetStr("RES_TOK_4586"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4587 { get { return RC.GetStr("RES_TOK_4587"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4588 { get { return RC.GetStr("RES_TOK_4588"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4589 { get { return RC.GetStr("RES_TOK_4589"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4590 { get { return RC.GetStr("RES_TOK_4590"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4591 { get { return RC.GetStr("RES_TOK_4591"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4592 { get { return RC.GetStr("RES_TOK_4592"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4593 { get { return RC.GetStr("RES_TOK_4593"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4594 { get { return RC.GetStr("RES_TOK_4594"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4595 { get { return RC.GetStr("RES_TOK_4595"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4596 { get { return RC.GetStr("RES_TOK_4596"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4597 { get { return RC.GetStr("RES_TOK_4597"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4598 { get { return RC.GetStr("RES_TOK_4598"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4599 { get { return RC.GetStr("RES_TOK_4599"); } }
        /// <summary>
        /// To add a property inside this run, declare it at the position of its number so that
        /// declaration order keeps matching numeric order. The compiler ignores order, but the
        /// offset checks noted above rely on it.
        /// </summary>
        [Core.Sys.NotNull]public static string RES_TOK_4600 { get { return RC.GetStr("RES_TOK_4600"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4601 { get { return RC.GetStr("RES_TOK_4601"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4602 { get { return RC.GetStr("RES_TOK_4602"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4603 { get { return RC.GetStr("RES_TOK_4603"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4604 { get { return RC.GetStr("RES_TOK_4604"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4605 { get { return RC.GetStr("RES_TOK_4605"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4606 { get { return RC.GetStr("RES_TOK_4606"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4607 { get { return RC.GetStr("RES_TOK_4607"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4608 { get { return RC.GetStr("RES_TOK_4608"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4609 { get { return RC.GetStr("RES_TOK_4609"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4610 { get { return RC.GetStr("RES_TOK_4610"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4611 { get { return RC.GetStr("RES_TOK_4611"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4612 { get { return RC.GetStr("RES_TOK_4612"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4613 { get { return RC.GetStr("RES_TOK_4613"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4614 { get { return RC.GetStr("RES_TOK_4614"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4615 { get { return RC.GetStr("RES_TOK_4615"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4616 { get { return RC.GetStr("RES_TOK_4616"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4617 { get { return RC.GetStr("RES_TOK_4617"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4618 { get { return RC.GetStr("RES_TOK_4618"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4619 { get { return RC.GetStr("RES_TOK_4619"); } }
        /// <summary>
        /// The body only forwards to RC.GetStr and has no try block or fallback. Any exception that
        /// call raises therefore reaches whoever read the property.
        /// </summary>
        [Core.Sys.NotNull]public static string RES_TOK_4620 { get { return RC.GetStr("RES_TOK_4620"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4621 { get { return RC.GetStr("RES_TOK_4621"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4622 { get { return RC.GetStr("RES_TOK_4622"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4623 { get { return RC.GetStr("RES_TOK_4623"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4624 { get { return RC.GetStr("RES_TOK_4624"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4625 { get { return RC.GetStr("RES_TOK_4625"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4626 { get { return RC.GetStr("RES_TOK_4626"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4627 { get { return RC.GetStr("RES_TOK_4627"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4628 { get { return RC.GetStr("RES_TOK_4628"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4629 { get { return RC.GetStr("RES_TOK_4629"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4630 { get { return RC.GetStr("RES_TOK_4630"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4631 { get { return RC.GetStr("RES_TOK_4631"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4632 { get { return RC.GetStr("RES_TOK_4632"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4633 { get { return RC.GetStr("RES_TOK_4633"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4634 { get { return RC.GetStr("RES_TOK_4634"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4635 { get { return RC.GetStr("RES_TOK_4635"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4636 { get { return RC.GetStr("RES_TOK_4636"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4637 { get { return RC.GetStr("RES_TOK_4637"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4638 { get { return RC.GetStr("RES_TOK_4638"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4639 { get { return RC.GetStr("RES_TOK_4639"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4640 { get { return RC.GetStr("RES_TOK_4640"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4641 { get { return RC.GetStr("RES_TOK_4641"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4642 { get { return RC.GetStr("RES_TOK_4642"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4643 { get { return RC.GetStr("RES_TOK_4643"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4644 { get { return RC.GetStr("RES_TOK_4644"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4645 { get { return RC.GetStr("RES_TOK_4645"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4646 { get { return RC.GetStr("RES_TOK_4646"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4647 { get { return RC.GetStr("RES_TOK_4647"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4648 { get { return RC.GetStr("RES_TOK_4648"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4649 { get { return RC.GetStr("RES_TOK_4649"); } }
        /// <summary>
        /// Each getter takes no arguments and touches no static field in this class. Reading the
        /// properties in any order, or reading the same one twice, changes nothing here; any effect
        /// of order would have to come from RC.
        /// </summary>
        [Core.Sys.NotNull]public static string RES_TOK_4650 { get { return RC.GetStr("RES_TOK_4650"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4651 { get { return RC.GetStr("RES_TOK_4651"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4652 { get { return RC.GetStr("RES_TOK_4652"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4653 { get { return RC.GetStr("RES_TOK_4653"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4654 { get { return RC.GetStr("RES_TOK_4654"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4655 { get { return RC.GetStr("RES_TOK_4655"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4656 { get { return RC.GetStr("RES_TOK_4656"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4657 { get { return RC.GetStr("RES_TOK_4657"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4658 { get { return RC.GetStr("RES_TOK_4658"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4659 { get { return RC.GetStr("RES_TOK_4659"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4660 { get { return RC.GetStr("RES_TOK_4660"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4661 { get { return RC.GetStr("RES_TOK_4661"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4662 { get { return RC.GetStr("RES_TOK_4662"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4663 { get { return RC.GetStr("RES_TOK_4663"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4664 { get { return RC.GetStr("RES_TOK_4664"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4665 { get { return RC.GetStr("RES_TOK_4665"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4666 { get { return RC.GetStr("RES_TOK_4666"); } }
        [Core.Sys.NotNull]public static string RES_TOK_4667 { get { return RC.GetStr("RES_TOK_4667"); } }
        /// <summary>
        /// RES_TOK_4668 is the last declaration, at offset 180 of the run, matching the upper bound
        /// 4668 in the file's name. Extending the run means adding RES_TOK_4669 onward after this
        /// entry, each with its own name as the literal.
        /// </summary>
        [Core.Sys.NotNull]public static string RES_TOK_4668 { get { return RC.GetStr("RES_TOK_4668"); } }
    }
}
