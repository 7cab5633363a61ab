/*
 * Exposes 201 read-only static string properties on the partial class RS. Each getter passes its
 * own name, produced by nameof, to RC.GetStr and returns that call's result unchanged. No field
 * stores a value, so every read makes a fresh call, and nothing needs to be called first. The
 * members are ordered by ordinal comparison of their names, not by numeric value. That is why
 * shorter names such as RES_TOK_958 and RES_TOK_96 sit among the four-digit ones.
 */
namespace Core.Rpt.Res
{
#pragma warning disable 1591


    public static partial class RS
    {
        [Core.Sys.NotNull]
        public static string RES_TOK_9572 { get { return RC.GetStr(nameof(RES_TOK_9572)); } }
        /// <summary>
        /// nameof is resolved at compile time to the identifier's text, so the argument here is the
        /// constant RES_TOK_9573 and costs nothing at run time. Renaming the property with a
        /// refactoring tool therefore also changes the string that RC.GetStr receives.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RES_TOK_9573 { get { return RC.GetStr(nameof(RES_TOK_9573)); } }
        /// <summary>
        /// When adding a member by copying a line, change the nameof argument together with the
        /// property name. nameof(RES_TOK_9573) inside this getter would still compile, and would
        /// hand RC.GetStr the name of the neighbouring member instead of this one.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RES_TOK_9574 { get { return RC.GetStr(nameof(RES_TOK_9574)); } }
        /// <summary>
        /// There is no setter, so callers can only read. The class is static, so access is always
        /// through the type name, as RS.RES_TOK_9575, with no instance to create or hold.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RES_TOK_9575 { get { return RC.GetStr(nameof(RES_TOK_9575)); } }
        /// <summary>
        /// The Core.Sys.NotNull attribute is metadata on the property; nothing in this getter tests
        /// the returned string. Whatever RC.GetStr returns, null included, would be passed straight
        /// through.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RES_TOK_9576 { get { return RC.GetStr(nameof(RES_TOK_9576)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9577 { get { return RC.GetStr(nameof(RES_TOK_9577)); } }
        /// <summary>
        /// Because no field holds the result, two reads of RS.RES_TOK_9578 in a row make two calls
        /// to RC.GetStr. A caller that needs one stable value for a whole operation should read the
        /// property once into a local.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RES_TOK_9578 { get { return RC.GetStr(nameof(RES_TOK_9578)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9579 { get { return RC.GetStr(nameof(RES_TOK_9579)); } }
        /// <summary>
        /// RES_TOK_958 lies between RES_TOK_9579 and RES_TOK_9580 because members are sorted by
        /// ordinal text, not by number. Comparing 9579 with 958, the first two characters match and
        /// the third is 7 against 8, so 9579 comes first.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RES_TOK_958 { get { return RC.GetStr(nameof(RES_TOK_958)); } }
        /// <summary>
        /// 958 is a prefix of 9580, and in ordinal order a shorter string that is a prefix of a
        /// longer one sorts first. That puts RES_TOK_9580 right after RES_TOK_958 and starts the
        /// run 9580 to 9589.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RES_TOK_9580 { get { return RC.GetStr(nameof(RES_TOK_9580)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9581 { get { return RC.GetStr(nameof(RES_TOK_9581)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9582 { get { return RC.GetStr(nameof(RES_TOK_9582)); } }
        /// <summary>
        /// Declaration order has no effect on behaviour, since each property is reached and passed
        /// on by its own name. Keeping the ordinal order only makes a given member easy to find and
        /// a new one easy to place.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RES_TOK_9583 { get { return RC.GetStr(nameof(RES_TOK_9583)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9584 { get { return RC.GetStr(nameof(RES_TOK_9584)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9585 { get { return RC.GetStr(nameof(RES_TOK_9585)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9586 { get { return RC.GetStr(nameof(RES_TOK_9586)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9587 { get { return RC.GetStr(nameof(RES_TOK_9587)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9588 { get { return RC.GetStr(nameof(RES_TOK_9588)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9589 { get { return RC.GetStr(nameof(RES_TOK_9589)); } }
        /// <summary>
        /// RES_TOK_959 follows RES_TOK_9589: comparing 9589 with 959, the third characters are 8
        /// and 9. So the four-digit name sorts first, even though 959 is the smaller number.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RES_TOK_959 { get { return RC.GetStr(nameof(RES_TOK_959)); } }
        /// <summary>
        /// The same prefix rule seen at RES_TOK_9580 puts the run 9590 to 9599 directly after
        /// RES_TOK_959.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RES_TOK_9590 { get { return RC.GetStr(nameof(RES_TOK_9590)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9591 { get { return RC.GetStr(nameof(RES_TOK_9591)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9592 { get { return RC.GetStr(nameof(RES_TOK_9592)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9593 { get { return RC.GetStr(nameof(RES_TOK_9593)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9594 { get { return RC.GetStr(nameof(RES_TOK_9594)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9595 { get { return RC.GetStr(nameof(RES_TOK_9595)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9596 { get { return RC.GetStr(nameof(RES_TOK_9596)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9597 { get { return RC.GetStr(nameof(RES_TOK_9597)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9598 { get { return RC.GetStr(nameof(RES_TOK_9598)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9599 { get { return RC.GetStr(nameof(RES_TOK_9599)); } }
        /// <summary>
        /// RES_TOK_96 comes after RES_TOK_9599 because, comparing 9599 with 96, the second
        /// characters are 5 and 6. It is one of two two-digit names here, the other being
        /// RES_TOK_97.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RES_TOK_96 { get { return RC.GetStr(nameof(RES_TOK_96)); } }
        /// <summary>
        /// 960 begins with 96, so RES_TOK_960 sorts right after RES_TOK_96. In turn, 9600 begins
        /// with 960, giving the chain 96, 960, 9600 in consecutive members.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RES_TOK_960 { get { return RC.GetStr(nameof(RES_TOK_960)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9600 { get { return RC.GetStr(nameof(RES_TOK_9600)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9601 { get { return RC.GetStr(nameof(RES_TOK_9601)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9602 { get { return RC.GetStr(nameof(RES_TOK_9602)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9603 { get { return RC.GetStr(nameof(RES_TOK_9603)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9604 { get { return RC.GetStr(nameof(RES_TOK_9604)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9605 { get { return RC.GetStr(nameof(RES_TOK_9605)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9606 { get { return RC.GetStr(nameof(RES_TOK_9606)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9607 { get { return RC.GetStr(nameof(RES_TOK_9607)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9608 { get { return RC.GetStr(nameof(RES_TOK_9608)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9609 { get { return RC.GetStr(nameof(RES_TOK_9609)); } }
        /// <summary>
        /// From here each three-digit name from 961 to 974 sits just before its ten four-digit
        /// names. So RES_TOK_961 is followed by RES_TOK_9610 through RES_TOK_9619, and the pattern
        /// repeats every eleven properties, apart from the extra RES_TOK_97 placed before
        /// RES_TOK_970.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RES_TOK_961 { get { return RC.GetStr(nameof(RES_TOK_961)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9610 { get { return RC.GetStr(nameof(RES_TOK_9610)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9611 { get { return RC.GetStr(nameof(RES_TOK_9611)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9612 { get { return RC.GetStr(nameof(RES_TOK_9612)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9613 { get { return RC.GetStr(nameof(RES_TOK_9613)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9614 { get { return RC.GetStr(nameof(RES_TOK_9614)); } }
        /// <summary>
        /// The getter takes no lock and touches no shared field, so concurrent reads of this
        /// property simply make concurrent calls to RC.GetStr. It adds no ordering between them.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RES_TOK_9615 { get { return RC.GetStr(nameof(RES_TOK_9615)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9616 { get { return RC.GetStr(nameof(RES_TOK_9616)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9617 { get { return RC.GetStr(nameof(RES_TOK_9617)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9618 { get { return RC.GetStr(nameof(RES_TOK_9618)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9619 { get { return RC.GetStr(nameof(RES_TOK_9619)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_962 { get { return RC.GetStr(nameof(RES_TOK_962)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9620 { get { return RC.GetStr(nameof(RES_TOK_9620)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9621 { get { return RC.GetStr(nameof(RES_TOK_9621)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9622 { get { return RC.GetStr(nameof(RES_TOK_9622)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9623 { get { return RC.GetStr(nameof(RES_TOK_9623)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9624 { get { return RC.GetStr(nameof(RES_TOK_9624)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9625 { get { return RC.GetStr(nameof(RES_TOK_9625)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9626 { get { return RC.GetStr(nameof(RES_TOK_9626)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9627 { get { return RC.GetStr(nameof(RES_TOK_9627)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9628 { get { return RC.GetStr(nameof(RES_TOK_9628)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9629 { get { return RC.GetStr(nameof(RES_TOK_9629)); } }
        /// <summary>
        /// Because RS is partial, every partial declaration of it compiles into the same type. A
        /// property name declared here must not be declared again in another declaration of RS; a
        /// duplicate stops compilation.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RES_TOK_963 { get { return RC.GetStr(nameof(RES_TOK_963)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9630 { get { return RC.GetStr(nameof(RES_TOK_9630)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9631 { get { return RC.GetStr(nameof(RES_TOK_9631)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9632 { get { return RC.GetStr(nameof(RES_TOK_9632)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9633 { get { return RC.GetStr(nameof(RES_TOK_9633)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9634 { get { return RC.GetStr(nameof(RES_TOK_9634)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9635 { get { return RC.GetStr(nameof(RES_TOK_9635)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9636 { get { return RC.GetStr(nameof(RES_TOK_9636)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9637 { get { return RC.GetStr(nameof(RES_TOK_9637)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9638 { get { return RC.GetStr(nameof(RES_TOK_9638)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9639 { get { return RC.GetStr(nameof(RES_TOK_9639)); } }
        /// <summary>
        /// The property name is both the C# member callers use and, through nameof, the text passed
        /// to RC.GetStr. Changing a name therefore alters both how callers reach it and the
        /// argument RC.GetStr receives.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RES_TOK_964 { get { return RC.GetStr(nameof(RES_TOK_964)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9640 { get { return RC.GetStr(nameof(RES_TOK_9640)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9641 { get { return RC.GetStr(nameof(RES_TOK_9641)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9642 { get { return RC.GetStr(nameof(RES_TOK_9642)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9643 { get { return RC.GetStr(nameof(RES_TOK_9643)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9644 { get { return RC.GetStr(nameof(RES_TOK_9644)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9645 { get { return RC.GetStr(nameof(RES_TOK_9645)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9646 { get { return RC.GetStr(nameof(RES_TOK_9646)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9647 { get { return RC.GetStr(nameof(RES_TOK_9647)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9648 { get { return RC.GetStr(nameof(RES_TOK_9648)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9649 { get { return RC.GetStr(nameof(RES_TOK_9649)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_965 { get { return RC.GetStr(nameof(RES_TOK_965)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9650 { get { return RC.GetStr(nameof(RES_TOK_9650)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9651 { get { return RC.GetStr(nameof(RES_TOK_9651)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9652 { get { return RC.GetStr(nameof(RES_TOK_9652)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9653 { get { return RC.GetStr(nameof(RES_TOK_9653)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9654 { get { return RC.GetStr(nameof(RES_TOK_9654)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9655 { get { return RC.GetStr(nameof(RES_TOK_9655)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9656 { get { return RC.GetStr(nameof(RES_TOK_9656)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9657 { get { return RC.GetStr(nameof(RES_TOK_9657)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9658 { get { return RC.GetStr(nameof(RES_TOK_9658)); } }
        /// <summary>
        /// Names are compared as text at every tens boundary. So RES_TOK_9659 is followed by
        /// RES_TOK_966 and then RES_TOK_9660, the same way RES_TOK_9649 is followed by RES_TOK_965.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RES_TOK_9659 { get { return RC.GetStr(nameof(RES_TOK_9659)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_966 { get { return RC.GetStr(nameof(RES_TOK_966)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9660 { get { return RC.GetStr(nameof(RES_TOK_9660)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9661 { get { return RC.GetStr(nameof(RES_TOK_9661)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9662 { get { return RC.GetStr(nameof(RES_TOK_9662)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9663 { get { return RC.GetStr(nameof(RES_TOK_9663)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9664 { get { return RC.GetStr(nameof(RES_TOK_9664)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9665 { get { return RC.GetStr(nameof(RES_TOK_9665)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9666 { get { return RC.GetStr(nameof(RES_TOK_9666)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9667 { get { return RC.GetStr(nameof(RES_TOK_9667)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9668 { get { return RC.GetStr(nameof(RES_TOK_9668)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9669 { get { return RC.GetStr(nameof(RES_TOK_9669)); } }
        /// <summary>
        /// Reading the property has no effect in this getter beyond the call itself. Evaluating it
        /// in a debugger watch or a log statement still makes another RC.GetStr call each time.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RES_TOK_967 { get { return RC.GetStr(nameof(RES_TOK_967)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9670 { get { return RC.GetStr(nameof(RES_TOK_9670)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9671 { get { return RC.GetStr(nameof(RES_TOK_9671)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9672 { get { return RC.GetStr(nameof(RES_TOK_9672)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9673 { get { return RC.GetStr(nameof(RES_TOK_9673)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9674 { get { return RC.GetStr(nameof(RES_TOK_9674)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9675 { get { return RC.GetStr(nameof(RES_TOK_9675)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9676 { get { return RC.GetStr(nameof(RES_TOK_9676)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9677 { get { return RC.GetStr(nameof(RES_TOK_9677)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9678 { get { return RC.GetStr(nameof(RES_TOK_9678)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9679 { get { return RC.GetStr(nameof(RES_TOK_9679)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_968 { get { return RC.GetStr(nameof(RES_TOK_968)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9680 { get { return RC.GetStr(nameof(RES_TOK_9680)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9681 { get { return RC.GetStr(nameof(RES_TOK_9681)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9682 { get { return RC.GetStr(nameof(RES_TOK_9682)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9683 { get { return RC.GetStr(nameof(RES_TOK_9683)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9684 { get { return RC.GetStr(nameof(RES_TOK_9684)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9685 { get { return RC.GetStr(nameof(RES_TOK_9685)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9686 { get { return RC.GetStr(nameof(RES_TOK_9686)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9687 { get { return RC.GetStr(nameof(RES_TOK_9687)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9688 { get { return RC.GetStr(nameof(RES_TOK_9688)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9689 { get { return RC.GetStr(nameof(RES_TOK_9689)); } }
        /// <summary>
        /// The four-digit names run without a gap from 9572 to 9752, 181 of them. The three-digit
        /// names run from 958 to 975, 18 of them. Together with the two two-digit names, that makes
        /// 201 members.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RES_TOK_969 { get { return RC.GetStr(nameof(RES_TOK_969)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9690 { get { return RC.GetStr(nameof(RES_TOK_9690)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9691 { get { return RC.GetStr(nameof(RES_TOK_9691)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9692 { get { return RC.GetStr(nameof(RES_TOK_9692)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9693 { get { return RC.GetStr(nameof(RES_TOK_9693)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9694 { get { return RC.GetStr(nameof(RES_TOK_9694)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9695 { get { return RC.GetStr(nameof(RES_TOK_9695)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9696 { get { return RC.GetStr(nameof(RES_TOK_9696)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9697 { get { return RC.GetStr(nameof(RES_TOK_9697)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9698 { get { return RC.GetStr(nameof(RES_TOK_9698)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9699 { get { return RC.GetStr(nameof(RES_TOK_9699)); } }
        /// <summary>
        /// RES_TOK_97 follows RES_TOK_9699 because the second characters are 6 and 7. RES_TOK_970
        /// and then RES_TOK_9700 follow it by the prefix rule, just as 96, 960 and 9600 did
        /// earlier.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RES_TOK_97 { get { return RC.GetStr(nameof(RES_TOK_97)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_970 { get { return RC.GetStr(nameof(RES_TOK_970)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9700 { get { return RC.GetStr(nameof(RES_TOK_9700)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9701 { get { return RC.GetStr(nameof(RES_TOK_9701)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9702 { get { return RC.GetStr(nameof(RES_TOK_9702)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9703 { get { return RC.GetStr(nameof(RES_TOK_9703)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9704 { get { return RC.GetStr(nameof(RES_TOK_9704)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9705 { get { return RC.GetStr(nameof(RES_TOK_9705)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9706 { get { return RC.GetStr(nameof(RES_TOK_9706)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9707 { get { return RC.GetStr(nameof(RES_TOK_9707)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9708 { get { return RC.GetStr(nameof(RES_TOK_9708)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9709 { get { return RC.GetStr(nameof(RES_TOK_9709)); } }
        /// <summary>
        /// RES_TOK_971 follows RES_TOK_9709 and precedes RES_TOK_9710. Comparing 9709 with 971, the
        /// third characters are 0 and 1; 971 is then a prefix of 9710.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RES_TOK_971 { get { return RC.GetStr(nameof(RES_TOK_971)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9710 { get { return RC.GetStr(nameof(RES_TOK_9710)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9711 { get { return RC.GetStr(nameof(RES_TOK_9711)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9712 { get { return RC.GetStr(nameof(RES_TOK_9712)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9713 { get { return RC.GetStr(nameof(RES_TOK_9713)); } }
        /// <summary>
        /// Every member is typed string and has the same body, yet this code declares no indexer or
        /// list of the names. A caller that needs several of them must read each by its own
        /// identifier.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RES_TOK_9714 { get { return RC.GetStr(nameof(RES_TOK_9714)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9715 { get { return RC.GetStr(nameof(RES_TOK_9715)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9716 { get { return RC.GetStr(nameof(RES_TOK_9716)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9717 { get { return RC.GetStr(nameof(RES_TOK_9717)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9718 { get { return RC.GetStr(nameof(RES_TOK_9718)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9719 { get { return RC.GetStr(nameof(RES_TOK_9719)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_972 { get { return RC.GetStr(nameof(RES_TOK_972)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9720 { get { return RC.GetStr(nameof(RES_TOK_9720)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9721 { get { return RC.GetStr(nameof(RES_TOK_9721)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9722 { get { return RC.GetStr(nameof(RES_TOK_9722)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9723 { get { return RC.GetStr(nameof(RES_TOK_9723)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9724 { get { return RC.GetStr(nameof(RES_TOK_9724)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9725 { get { return RC.GetStr(nameof(RES_TOK_9725)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9726 { get { return RC.GetStr(nameof(RES_TOK_9726)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9727 { get { return RC.GetStr(nameof(RES_TOK_9727)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9728 { get { return RC.GetStr(nameof(RES_TOK_9728)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9729 { get { return RC.GetStr(nameof(RES_TOK_9729)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_973 { get { return RC.GetStr(nameof(RES_TOK_973)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9730 { get { return RC.GetStr(nameof(RES_TOK_9730)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9731 { get { return RC.GetStr(nameof(RES_TOK_9731)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9732 { get { return RC.GetStr(nameof(RES_TOK_9732)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9733 { get { return RC.GetStr(nameof(RES_TOK_9733)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9734 { get { return RC.GetStr(nameof(RES_TOK_9734)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9735 { get { return RC.GetStr(nameof(RES_TOK_9735)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9736 { get { return RC.GetStr(nameof(RES_TOK_9736)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9737 { get { return RC.GetStr(nameof(RES_TOK_9737)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9738 { get { return RC.GetStr(nameof(RES_TOK_9738)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9739 { get { return RC.GetStr(nameof(RES_TOK_9739)); } }
        /// <summary>
        /// A new member goes where its name falls in ordinal order, not numeric order. For example,
        /// RES_TOK_9740 here follows RES_TOK_974, not RES_TOK_9739.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RES_TOK_974 { get { return RC.GetStr(nameof(RES_TOK_974)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9740 { get { return RC.GetStr(nameof(RES_TOK_9740)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9741 { get { return RC.GetStr(nameof(RES_TOK_9741)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9742 { get { return RC.GetStr(nameof(RES_TOK_9742)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9743 { get { return RC.GetStr(nameof(RES_TOK_9743)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9744 { get { return RC.GetStr(nameof(RES_TOK_9744)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9745 { get { return RC.GetStr(nameof(RES_TOK_9745)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9746 { get { return RC.GetStr(nameof(RES_TOK_9746)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9747 { get { return RC.GetStr(nameof(RES_TOK_9747)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9748 { get { return RC.GetStr(nameof(RES_TOK_9748)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9749 { get { return RC.GetStr(nameof(RES_TOK_9749)); } }
        /// <summary>
        /// RES_TOK_975 is the last three-digit name here. By the prefix rule it is followed by the
        /// short run RES_TOK_9750 to RES_TOK_9752, which closes the class body.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RES_TOK_975 { get { return RC.GetStr(nameof(RES_TOK_975)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9750 { get { return RC.GetStr(nameof(RES_TOK_9750)); } }
        [Core.Sys.NotNull]
        public static string RES_TOK_9751 { get { return RC.GetStr(nameof(RES_TOK_9751)); } }
        /// <summary>
        /// RES_TOK_9752 is the last member. A name that sorts after it in ordinal order, such as
        /// RES_TOK_9753, would belong after it to keep the sequence.
        /// </summary>
        [Core.Sys.NotNull]
        public static string RES_TOK_9752 { get { return RC.GetStr(nameof(RES_TOK_9752)); } }
    }
}
