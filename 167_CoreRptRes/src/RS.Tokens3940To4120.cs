/*
 * Exposes a block of read-only static string properties on RS, each a getter that passes its own
 * property name as the key to RC.GetStr and returns that call's result unchanged. No value is
 * stored in this part of RS, so every read of a property makes a fresh call and gets whatever
 * RC.GetStr returns at that moment. Because RS is a partial class, all of its parts compile into
 * one type, so any property name declared here must not be declared again in another part.
 */
using Core.Sys;

namespace Core.Rpt.Res {
    public static partial class RS {
        /// <summary>
        /// NotNull annotates the property declaration only. The getter does no null check of its
        /// own, so the string a caller receives is exactly what RC.GetStr returns. The attribute
        /// records the expectation that this value is non-null; nothing in this file tests that
        /// expectation.
        /// </summary>
        [NotNull]
        public static string RES_TOK_395 { get { return RC.GetStr("RES_TOK_395"); } }
        /// <summary>
        /// The key literal and the property name are written out separately. Renaming a property
        /// leaves its key unchanged. Editing only the literal, for example changing "RES_TOK_396",
        /// makes the same property name return the entry for a different key, so keep the two in
        /// step when changing either.
        /// </summary>
        [NotNull]
        public static string RES_TOK_396 { get { return RC.GetStr("RES_TOK_396"); } }
        [NotNull]
        public static string RES_TOK_397 { get { return RC.GetStr("RES_TOK_397"); } }
        [NotNull]
        public static string RES_TOK_398 { get { return RC.GetStr("RES_TOK_398"); } }
        [NotNull]
        public static string RES_TOK_399 { get { return RC.GetStr("RES_TOK_399"); } }
        /// <summary>
        /// The entries from RES_TOK_395 through RES_TOK_412 follow ordinal text order of their
        /// names, not numeric order. That is why RES_TOK_4 and RES_TOK_40 sit between 399 and 400,
        /// and RES_TOK_41 sits between 409 and 410. Each property fetches by name, so declaration
        /// order has no effect on behaviour, and a new entry placed anywhere in the class works the
        /// same.
        /// </summary>
        [NotNull]
        public static string RES_TOK_4 { get { return RC.GetStr("RES_TOK_4"); } }
        [NotNull]
        public static string RES_TOK_40 { get { return RC.GetStr("RES_TOK_40"); } }
        [NotNull]
        public static string RES_TOK_400 { get { return RC.GetStr("RES_TOK_400"); } }
        [NotNull]
        public static string RES_TOK_401 { get { return RC.GetStr("RES_TOK_401"); } }
        [NotNull]
        public static string RES_TOK_402 { get { return RC.GetStr("RES_TOK_402"); } }
        [NotNull]
        public static string RES_TOK_403 { get { return RC.GetStr("RES_TOK_403"); } }
        /// <summary>
        /// RS is a static class, so callers never create an instance. They read these values as
        /// RS.RES_TOK_404 and so on. Each property has a getter and no setter, so callers cannot
        /// assign these strings; a different text for a key can only come back through RC.GetStr.
        /// </summary>
        [NotNull]
        public static string RES_TOK_404 { get { return RC.GetStr("RES_TOK_404"); } }
        [NotNull]
        public static string RES_TOK_405 { get { return RC.GetStr("RES_TOK_405"); } }
        [NotNull]
        public static string RES_TOK_406 { get { return RC.GetStr("RES_TOK_406"); } }
        [NotNull]
        public static string RES_TOK_407 { get { return RC.GetStr("RES_TOK_407"); } }
        [NotNull]
        public static string RES_TOK_408 { get { return RC.GetStr("RES_TOK_408"); } }
        [NotNull]
        public static string RES_TOK_409 { get { return RC.GetStr("RES_TOK_409"); } }
        /// <summary>
        /// RES_TOK_41 follows RES_TOK_409 because in ordinal order "RES_TOK_41" sorts after every
        /// name that begins "RES_TOK_40". The same rule places RES_TOK_410 through RES_TOK_412
        /// right after it.
        /// </summary>
        [NotNull]
        public static string RES_TOK_41 { get { return RC.GetStr("RES_TOK_41"); } }
        [NotNull]
        public static string RES_TOK_410 { get { return RC.GetStr("RES_TOK_410"); } }
        [NotNull]
        public static string RES_TOK_411 { get { return RC.GetStr("RES_TOK_411"); } }
        [NotNull]
        public static string RES_TOK_412 { get { return RC.GetStr("RES_TOK_412"); } }
        /// <summary>
        /// From here the keys run in numeric order, starting at RES_TOK_3940. This is the span the
        /// file's name refers to. The shorter keys above do not fall inside that span but share the
        /// class and follow the same getter pattern.
        /// </summary>
        [NotNull]
        public static string RES_TOK_3940 { get { return RC.GetStr("RES_TOK_3940"); } }
        [NotNull]
        public static string RES_TOK_3941 { get { return RC.GetStr("RES_TOK_3941"); } }
        [NotNull]
        public static string RES_TOK_3942 { get { return RC.GetStr("RES_TOK_3942"); } }
        [NotNull]
        public static string RES_TOK_3943 { get { return RC.GetStr("RES_TOK_3943"); } }
        [NotNull]
        public static string RES_TOK_3944 { get { return RC.GetStr("RES_TOK_3944"); } }
        [NotNull]
        public static string RES_TOK_3945 { get { return RC.GetStr("RES_TOK_3945"); } }
        [NotNull]
        public static string RES_TOK_3946 { get { return RC.GetStr("RES_TOK_3946"); } }
        [NotNull]
        public static string RES_TOK_3947 { get { return RC.GetStr("RES_TOK_3947"); } }
        [NotNull]
        public static string RES_TOK_3948 { get { return RC.GetStr("RES_TOK_3948"); } }
        [NotNull]
        public static string RES_TOK_3949 { get { return RC.GetStr("RES_TOK_3949"); } }
        [NotNull]
        public static string RES_TOK_3950 { get { return RC.GetStr("RES_TOK_3950"); } }
        [NotNull]
        public static string RES_TOK_3951 { get { return RC.GetStr("RES_TOK_3951"); } }
        [NotNull]
        public static string RES_TOK_3952 { get { return RC.GetStr("RES_TOK_3952"); } }
        [NotNull]
        public static string RES_TOK_3953 { get { return RC.GetStr("RES_TOK_3953"); } }
        [NotNull]
        public static string RES_TOK_3954 { get { return RC.GetStr("RES_TOK_3954"); } }
        [NotNull]
        public static string RES_TOK_3955 { get { return RC.GetStr("RES_TOK_3955"); } }
        [NotNull]
        public static string RES_TOK_3956 { get { return RC.GetStr("RES_TOK_3956"); } }
        [NotNull]
        public static string RES_TOK_3957 { get { return RC.GetStr("RES_TOK_3957"); } }
        [NotNull]
        public static string RES_TOK_3958 { get { return RC.GetStr("RES_TOK_3958"); } }
        [NotNull]
        public static string RES_TOK_3959 { get { return RC.GetStr("RES_TOK_3959"); } }
        [NotNull]
        public static string RES_TOK_3960 { get { return RC.GetStr("RES_TOK_3960"); } }
        [NotNull]
        public static string RES_TOK_3961 { get { return RC.GetStr("RES_TOK_3961"); } }
        [NotNull]
        public static string RES_TOK_3962 { get { return RC.GetStr("RES_TOK_3962"); } }
        [NotNull]
        public static string RES_TOK_3963 { get { return RC.GetStr("RES_TOK_3963"); } }
        [NotNull]
        public static string RES_TOK_3964 { get { return RC.GetStr("RES_TOK_3964"); } }
        [NotNull]
        public static string RES_TOK_3965 { get { return RC.GetStr("RES_TOK_3965"); } }
        /// <summary>
        /// The getters have no try or catch. If RC.GetStr throws for a key, the exception passes
        /// straight out of the property read to the caller, with no fallback string substituted
        /// here.
        /// </summary>
        [NotNull]
        public static string RES_TOK_3966 { get { return RC.GetStr("RES_TOK_3966"); } }
        [NotNull]
        public static string RES_TOK_3967 { get { return RC.GetStr("RES_TOK_3967"); } }
        [NotNull]
        public static string RES_TOK_3968 { get { return RC.GetStr("RES_TOK_3968"); } }
        [NotNull]
        public static string RES_TOK_3969 { get { return RC.GetStr("RES_TOK_3969"); } }
        [NotNull]
        public static string RES_TOK_3971 { get { return RC.GetStr("RES_TOK_3971"); } }
        [NotNull]
        public static string RES_TOK_3972 { get { return RC.GetStr("RES_TOK_3972"); } }
        [NotNull]
        public static string RES_TOK_3973 { get { return RC.GetStr("RES_TOK_3973"); } }
        [NotNull]
        public static string RES_TOK_3974 { get { return RC.GetStr("RES_TOK_3974"); } }
        [NotNull]
        public static string RES_TOK_3975 { get { return RC.GetStr("RES_TOK_3975"); } }
        [NotNull]
        public static string RES_TOK_3976 { get { return RC.GetStr("RES_TOK_3976"); } }
        [NotNull]
        public static string RES_TOK_3977 { get { return RC.GetStr("RES_TOK_3977"); } }
        [NotNull]
        public static string RES_TOK_3978 { get { return RC.GetStr("RES_TOK_3978"); } }
        [NotNull]
        public static string RES_TOK_3979 { get { return RC.GetStr("RES_TOK_3979"); } }
        [NotNull]
        public static string RES_TOK_3980 { get { return RC.GetStr("RES_TOK_3980"); } }
        [NotNull]
        public static string RES_TOK_3981 { get { return RC.GetStr("RES_TOK_3981"); } }
        [NotNull]
        public static string RES_TOK_3982 { get { return RC.GetStr("RES_TOK_3982"); } }
        [NotNull]
        public static string RES_TOK_3983 { get { return RC.GetStr("RES_TOK_3983"); } }
        [NotNull]
        public static string RES_TOK_3984 { get { return RC.GetStr("RES_TOK_3984"); } }
        [NotNull]
        public static string RES_TOK_3985 { get { return RC.GetStr("RES_TOK_3985"); } }
        [NotNull]
        public static string RES_TOK_3986 { get { return RC.GetStr("RES_TOK_3986"); } }
        [NotNull]
        public static string RES_TOK_3987 { get { return RC.GetStr("RES_TOK_3987"); } }
        [NotNull]
        public static string RES_TOK_3988 { get { return RC.GetStr("RES_TOK_3988"); } }
        [NotNull]
        public static string RES_TOK_3989 { get { return RC.GetStr("RES_TOK_3989"); } }
        /// <summary>
        /// Two reads of the same property are two separate calls to RC.GetStr. If that method's
        /// result for a key can change between calls, two reads of RS.RES_TOK_3990 in one method
        /// may yield different strings. A caller that needs one consistent value should read the
        /// property once and keep the result.
        /// </summary>
        [NotNull]
        public static string RES_TOK_3990 { get { return RC.GetStr("RES_TOK_3990"); } }
        [NotNull]
        public static string RES_TOK_3991 { get { return RC.GetStr("RES_TOK_3991"); } }
        [NotNull]
        public static string RES_TOK_3992 { get { return RC.GetStr("RES_TOK_3992"); } }
        [NotNull]
        public static string RES_TOK_3993 { get { return RC.GetStr("RES_TOK_3993"); } }
        [NotNull]
        public static string RES_TOK_3994 { get { return RC.GetStr("RES_TOK_3994"); } }
        [NotNull]
        public static string RES_TOK_3995 { get { return RC.GetStr("RES_TOK_3995"); } }
        [NotNull]
        public static string RES_TOK_3996 { get { return RC.GetStr("RES_TOK_3996"); } }
        [NotNull]
        public static string RES_TOK_3997 { get { return RC.GetStr("RES_TOK_3997"); } }
        [NotNull]
        public static string RES_TOK_3998 { get { return RC.GetStr("RES_TOK_3998"); } }
        [NotNull]
        public static string RES_TOK_3999 { get { return RC.GetStr("RES_TOK_3999"); } }
        /// <summary>
        /// As a worked trace, reading RS.RES_TOK_4000 evaluates RC.GetStr("RES_TOK_4000") and
        /// returns its result. The key is the full property name, including the RES_TOK_ prefix,
        /// not the number 4000 on its own.
        /// </summary>
        [NotNull]
        public static string RES_TOK_4000 { get { return RC.GetStr("RES_TOK_4000"); } }
        [NotNull]
        public static string RES_TOK_4001 { get { return RC.GetStr("RES_TOK_4001"); } }
        [NotNull]
        public static string RES_TOK_4002 { get { return RC.GetStr("RES_TOK_4002"); } }
        [NotNull]
        public static string RES_TOK_4003 { get { return RC.GetStr("RES_TOK_4003"); } }
        [NotNull]
        public static string RES_TOK_4004 { get { return RC.GetStr("RES_TOK_4004"); } }
        [NotNull]
        public static string RES_TOK_4005 { get { return RC.GetStr("RES_TOK_4005"); } }
        [NotNull]
        public static string RES_TOK_4006 { get { return RC.GetStr("RES_TOK_4006"); } }
        [NotNull]
        public static string RES_TOK_4007 { get { return RC.GetStr("RES_TOK_4007"); } }
        [NotNull]
        public static string RES_TOK_4008 { get { return RC.GetStr("RES_TOK_4008"); } }
        [NotNull]
        public static string RES_TOK_4009 { get { return RC.GetStr("RES_TOK_4009"); } }
        [NotNull]
        public static string RES_TOK_4010 { get { return RC.GetStr("RES_TOK_4010"); } }
        [NotNull]
        public static string RES_TOK_4011 { get { return RC.GetStr("RES_TOK_4011"); } }
        [NotNull]
        public static string RES_TOK_4012 { get { return RC.GetStr("RES_TOK_4012"); } }
        [NotNull]
        public static string RES_TOK_4013 { get { return RC.GetStr("RES_TOK_4013"); } }
        [NotNull]
        public static string RES_TOK_4014 { get { return RC.GetStr("RES_TOK_4014"); } }
        [NotNull]
        public static string RES_TOK_4015 { get { return RC.GetStr("RES_TOK_4015"); } }
        [NotNull]
        public static string RES_TOK_4016 { get { return RC.GetStr("RES_TOK_4016"); } }
        [NotNull]
        public static string RES_TOK_4017 { get { return RC.GetStr("RES_TOK_4017"); } }
        [NotNull]
        public static string RES_TOK_4018 { get { return RC.GetStr("RES_TOK_4018"); } }
        [NotNull]
        public static string RES_TOK_4019 { get { return RC.GetStr("RES_TOK_4019"); } }
        [NotNull]
        public static string RES_TOK_4020 { get { return RC.GetStr("RES_TOK_4020"); } }
        [NotNull]
        public static string RES_TOK_4021 { get { return RC.GetStr("RES_TOK_4021"); } }
        [NotNull]
        public static string RES_TOK_4022 { get { return RC.GetStr("RES_TOK_4022"); } }
        [NotNull]
        public static string RES_TOK_4023 { get { return RC.GetStr("RES_TOK_4023"); } }
        [NotNull]
        public static string RES_TOK_4024 { get { return RC.GetStr("RES_TOK_4024"); } }
        [NotNull]
        public static string RES_TOK_4025 { get { return RC.GetStr("RES_TOK_4025"); } }
        [NotNull]
        public static string RES_TOK_4026 { get { return RC.GetStr("RES_TOK_4026"); } }
        [NotNull]
        public static string RES_TOK_4027 { get { return RC.GetStr("RES_TOK_4027"); } }
        [NotNull]
        public static string RES_TOK_4028 { get { return RC.GetStr("RES_TOK_4028"); } }
        [NotNull]
        public static string RES_TOK_4029 { get { return RC.GetStr("RES_TOK_4029"); } }
        /// <summary>
        /// Each getter is a single expression with no shared field or static state in this part of
        /// the class. Reading properties in any order, or from several places at once, adds no
        /// ordering requirement of its own beyond whatever RC.GetStr itself imposes.
        /// </summary>
        [NotNull]
        public static string RES_TOK_4030 { get { return RC.GetStr("RES_TOK_4030"); } }
        [NotNull]
        public static string RES_TOK_4031 { get { return RC.GetStr("RES_TOK_4031"); } }
        [NotNull]
        public static string RES_TOK_4032 { get { return RC.GetStr("RES_TOK_4032"); } }
        [NotNull]
        public static string RES_TOK_4033 { get { return RC.GetStr("RES_TOK_4033"); } }
        [NotNull]
        public static string RES_TOK_4034 { get { return RC.GetStr("RES_TOK_4034"); } }
        [NotNull]
        public static string RES_TOK_4035 { get { return RC.GetStr("RES_TOK_4035"); } }
        [NotNull]
        public static string RES_TOK_4036 { get { return RC.GetStr("RES_TOK_4036"); } }
        [NotNull]
        public static string RES_TOK_4037 { get { return RC.GetStr("RES_TOK_4037"); } }
        [NotNull]
        public static string RES_TOK_4038 { get { return RC.GetStr("RES_TOK_4038"); } }
        [NotNull]
        public static string RES_TOK_4039 { get { return RC.GetStr("RES_TOK_4039"); } }
        [NotNull]
        public static string RES_TOK_4040 { get { return RC.GetStr("RES_TOK_4040"); } }
        [NotNull]
        public static string RES_TOK_4041 { get { return RC.GetStr("RES_TOK_4041"); } }
        [NotNull]
        public static string RES_TOK_4042 { get { return RC.GetStr("RES_TOK_4042"); } }
        [NotNull]
        public static string RES_TOK_4043 { get { return RC.GetStr("RES_TOK_4043"); } }
        [NotNull]
        public static string RES_TOK_4044 { get { return RC.GetStr("RES_TOK_4044"); } }
        [NotNull]
        public static string RES_TOK_4045 { get { return RC.GetStr("RES_TOK_4045"); } }
        [NotNull]
        public static string RES_TOK_4046 { get { return RC.GetStr("RES_TOK_4046"); } }
        [NotNull]
        public static string RES_TOK_4047 { get { return RC.GetStr("RES_TOK_4047"); } }
        [NotNull]
        public static string RES_TOK_4048 { get { return RC.GetStr("RES_TOK_4048"); } }
        [NotNull]
        public static string RES_TOK_4049 { get { return RC.GetStr("RES_TOK_4049"); } }
        [NotNull]
        public static string RES_TOK_4050 { get { return RC.GetStr("RES_TOK_4050"); } }
        [NotNull]
        public static string RES_TOK_4051 { get { return RC.GetStr("RES_TOK_4051"); } }
        [NotNull]
        public static string RES_TOK_4052 { get { return RC.GetStr("RES_TOK_4052"); } }
        [NotNull]
        public static string RES_TOK_4053 { get { return RC.GetStr("RES_TOK_4053"); } }
        [NotNull]
        public static string RES_TOK_4054 { get { return RC.GetStr("RES_TOK_4054"); } }
        [NotNull]
        public static string RES_TOK_4055 { get { return RC.GetStr("RES_TOK_4055"); } }
        [NotNull]
        public static string RES_TOK_4056 { get { return RC.GetStr("RES_TOK_4056"); } }
        [NotNull]
        public static string RES_TOK_4057 { get { return RC.GetStr("RES_TOK_4057"); } }
        [NotNull]
        public static string RES_TOK_4058 { get { return RC.GetStr("RES_TOK_4058"); } }
        [NotNull]
        public static string RES_TOK_4059 { get { return RC.GetStr("RES_TOK_4059"); } }
        /// <summary>
        /// Adding a key to this range means copying one attribute-plus-property pair and changing
        /// both the name and the literal to the same new text. A duplicate name anywhere in RS
        /// fails to compile. A duplicate literal under two different names compiles, and both
        /// properties then return the same key's string.
        /// </summary>
        [NotNull]
        public static string RES_TOK_4060 { get { return RC.GetStr("RES_TOK_4060"); } }
        [NotNull]
        public static string RES_TOK_4061 { get { return RC.GetStr("RES_TOK_4061"); } }
        [NotNull]
        public static string RES_TOK_4062 { get { return RC.GetStr("RES_TOK_4062"); } }
        [NotNull]
        public static string RES_TOK_4063 { get { return RC.GetStr("RES_TOK_4063"); } }
        [NotNull]
        public static string RES_TOK_4064 { get { return RC.GetStr("RES_TOK_4064"); } }
        [NotNull]
        public static string RES_TOK_4065 { get { return RC.GetStr("RES_TOK_4065"); } }
        [NotNull]
        public static string RES_TOK_4066 { get { return RC.GetStr("RES_TOK_4066"); } }
        [NotNull]
        public static string RES_TOK_4067 { get { return RC.GetStr("RES_TOK_4067"); } }
        [NotNull]
        public static string RES_TOK_4068 { get { return RC.GetStr("RES_TOK_4068"); } }
        [NotNull]
        public static string RES_TOK_4069 { get { return RC.GetStr("RES_TOK_4069"); } }
        [NotNull]
        public static string RES_TOK_4070 { get { return RC.GetStr("RES_TOK_4070"); } }
        [NotNull]
        public static string RES_TOK_4071 { get { return RC.GetStr("RES_TOK_4071"); } }
        [NotNull]
        public static string RES_TOK_4072 { get { return RC.GetStr("RES_TOK_4072"); } }
        [NotNull]
        public static string RES_TOK_4073 { get { return RC.GetStr("RES_TOK_4073"); } }
        [NotNull]
        public static string RES_TOK_4074 { get { return RC.GetStr("RES_TOK_4074"); } }
        [NotNull]
        public static string RES_TOK_4075 { get { return RC.GetStr("RES_TOK_4075"); } }
        [NotNull]
        public static string RES_TOK_4076 { get { return RC.GetStr("RES_TOK_4076"); } }
        [NotNull]
        public static string RES_TOK_4077 { get { return RC.GetStr("RES_TOK_4077"); } }
        [NotNull]
        public static string RES_TOK_4078 { get { return RC.GetStr("RES_TOK_4078"); } }
        [NotNull]
        public static string RES_TOK_4079 { get { return RC.GetStr("RES_TOK_4079"); } }
        [NotNull]
        public static string RES_TOK_4080 { get { return RC.GetStr("RES_TOK_4080"); } }
        [NotNull]
        public static string RES_TOK_4081 { get { return RC.GetStr("RES_TOK_4081"); } }
        [NotNull]
        public static string RES_TOK_4082 { get { return RC.GetStr("RES_TOK_4082"); } }
        [NotNull]
        public static string RES_TOK_4083 { get { return RC.GetStr("RES_TOK_4083"); } }
        [NotNull]
        public static string RES_TOK_4084 { get { return RC.GetStr("RES_TOK_4084"); } }
        [NotNull]
        public static string RES_TOK_4085 { get { return RC.GetStr("RES_TOK_4085"); } }
        [NotNull]
        public static string RES_TOK_4086 { get { return RC.GetStr("RES_TOK_4086"); } }
        [NotNull]
        public static string RES_TOK_4087 { get { return RC.GetStr("RES_TOK_4087"); } }
        [NotNull]
        public static string RES_TOK_4088 { get { return RC.GetStr("RES_TOK_4088"); } }
        [NotNull]
        public static string RES_TOK_4089 { get { return RC.GetStr("RES_TOK_4089"); } }
        /// <summary>
        /// The numbers in these names are part of the key text only. No arithmetic is done on them,
        /// so RES_TOK_4090 and RES_TOK_4091 are unrelated lookups that merely sort next to each
        /// other.
        /// </summary>
        [NotNull]
        public static string RES_TOK_4090 { get { return RC.GetStr("RES_TOK_4090"); } }
        [NotNull]
        public static string RES_TOK_4091 { get { return RC.GetStr("RES_TOK_4091"); } }
        [NotNull]
        public static string RES_TOK_4092 { get { return RC.GetStr("RES_TOK_4092"); } }
        [NotNull]
        public static string RES_TOK_4093 { get { return RC.GetStr("RES_TOK_4093"); } }
        [NotNull]
        public static string RES_TOK_4094 { get { return RC.GetStr("RES_TOK_4094"); } }
        [NotNull]
        public static string RES_TOK_4095 { get { return RC.GetStr("RES_TOK_4095"); } }
        [NotNull]
        public static string RES_TOK_4096 { get { return RC.GetStr("RES_TOK_4096"); } }
        [NotNull]
        public static string RES_TOK_4097 { get { return RC.GetStr("RES_TOK_4097"); } }
        [NotNull]
        public static string RES_TOK_4098 { get { return RC.GetStr("RES_TOK_4098"); } }
        [NotNull]
        public static string RES_TOK_4099 { get { return RC.GetStr("RES_TOK_4099"); } }
        [NotNull]
        public static string RES_TOK_4100 { get { return RC.GetStr("RES_TOK_4100"); } }
        [NotNull]
        public static string RES_TOK_4101 { get { return RC.GetStr("RES_TOK_4101"); } }
        [NotNull]
        public static string RES_TOK_4102 { get { return RC.GetStr("RES_TOK_4102"); } }
        [NotNull]
        public static string RES_TOK_4103 { get { return RC.GetStr("RES_TOK_4103"); } }
        [NotNull]
        public static string RES_TOK_4104 { get { return RC.GetStr("RES_TOK_4104"); } }
        [NotNull]
        public static string RES_TOK_4105 { get { return RC.GetStr("RES_TOK_4105"); } }
        [NotNull]
        public static string RES_TOK_4106 { get { return RC.GetStr("RES_TOK_4106"); } }
        [NotNull]
        public static string RES_TOK_4107 { get { return RC.GetStr("RES_TOK_4107"); } }
        [NotNull]
        public static string RES_TOK_4108 { get { return RC.GetStr("RES_TOK_4108"); } }
        [NotNull]
        public static string RES_TOK_4109 { get { return RC.GetStr("RES_TOK_4109"); } }
        [NotNull]
        public static string RES_TOK_4110 { get { return RC.GetStr("RES_TOK_4110"); } }
        [NotNull]
        public static string RES_TOK_4111 { get { return RC.GetStr("RES_TOK_4111"); } }
        [NotNull]
        public static string RES_TOK_4112 { get { return RC.GetStr("RES_TOK_4112"); } }
        [NotNull]
        public static string RES_TOK_4113 { get { return RC.GetStr("RES_TOK_4113"); } }
        [NotNull]
        public static string RES_TOK_4114 { get { return RC.GetStr("RES_TOK_4114"); } }
        [NotNull]
        public static string RES_TOK_4115 { get { return RC.GetStr("RES_TOK_4115"); } }
        [NotNull]
        public static string RES_TOK_4116 { get { return RC.GetStr("RES_TOK_4116"); } }
        [NotNull]
        public static string RES_TOK_4117 { get { return RC.GetStr("RES_TOK_4117"); } }
        [NotNull]
        public static string RES_TOK_4118 { get { return RC.GetStr("RES_TOK_4118"); } }
        [NotNull]
        public static string RES_TOK_4119 { get { return RC.GetStr("RES_TOK_4119"); } }
        /// <summary>
        /// RES_TOK_4120 closes the numeric run. Its key string equals its property name character
        /// for character, the pattern every getter in this file follows from RES_TOK_395 onward.
        /// </summary>
        [NotNull]
        public static string RES_TOK_4120 { get { return RC.GetStr("RES_TOK_4120"); } }
    }
}
