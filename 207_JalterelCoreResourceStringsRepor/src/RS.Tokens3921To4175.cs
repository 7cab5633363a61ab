using Jalterel.Core.ResourceStrings;

namespace Jalterel.Core.ResourceStrings.Report
{
    /// <summary>
    /// RS Class
    /// </summary>
    public static partial class RS
    {
        /// <summary>
        /// A Text Identifier for 'Depreciation'
        /// </summary>
        public static string RES_TOK_3921 => RC.GetStr("RES_TOK_3921");

        /// <summary>
        /// A Text Identifier for 'Depreciation '
        /// </summary>
        public static string RES_TOK_3922 => RC.GetStr("RES_TOK_3922");

        /// <summary>
        /// A Text Identifier for 'Net Value (Payable'
        /// </summary>
        public static string RES_TOK_3923 => RC.GetStr("RES_TOK_3923");

        /// <summary>
        /// A Text Identifier for 'Labour'
        /// </summary>
        public static string RES_TOK_3924 => RC.GetStr("RES_TOK_3924");

        /// <summary>
        /// A Text Identifier for 'Payment'
        /// </summary>
        public static string RES_TOK_3925 => RC.GetStr("RES_TOK_3925");

        /// <summary>
        /// A Text Identifier for 'Recoverable'
        /// </summary>
        public static string RES_TOK_3926 => RC.GetStr("RES_TOK_3926");

        /// <summary>
        /// A Text Identifier for 'Gross Cumulative'
        /// </summary>
        public static string RES_TOK_3927 => RC.GetStr("RES_TOK_3927");

        /// <summary>
        /// A Text Identifier for 'Unallocated '
        /// </summary>
        public static string RES_TOK_3928 => RC.GetStr("RES_TOK_3928");

        /// <summary>
        /// A Text Identifier for 'Cumulative Net Sum'
        /// </summary>
        public static string RES_TOK_3929 => RC.GetStr("RES_TOK_3929");

        /// <summary>
        /// A Text Identifier for '01A'
        /// </summary>
        public static string RES_TOK_393 => RC.GetStr("RES_TOK_393");

        /// <summary>
        /// A Text Identifier for 'Net'
        /// </summary>
        public static string RES_TOK_3930 => RC.GetStr("RES_TOK_3930");

        /// <summary>
        /// A Text Identifier for 'Tax PD '
        /// </summary>
        public static string RES_TOK_3931 => RC.GetStr("RES_TOK_3931");

        /// <summary>
        /// A Text Identifier for 'Policy Overage '
        /// </summary>
        public static string RES_TOK_3932 => RC.GetStr("RES_TOK_3932");

        /// <summary>
        /// A Text Identifier for 'Subtotal'
        /// </summary>
        public static string RES_TOK_3933 => RC.GetStr("RES_TOK_3933");

        /// <summary>
        /// A Text Identifier for 'Overhead '
        /// </summary>
        public static string RES_TOK_3934 => RC.GetStr("RES_TOK_3934");

        /// <summary>
        /// A Text Identifier for 'Emergency '
        /// </summary>
        public static string RES_TOK_3935 => RC.GetStr("RES_TOK_3935");

        /// <summary>
        /// A Text Identifier for 'Profit'
        /// </summary>
        public static string RES_TOK_3936 => RC.GetStr("RES_TOK_3936");

        /// <summary>
        /// A Text Identifier for 'CODE:'
        /// </summary>
        public static string RES_TOK_3937 => RC.GetStr("RES_TOK_3937");

        /// <summary>
        /// A Text Identifier for 'TYPE:'
        /// </summary>
        public static string RES_TOK_3938 => RC.GetStr("RES_TOK_3938");

        /// <summary>
        /// A Text Identifier for 'COMP:'
        /// </summary>
        public static string RES_TOK_3939 => RC.GetStr("RES_TOK_3939");

        /// <summary>
        /// A Text Identifier for '01B'
        /// </summary>
        public static string RES_TOK_394 => RC.GetStr("RES_TOK_394");

        /// <summary>
        /// A Text Identifier for 'Job Type'
        /// </summary>
        public static string RES_TOK_3940 => RC.GetStr("RES_TOK_3940");

        /// <summary>
        /// A Text Identifier for 'Adjuster'
        /// </summary>
        public static string RES_TOK_3941 => RC.GetStr("RES_TOK_3941");

        /// <summary>
        /// A Text Identifier for 'Branch'
        /// </summary>
        public static string RES_TOK_3942 => RC.GetStr("RES_TOK_3942");

        /// <summary>
        /// A Text Identifier for 'Position'
        /// </summary>
        public static string RES_TOK_3943 => RC.GetStr("RES_TOK_3943");

        /// <summary>
        /// A Text Identifier for 'Phone Number'
        /// </summary>
        public static string RES_TOK_3944 => RC.GetStr("RES_TOK_3944");

        /// <summary>
        /// A Text Identifier for 'E-mail Address'
        /// </summary>
        public static string RES_TOK_3945 => RC.GetStr("RES_TOK_3945");

        /// <summary>
        /// A Text Identifier for 'Estimator'
        /// </summary>
        public static string RES_TOK_3946 => RC.GetStr("RES_TOK_3946");

        /// <summary>
        /// A Text Identifier for 'Company'
        /// </summary>
        public static string RES_TOK_3947 => RC.GetStr("RES_TOK_3947");

        /// <summary>
        /// A Text Identifier for 'Contact'
        /// </summary>
        public static string RES_TOK_3948 => RC.GetStr("RES_TOK_3948");

        /// <summary>
        /// A Text Identifier for 'Address'
        /// </summary>
        public static string RES_TOK_3949 => RC.GetStr("RES_TOK_3949");

        /// <summary>
        /// A Text Identifier for '02'
        /// </summary>
        public static string RES_TOK_395 => RC.GetStr("RES_TOK_395");

        /// <summary>
        /// A Text Identifier for 'Phone #'
        /// </summary>
        public static string RES_TOK_3950 => RC.GetStr("RES_TOK_3950");

        /// <summary>
        /// A Text Identifier for 'Fax #'
        /// </summary>
        public static string RES_TOK_3951 => RC.GetStr("RES_TOK_3951");

        /// <summary>
        /// A Text Identifier for 'Cell #'
        /// </summary>
        public static string RES_TOK_3952 => RC.GetStr("RES_TOK_3952");

        /// <summary>
        /// A Text Identifier for 'Primary'
        /// </summary>
        public static string RES_TOK_3953 => RC.GetStr("RES_TOK_3953");

        /// <summary>
        /// A Text Identifier for 'Secondary'
        /// </summary>
        public static string RES_TOK_3954 => RC.GetStr("RES_TOK_3954");

        /// <summary>
        /// A Text Identifier for '08'
        /// </summary>
        public static string RES_TOK_3955 => RC.GetStr("RES_TOK_3955");

        /// <summary>
        /// A Text Identifier for '01C'
        /// </summary>
        public static string RES_TOK_3956 => RC.GetStr("RES_TOK_3956");

        /// <summary>
        /// A Text Identifier for '14'
        /// </summary>
        public static string RES_TOK_3957 => RC.GetStr("RES_TOK_3957");

        /// <summary>
        /// A Text Identifier for '01D'
        /// </summary>
        public static string RES_TOK_3958 => RC.GetStr("RES_TOK_3958");

        /// <summary>
        /// A Text Identifier for '01E'
        /// </summary>
        public static string RES_TOK_3959 => RC.GetStr("RES_TOK_3959");

        /// <summary>
        /// A Text Identifier for 'Line Item Totals'
        /// </summary>
        public static string RES_TOK_396 => RC.GetStr("RES_TOK_396");

        /// <summary>
        /// A Text Identifier for '20'
        /// </summary>
        public static string RES_TOK_3960 => RC.GetStr("RES_TOK_3960");

        /// <summary>
        /// A Text Identifier for '19'
        /// </summary>
        public static string RES_TOK_3961 => RC.GetStr("RES_TOK_3961");

        /// <summary>
        /// A Text Identifier for 'Payments'
        /// </summary>
        public static string RES_TOK_3962 => RC.GetStr("RES_TOK_3962");

        /// <summary>
        /// A Text Identifier for 'Sketch'
        /// </summary>
        public static string RES_TOK_3963 => RC.GetStr("RES_TOK_3963");

        /// <summary>
        /// A Text Identifier for 'Labour & Material Summary'
        /// </summary>
        public static string RES_TOK_3964 => RC.GetStr("RES_TOK_3964");

        /// <summary>
        /// A Text Identifier for 'Tax Report'
        /// </summary>
        public static string RES_TOK_3965 => RC.GetStr("RES_TOK_3965");

        /// <summary>
        /// A Text Identifier for 'Depreciation Worksheet'
        /// </summary>
        public static string RES_TOK_3966 => RC.GetStr("RES_TOK_3966");

        /// <summary>
        /// A Text Identifier for 'Opening Statement'
        /// </summary>
        public static string RES_TOK_3967 => RC.GetStr("RES_TOK_3967");

        /// <summary>
        /// A Text Identifier for 'Initial Payment Authorization'
        /// </summary>
        public static string RES_TOK_3968 => RC.GetStr("RES_TOK_3968");

        /// <summary>
        /// A Text Identifier for 'Photographic Index'
        /// </summary>
        public static string RES_TOK_3969 => RC.GetStr("RES_TOK_3969");

        /// <summary>
        /// A Text Identifier for '198('
        /// </summary>
        public static string RES_TOK_397 => RC.GetStr("RES_TOK_397");

        /// <summary>
        /// A Text Identifier for 'Change History'
        /// </summary>
        public static string RES_TOK_3971 => RC.GetStr("RES_TOK_3971");

        /// <summary>
        /// A Text Identifier for 'Character'
        /// </summary>
        public static string RES_TOK_3972 => RC.GetStr("RES_TOK_3972");

        /// <summary>
        /// A Text Identifier for 'Left Off Report'
        /// </summary>
        public static string RES_TOK_3973 => RC.GetStr("RES_TOK_3973");

        /// <summary>
        /// A Text Identifier for 'No Details'
        /// </summary>
        public static string RES_TOK_3974 => RC.GetStr("RES_TOK_3974");

        /// <summary>
        /// A Text Identifier for 'Line Item Summary by Trade'
        /// </summary>
        public static string RES_TOK_3975 => RC.GetStr("RES_TOK_3975");

        /// <summary>
        /// A Text Identifier for 'Applied'
        /// </summary>
        public static string RES_TOK_3976 => RC.GetStr("RES_TOK_3976");

        /// <summary>
        /// A Text Identifier for 'Line Item Comment Report'
        /// </summary>
        public static string RES_TOK_3977 => RC.GetStr("RES_TOK_3977");

        /// <summary>
        /// A Text Identifier for 'Code'
        /// </summary>
        public static string RES_TOK_3978 => RC.GetStr("RES_TOK_3978");

        /// <summary>
        /// A Text Identifier for 'Description'
        /// </summary>
        public static string RES_TOK_3979 => RC.GetStr("RES_TOK_3979");

        /// <summary>
        /// A Text Identifier for '23'
        /// </summary>
        public static string RES_TOK_398 => RC.GetStr("RES_TOK_398");

        /// <summary>
        /// A Text Identifier for 'Unit'
        /// </summary>
        public static string RES_TOK_3980 => RC.GetStr("RES_TOK_3980");

        /// <summary>
        /// A Text Identifier for '(Labour'
        /// </summary>
        public static string RES_TOK_3981 => RC.GetStr("RES_TOK_3981");

        /// <summary>
        /// A Text Identifier for '&'
        /// </summary>
        public static string RES_TOK_3982 => RC.GetStr("RES_TOK_3982");

        /// <summary>
        /// A Text Identifier for 'Mat)'
        /// </summary>
        public static string RES_TOK_3983 => RC.GetStr("RES_TOK_3983");

        /// <summary>
        /// A Text Identifier for 'Removed'
        /// </summary>
        public static string RES_TOK_3984 => RC.GetStr("RES_TOK_3984");

        /// <summary>
        /// A Text Identifier for 'Category'
        /// </summary>
        public static string RES_TOK_3985 => RC.GetStr("RES_TOK_3985");

        /// <summary>
        /// A Text Identifier for 'Task'
        /// </summary>
        public static string RES_TOK_3986 => RC.GetStr("RES_TOK_3986");

        /// <summary>
        /// A Text Identifier for 'Qty'
        /// </summary>
        public static string RES_TOK_3987 => RC.GetStr("RES_TOK_3987");

        /// <summary>
        /// A Text Identifier for 'Act'
        /// </summary>
        public static string RES_TOK_3988 => RC.GetStr("RES_TOK_3988");

        /// <summary>
        /// A Text Identifier for 'Year'
        /// </summary>
        public static string RES_TOK_3989 => RC.GetStr("RES_TOK_3989");

        /// <summary>
        /// A Text Identifier for '24'
        /// </summary>
        public static string RES_TOK_399 => RC.GetStr("RES_TOK_399");

        /// <summary>
        /// A Text Identifier for 'Low'
        /// </summary>
        public static string RES_TOK_3990 => RC.GetStr("RES_TOK_3990");

        /// <summary>
        /// A Text Identifier for 'Typical'
        /// </summary>
        public static string RES_TOK_3991 => RC.GetStr("RES_TOK_3991");

        /// <summary>
        /// A Text Identifier for 'High'
        /// </summary>
        public static string RES_TOK_3992 => RC.GetStr("RES_TOK_3992");

        /// <summary>
        /// A Text Identifier for '<asterisk>&'
        /// </summary>
        public static string RES_TOK_3993 => RC.GetStr("RES_TOK_3993");

        /// <summary>
        /// A Text Identifier for 'Mat Tax'
        /// </summary>
        public static string RES_TOK_3994 => RC.GetStr("RES_TOK_3994");

        /// <summary>
        /// A Text Identifier for 'Labour Tax'
        /// </summary>
        public static string RES_TOK_3995 => RC.GetStr("RES_TOK_3995");

        /// <summary>
        /// A Text Identifier for 'No. of Quotes'
        /// </summary>
        public static string RES_TOK_3996 => RC.GetStr("RES_TOK_3996");

        /// <summary>
        /// A Text Identifier for '#L/M'
        /// </summary>
        public static string RES_TOK_3997 => RC.GetStr("RES_TOK_3997");

        /// <summary>
        /// A Text Identifier for 'Tax'
        /// </summary>
        public static string RES_TOK_3998 => RC.GetStr("RES_TOK_3998");

        /// <summary>
        /// A Text Identifier for 'Insured'
        /// </summary>
        public static string RES_TOK_3999 => RC.GetStr("RES_TOK_3999");

        /// <summary>
        /// A Text Identifier for the copyright notice
        /// </summary>
        public static string RES_TOK_4 => RC.GetStr("RES_TOK_4");

        /// <summary>
        /// A Text Identifier for '126f'
        /// </summary>
        public static string RES_TOK_40 => RC.GetStr("RES_TOK_40");

        /// <summary>
        /// A Text Identifier for 'Type of Loss'
        /// </summary>
        public static string RES_TOK_400 => RC.GetStr("RES_TOK_400");

        /// <summary>
        /// A Text Identifier for 'Loss Date:'
        /// </summary>
        public static string RES_TOK_4000 => RC.GetStr("RES_TOK_4000");

        /// <summary>
        /// A Text Identifier for 'Name: '
        /// </summary>
        public static string RES_TOK_4001 => RC.GetStr("RES_TOK_4001");

        /// <summary>
        /// A Text Identifier for 'Address: '
        /// </summary>
        public static string RES_TOK_4002 => RC.GetStr("RES_TOK_4002");

        /// <summary>
        /// A Text Identifier for 'Loss Of Use Amount'
        /// </summary>
        public static string RES_TOK_4003 => RC.GetStr("RES_TOK_4003");

        /// <summary>
        /// A Text Identifier for '(Unlimited)'
        /// </summary>
        public static string RES_TOK_4004 => RC.GetStr("RES_TOK_4004");

        /// <summary>
        /// A Text Identifier for 'Insurance Company'
        /// </summary>
        public static string RES_TOK_4005 => RC.GetStr("RES_TOK_4005");

        /// <summary>
        /// A Text Identifier for 'Policy Number'
        /// </summary>
        public static string RES_TOK_4006 => RC.GetStr("RES_TOK_4006");

        /// <summary>
        /// A Text Identifier for 'Claim Number'
        /// </summary>
        public static string RES_TOK_4007 => RC.GetStr("RES_TOK_4007");

        /// <summary>
        /// A Text Identifier for 'Adjuster Name'
        /// </summary>
        public static string RES_TOK_4008 => RC.GetStr("RES_TOK_4008");

        /// <summary>
        /// A Text Identifier for 'Cover Letter'
        /// </summary>
        public static string RES_TOK_4009 => RC.GetStr("RES_TOK_4009");

        /// <summary>
        /// A Text Identifier for 'Doc Type'
        /// </summary>
        public static string RES_TOK_401 => RC.GetStr("RES_TOK_401");

        /// <summary>
        /// A Text Identifier for 'Supplements by Category'
        /// </summary>
        public static string RES_TOK_4010 => RC.GetStr("RES_TOK_4010");

        /// <summary>
        /// A Text Identifier for 'Supplement New Items Only'
        /// </summary>
        public static string RES_TOK_4011 => RC.GetStr("RES_TOK_4011");

        /// <summary>
        /// A Text Identifier for '(no description)'
        /// </summary>
        public static string RES_TOK_4012 => RC.GetStr("RES_TOK_4012");

        /// <summary>
        /// A Text Identifier for '(description missing)'
        /// </summary>
        public static string RES_TOK_4013 => RC.GetStr("RES_TOK_4013");

        /// <summary>
        /// A Text Identifier for 'Ctg'
        /// </summary>
        public static string RES_TOK_4014 => RC.GetStr("RES_TOK_4014");

        /// <summary>
        /// A Text Identifier for 'Orig RCV'
        /// </summary>
        public static string RES_TOK_4015 => RC.GetStr("RES_TOK_4015");

        /// <summary>
        /// A Text Identifier for 'Unit Orig'
        /// </summary>
        public static string RES_TOK_4016 => RC.GetStr("RES_TOK_4016");

        /// <summary>
        /// A Text Identifier for 'Supp V1'
        /// </summary>
        public static string RES_TOK_4017 => RC.GetStr("RES_TOK_4017");

        /// <summary>
        /// A Text Identifier for 'Unit Supp'
        /// </summary>
        public static string RES_TOK_4018 => RC.GetStr("RES_TOK_4018");

        /// <summary>
        /// A Text Identifier for 'Supp Special'
        /// </summary>
        public static string RES_TOK_4019 => RC.GetStr("RES_TOK_4019");

        /// <summary>
        /// A Text Identifier for '14B'
        /// </summary>
        public static string RES_TOK_402 => RC.GetStr("RES_TOK_402");

        /// <summary>
        /// A Text Identifier for 'Unit Supp2'
        /// </summary>
        public static string RES_TOK_4020 => RC.GetStr("RES_TOK_4020");

        /// <summary>
        /// A Text Identifier for 'NA'
        /// </summary>
        public static string RES_TOK_4021 => RC.GetStr("RES_TOK_4021");

        /// <summary>
        /// A Text Identifier for 'N/A'
        /// </summary>
        public static string RES_TOK_4022 => RC.GetStr("RES_TOK_4022");

        /// <summary>
        /// A Text Identifier for 'Landscape'
        /// </summary>
        public static string RES_TOK_4023 => RC.GetStr("RES_TOK_4023");

        /// <summary>
        /// A Text Identifier for 'Portrait'
        /// </summary>
        public static string RES_TOK_4024 => RC.GetStr("RES_TOK_4024");

        /// <summary>
        /// A Text Identifier for 'Edit History'
        /// </summary>
        public static string RES_TOK_4025 => RC.GetStr("RES_TOK_4025");

        /// <summary>
        /// A Text Identifier for 'Date'
        /// </summary>
        public static string RES_TOK_4026 => RC.GetStr("RES_TOK_4026");

        /// <summary>
        /// A Text Identifier for 'Time'
        /// </summary>
        public static string RES_TOK_4027 => RC.GetStr("RES_TOK_4027");

        /// <summary>
        /// A Text Identifier for 'Area'
        /// </summary>
        public static string RES_TOK_4028 => RC.GetStr("RES_TOK_4028");

        /// <summary>
        /// A Text Identifier for 'Full Change History'
        /// </summary>
        public static string RES_TOK_4029 => RC.GetStr("RES_TOK_4029");

        /// <summary>
        /// A Text Identifier for '16'
        /// </summary>
        public static string RES_TOK_403 => RC.GetStr("RES_TOK_403");

        /// <summary>
        /// A Text Identifier for 'Value'
        /// </summary>
        public static string RES_TOK_4030 => RC.GetStr("RES_TOK_4030");

        /// <summary>
        /// A Text Identifier for 'Non-Loss DMG'
        /// </summary>
        public static string RES_TOK_4031 => RC.GetStr("RES_TOK_4031");

        /// <summary>
        /// A Text Identifier for 'Protected'
        /// </summary>
        public static string RES_TOK_4032 => RC.GetStr("RES_TOK_4032");

        /// <summary>
        /// A Text Identifier for 'Type'
        /// </summary>
        public static string RES_TOK_4033 => RC.GetStr("RES_TOK_4033");

        /// <summary>
        /// A Text Identifier for 'Scale'
        /// </summary>
        public static string RES_TOK_4034 => RC.GetStr("RES_TOK_4034");

        /// <summary>
        /// A Text Identifier for 'Unfinished Walls'
        /// </summary>
        public static string RES_TOK_4035 => RC.GetStr("RES_TOK_4035");

        /// <summary>
        /// A Text Identifier for 'Finished Walls'
        /// </summary>
        public static string RES_TOK_4036 => RC.GetStr("RES_TOK_4036");

        /// <summary>
        /// A Text Identifier for 'Ceiling Area'
        /// </summary>
        public static string RES_TOK_4037 => RC.GetStr("RES_TOK_4037");

        /// <summary>
        /// A Text Identifier for 'Floor Area'
        /// </summary>
        public static string RES_TOK_4038 => RC.GetStr("RES_TOK_4038");

        /// <summary>
        /// A Text Identifier for 'Exterior Height'
        /// </summary>
        public static string RES_TOK_4039 => RC.GetStr("RES_TOK_4039");

        /// <summary>
        /// A Text Identifier for '15'
        /// </summary>
        public static string RES_TOK_404 => RC.GetStr("RES_TOK_404");

        /// <summary>
        /// A Text Identifier for 'Exterior Perimeter'
        /// </summary>
        public static string RES_TOK_4040 => RC.GetStr("RES_TOK_4040");

        /// <summary>
        /// A Text Identifier for 'Main Level Ceiling Height'
        /// </summary>
        public static string RES_TOK_4041 => RC.GetStr("RES_TOK_4041");

        /// <summary>
        /// A Text Identifier for 'Total Area'
        /// </summary>
        public static string RES_TOK_4042 => RC.GetStr("RES_TOK_4042");

        /// <summary>
        /// A Text Identifier for 'Interior Label'
        /// </summary>
        public static string RES_TOK_4043 => RC.GetStr("RES_TOK_4043");

        /// <summary>
        /// A Text Identifier for 'Interior Wall Perim'
        /// </summary>
        public static string RES_TOK_4044 => RC.GetStr("RES_TOK_4044");

        /// <summary>
        /// A Text Identifier for 'Wall Height'
        /// </summary>
        public static string RES_TOK_4045 => RC.GetStr("RES_TOK_4045");

        /// <summary>
        /// A Text Identifier for 'Room Volume'
        /// </summary>
        public static string RES_TOK_4046 => RC.GetStr("RES_TOK_4046");

        /// <summary>
        /// A Text Identifier for 'Pitch'
        /// </summary>
        public static string RES_TOK_4047 => RC.GetStr("RES_TOK_4047");

        /// <summary>
        /// A Text Identifier for 'Total Wall Height'
        /// </summary>
        public static string RES_TOK_4048 => RC.GetStr("RES_TOK_4048");

        /// <summary>
        /// A Text Identifier for 'Walls By Height'
        /// </summary>
        public static string RES_TOK_4049 => RC.GetStr("RES_TOK_4049");

        /// <summary>
        /// A Text Identifier for '8ft'
        /// </summary>
        public static string RES_TOK_405 => RC.GetStr("RES_TOK_405");

        /// <summary>
        /// A Text Identifier for 'Total Wall Area'
        /// </summary>
        public static string RES_TOK_4050 => RC.GetStr("RES_TOK_4050");

        /// <summary>
        /// A Text Identifier for 'Wall Opening Area'
        /// </summary>
        public static string RES_TOK_4051 => RC.GetStr("RES_TOK_4051");

        /// <summary>
        /// A Text Identifier for 'Net Wall Area'
        /// </summary>
        public static string RES_TOK_4052 => RC.GetStr("RES_TOK_4052");

        /// <summary>
        /// A Text Identifier for 'Wall Area of Subject Wall'
        /// </summary>
        public static string RES_TOK_4053 => RC.GetStr("RES_TOK_4053");

        /// <summary>
        /// A Text Identifier for 'Take off'
        /// </summary>
        public static string RES_TOK_4054 => RC.GetStr("RES_TOK_4054");

        /// <summary>
        /// A Text Identifier for 'Coverage Information'
        /// </summary>
        public static string RES_TOK_4055 => RC.GetStr("RES_TOK_4055");

        /// <summary>
        /// A Text Identifier for '9ft'
        /// </summary>
        public static string RES_TOK_4056 => RC.GetStr("RES_TOK_4056");

        /// <summary>
        /// A Text Identifier for 'Deprec Type'
        /// </summary>
        public static string RES_TOK_4057 => RC.GetStr("RES_TOK_4057");

        /// <summary>
        /// A Text Identifier for 'Trade'
        /// </summary>
        public static string RES_TOK_4058 => RC.GetStr("RES_TOK_4058");

        /// <summary>
        /// A Text Identifier for 'Date of Loss'
        /// </summary>
        public static string RES_TOK_4059 => RC.GetStr("RES_TOK_4059");

        /// <summary>
        /// A Text Identifier for 'Division'
        /// </summary>
        public static string RES_TOK_406 => RC.GetStr("RES_TOK_406");

        /// <summary>
        /// A Text Identifier for 'Last Date Added'
        /// </summary>
        public static string RES_TOK_4060 => RC.GetStr("RES_TOK_4060");

        /// <summary>
        /// A Text Identifier for 'Original RCV'
        /// </summary>
        public static string RES_TOK_4061 => RC.GetStr("RES_TOK_4061");

        /// <summary>
        /// A Text Identifier for 'Original ACV'
        /// </summary>
        public static string RES_TOK_4062 => RC.GetStr("RES_TOK_4062");

        /// <summary>
        /// A Text Identifier for 'Console Code'
        /// </summary>
        public static string RES_TOK_4063 => RC.GetStr("RES_TOK_4063");

        /// <summary>
        /// A Text Identifier for 'Included'
        /// </summary>
        public static string RES_TOK_4064 => RC.GetStr("RES_TOK_4064");

        /// <summary>
        /// A Text Identifier for 'Date Last Ed'
        /// </summary>
        public static string RES_TOK_4065 => RC.GetStr("RES_TOK_4065");

        /// <summary>
        /// A Text Identifier for 'Total Gross Area'
        /// </summary>
        public static string RES_TOK_4066 => RC.GetStr("RES_TOK_4066");

        /// <summary>
        /// A Text Identifier for '110V'
        /// </summary>
        public static string RES_TOK_4067 => RC.GetStr("RES_TOK_4067");

        /// <summary>
        /// A Text Identifier for '220V'
        /// </summary>
        public static string RES_TOK_4068 => RC.GetStr("RES_TOK_4068");

        /// <summary>
        /// A Text Identifier for 'Plumbing'
        /// </summary>
        public static string RES_TOK_4069 => RC.GetStr("RES_TOK_4069");

        /// <summary>
        /// A Text Identifier for 'Room'
        /// </summary>
        public static string RES_TOK_407 => RC.GetStr("RES_TOK_407");

        /// <summary>
        /// A Text Identifier for 'Appliance'
        /// </summary>
        public static string RES_TOK_4070 => RC.GetStr("RES_TOK_4070");

        /// <summary>
        /// A Text Identifier for 'Renovation Summary By Room Name & Item'
        /// </summary>
        public static string RES_TOK_4071 => RC.GetStr("RES_TOK_4071");

        /// <summary>
        /// A Text Identifier for 'Qty'
        /// </summary>
        public static string RES_TOK_4072 => RC.GetStr("RES_TOK_4072");

        /// <summary>
        /// A Text Identifier for 'Wall'
        /// </summary>
        public static string RES_TOK_4073 => RC.GetStr("RES_TOK_4073");

        /// <summary>
        /// A Text Identifier for 'Opening'
        /// </summary>
        public static string RES_TOK_4074 => RC.GetStr("RES_TOK_4074");

        /// <summary>
        /// A Text Identifier for 'Height'
        /// </summary>
        public static string RES_TOK_4075 => RC.GetStr("RES_TOK_4075");

        /// <summary>
        /// A Text Identifier for 'Width'
        /// </summary>
        public static string RES_TOK_4076 => RC.GetStr("RES_TOK_4076");

        /// <summary>
        /// A Text Identifier for 'Other Opening'
        /// </summary>
        public static string RES_TOK_4077 => RC.GetStr("RES_TOK_4077");

        /// <summary>
        /// A Text Identifier for 'Floor'
        /// </summary>
        public static string RES_TOK_4078 => RC.GetStr("RES_TOK_4078");

        /// <summary>
        /// A Text Identifier for 'Ceiling'
        /// </summary>
        public static string RES_TOK_4079 => RC.GetStr("RES_TOK_4079");

        /// <summary>
        /// A Text Identifier for 'Renovation Summary By Item & Room Name'
        /// </summary>
        public static string RES_TOK_408 => RC.GetStr("RES_TOK_408");

        /// <summary>
        /// A Text Identifier for 'Floor/Ceiling'
        /// </summary>
        public static string RES_TOK_4080 => RC.GetStr("RES_TOK_4080");

        /// <summary>
        /// A Text Identifier for 'Exterior'
        /// </summary>
        public static string RES_TOK_4081 => RC.GetStr("RES_TOK_4081");

        /// <summary>
        /// A Text Identifier for 'Other'
        /// </summary>
        public static string RES_TOK_4082 => RC.GetStr("RES_TOK_4082");

        /// <summary>
        /// A Text Identifier for 'Sq Ft'
        /// </summary>
        public static string RES_TOK_4083 => RC.GetStr("RES_TOK_4083");

        /// <summary>
        /// A Text Identifier for 'LF'
        /// </summary>
        public static string RES_TOK_4084 => RC.GetStr("RES_TOK_4084");

        /// <summary>
        /// A Text Identifier for 'Cu Ft'
        /// </summary>
        public static string RES_TOK_4085 => RC.GetStr("RES_TOK_4085");

        /// <summary>
        /// A Text Identifier for 'Each'
        /// </summary>
        public static string RES_TOK_4086 => RC.GetStr("RES_TOK_4086");

        /// <summary>
        /// A Text Identifier for 'Dr/Sml Ar'
        /// </summary>
        public static string RES_TOK_4087 => RC.GetStr("RES_TOK_4087");

        /// <summary>
        /// A Text Identifier for 'No. Reqd'
        /// </summary>
        public static string RES_TOK_4088 => RC.GetStr("RES_TOK_4088");

        /// <summary>
        /// A Text Identifier for 'Openings Larger Than'
        /// </summary>
        public static string RES_TOK_4089 => RC.GetStr("RES_TOK_4089");

        /// <summary>
        /// A Text Identifier for '16'
        /// </summary>
        public static string RES_TOK_409 => RC.GetStr("RES_TOK_409");

        /// <summary>
        /// A Text Identifier for 'Ind Lg Ar'
        /// </summary>
        public static string RES_TOK_4090 => RC.GetStr("RES_TOK_4090");

        /// <summary>
        /// A Text Identifier for 'Wall Openings Diminished By'
        /// </summary>
        public static string RES_TOK_4091 => RC.GetStr("RES_TOK_4091");

        /// <summary>
        /// A Text Identifier for 'Net'
        /// </summary>
        public static string RES_TOK_4092 => RC.GetStr("RES_TOK_4092");

        /// <summary>
        /// A Text Identifier for 'Net x 1.1'
        /// </summary>
        public static string RES_TOK_4093 => RC.GetStr("RES_TOK_4093");

        /// <summary>
        /// A Text Identifier for 'Volume'
        /// </summary>
        public static string RES_TOK_4094 => RC.GetStr("RES_TOK_4094");

        /// <summary>
        /// A Text Identifier for 'Flooring Adjacent Rooms'
        /// </summary>
        public static string RES_TOK_4095 => RC.GetStr("RES_TOK_4095");

        /// <summary>
        /// A Text Identifier for 'N lf of 'Other Openings'
        /// </summary>
        public static string RES_TOK_4096 => RC.GetStr("RES_TOK_4096");

        /// <summary>
        /// A Text Identifier for 'Up To'
        /// </summary>
        public static string RES_TOK_4097 => RC.GetStr("RES_TOK_4097");

        /// <summary>
        /// A Text Identifier for 'Take Off Calculations'
        /// </summary>
        public static string RES_TOK_4098 => RC.GetStr("RES_TOK_4098");

        /// <summary>
        /// A Text Identifier for 'Door'
        /// </summary>
        public static string RES_TOK_4099 => RC.GetStr("RES_TOK_4099");

        /// <summary>
        /// A Text Identifier for 'in'
        /// </summary>
        public static string RES_TOK_41 => RC.GetStr("RES_TOK_41");

        /// <summary>
        /// A Text Identifier for '17'
        /// </summary>
        public static string RES_TOK_410 => RC.GetStr("RES_TOK_410");

        /// <summary>
        /// A Text Identifier for 'Furring'
        /// </summary>
        public static string RES_TOK_4100 => RC.GetStr("RES_TOK_4100");

        /// <summary>
        /// A Text Identifier for 'Closet'
        /// </summary>
        public static string RES_TOK_4101 => RC.GetStr("RES_TOK_4101");

        /// <summary>
        /// A Text Identifier for 'Sliding Wardrobe'
        /// </summary>
        public static string RES_TOK_4102 => RC.GetStr("RES_TOK_4102");

        /// <summary>
        /// A Text Identifier for 'Free Standing Hearth'
        /// </summary>
        public static string RES_TOK_4103 => RC.GetStr("RES_TOK_4103");

        /// <summary>
        /// A Text Identifier for 'Free Standing 2 Sided'
        /// </summary>
        public static string RES_TOK_4104 => RC.GetStr("RES_TOK_4104");

        /// <summary>
        /// A Text Identifier for 'Free Standing 3 Sided'
        /// </summary>
        public static string RES_TOK_4105 => RC.GetStr("RES_TOK_4105");

        /// <summary>
        /// A Text Identifier for 'Wood'
        /// </summary>
        public static string RES_TOK_4106 => RC.GetStr("RES_TOK_4106");

        /// <summary>
        /// A Text Identifier for 'Asphalt'
        /// </summary>
        public static string RES_TOK_4107 => RC.GetStr("RES_TOK_4107");

        /// <summary>
        /// A Text Identifier for 'Concrete'
        /// </summary>
        public static string RES_TOK_4108 => RC.GetStr("RES_TOK_4108");

        /// <summary>
        /// A Text Identifier for 'Tile'
        /// </summary>
        public static string RES_TOK_4109 => RC.GetStr("RES_TOK_4109");

        /// <summary>
        /// A Text Identifier for 'Windows,Doors,Catwalks'
        /// </summary>
        public static string RES_TOK_411 => RC.GetStr("RES_TOK_411");

        /// <summary>
        /// A Text Identifier for 'Carpet'
        /// </summary>
        public static string RES_TOK_4110 => RC.GetStr("RES_TOK_4110");

        /// <summary>
        /// A Text Identifier for 'Vinyl'
        /// </summary>
        public static string RES_TOK_4111 => RC.GetStr("RES_TOK_4111");

        /// <summary>
        /// A Text Identifier for 'Laminate'
        /// </summary>
        public static string RES_TOK_4112 => RC.GetStr("RES_TOK_4112");

        /// <summary>
        /// A Text Identifier for 'Specialty'
        /// </summary>
        public static string RES_TOK_4113 => RC.GetStr("RES_TOK_4113");

        /// <summary>
        /// A Text Identifier for 'Sheet Metal'
        /// </summary>
        public static string RES_TOK_4114 => RC.GetStr("RES_TOK_4114");

        /// <summary>
        /// A Text Identifier for 'Fixed Meas'
        /// </summary>
        public static string RES_TOK_4115 => RC.GetStr("RES_TOK_4115");

        /// <summary>
        /// A Text Identifier for 'Shelf Lineal'
        /// </summary>
        public static string RES_TOK_4116 => RC.GetStr("RES_TOK_4116");

        /// <summary>
        /// A Text Identifier for 'Shelf SF'
        /// </summary>
        public static string RES_TOK_4117 => RC.GetStr("RES_TOK_4117");

        /// <summary>
        /// A Text Identifier for 'Window'
        /// </summary>
        public static string RES_TOK_4118 => RC.GetStr("RES_TOK_4118");

        /// <summary>
        /// A Text Identifier for 'Skylight'
        /// </summary>
        public static string RES_TOK_4119 => RC.GetStr("RES_TOK_4119");

        /// <summary>
        /// A Text Identifier for '18'
        /// </summary>
        public static string RES_TOK_412 => RC.GetStr("RES_TOK_412");

        /// <summary>
        /// A Text Identifier for 'Total Area:'
        /// </summary>
        public static string RES_TOK_4120 => RC.GetStr("RES_TOK_4120");

        /// <summary>
        /// A Text Identifier for 'Position: Centered'
        /// </summary>
        public static string RES_TOK_4121 => RC.GetStr("RES_TOK_4121");

        /// <summary>
        /// A Text Identifier for 'Left To Right'
        /// </summary>
        public static string RES_TOK_4122 => RC.GetStr("RES_TOK_4122");

        /// <summary>
        /// A Text Identifier for 'Right To Left'
        /// </summary>
        public static string RES_TOK_4123 => RC.GetStr("RES_TOK_4123");

        /// <summary>
        /// A Text Identifier for 'Position: Standard'
        /// </summary>
        public static string RES_TOK_4124 => RC.GetStr("RES_TOK_4124");

        /// <summary>
        /// A Text Identifier for 'Position: Specified'
        /// </summary>
        public static string RES_TOK_4125 => RC.GetStr("RES_TOK_4125");

        /// <summary>
        /// A Text Identifier for 'Use Std Position'
        /// </summary>
        public static string RES_TOK_4126 => RC.GetStr("RES_TOK_4126");

        /// <summary>
        /// A Text Identifier for 'Position: Fitted'
        /// </summary>
        public static string RES_TOK_4127 => RC.GetStr("RES_TOK_4127");

        /// <summary>
        /// A Text Identifier for 'Position: Off-Center'
        /// </summary>
        public static string RES_TOK_4128 => RC.GetStr("RES_TOK_4128");

        /// <summary>
        /// A Text Identifier for 'In'
        /// </summary>
        public static string RES_TOK_4129 => RC.GetStr("RES_TOK_4129");

        /// <summary>
        /// A Text Identifier for '19'
        /// </summary>
        public static string RES_TOK_413 => RC.GetStr("RES_TOK_413");

        /// <summary>
        /// A Text Identifier for 'Height:'
        /// </summary>
        public static string RES_TOK_4130 => RC.GetStr("RES_TOK_4130");

        /// <summary>
        /// A Text Identifier for 'Height 2:'
        /// </summary>
        public static string RES_TOK_4131 => RC.GetStr("RES_TOK_4131");

        /// <summary>
        /// A Text Identifier for 'Offset: To Top Edge Wall'
        /// </summary>
        public static string RES_TOK_4132 => RC.GetStr("RES_TOK_4132");

        /// <summary>
        /// A Text Identifier for 'Width:'
        /// </summary>
        public static string RES_TOK_4133 => RC.GetStr("RES_TOK_4133");

        /// <summary>
        /// A Text Identifier for 'Width 2:'
        /// </summary>
        public static string RES_TOK_4134 => RC.GetStr("RES_TOK_4134");

        /// <summary>
        /// A Text Identifier for 'From Outside Edge Left Wall'
        /// </summary>
        public static string RES_TOK_4135 => RC.GetStr("RES_TOK_4135");

        /// <summary>
        /// A Text Identifier for 'Special'
        /// </summary>
        public static string RES_TOK_4136 => RC.GetStr("RES_TOK_4136");

        /// <summary>
        /// A Text Identifier for 'Pitch: 0.0/12 '
        /// </summary>
        public static string RES_TOK_4137 => RC.GetStr("RES_TOK_4137");

        /// <summary>
        /// A Text Identifier for 'Pitch (Rise/Run):'
        /// </summary>
        public static string RES_TOK_4138 => RC.GetStr("RES_TOK_4138");

        /// <summary>
        /// A Text Identifier for 'Above adjacent wall:'
        /// </summary>
        public static string RES_TOK_4139 => RC.GetStr("RES_TOK_4139");

        /// <summary>
        /// A Text Identifier for 'in /'
        /// </summary>
        public static string RES_TOK_414 => RC.GetStr("RES_TOK_414");

        /// <summary>
        /// A Text Identifier for 'Customer Job'
        /// </summary>
        public static string RES_TOK_4140 => RC.GetStr("RES_TOK_4140");

        /// <summary>
        /// A Text Identifier for 'Customer Job Dates'
        /// </summary>
        public static string RES_TOK_4141 => RC.GetStr("RES_TOK_4141");

        /// <summary>
        /// A Text Identifier for 'Age/Life'
        /// </summary>
        public static string RES_TOK_4142 => RC.GetStr("RES_TOK_4142");

        /// <summary>
        /// A Text Identifier for 'Life Expectancy'
        /// </summary>
        public static string RES_TOK_4143 => RC.GetStr("RES_TOK_4143");

        /// <summary>
        /// A Text Identifier for 'Actual Age'
        /// </summary>
        public static string RES_TOK_4144 => RC.GetStr("RES_TOK_4144");

        /// <summary>
        /// A Text Identifier for 'Actual Percent'
        /// </summary>
        public static string RES_TOK_4145 => RC.GetStr("RES_TOK_4145");

        /// <summary>
        /// A Text Identifier for 'Coverages'
        /// </summary>
        public static string RES_TOK_4146 => RC.GetStr("RES_TOK_4146");

        /// <summary>
        /// A Text Identifier for 'Deductible'
        /// </summary>
        public static string RES_TOK_4147 => RC.GetStr("RES_TOK_4147");

        /// <summary>
        /// A Text Identifier for 'Maximum Depreciation'
        /// </summary>
        public static string RES_TOK_4148 => RC.GetStr("RES_TOK_4148");

        /// <summary>
        /// A Text Identifier for 'Coverage Total Limit'
        /// </summary>
        public static string RES_TOK_4149 => RC.GetStr("RES_TOK_4149");

        /// <summary>
        /// A Text Identifier for 'ft'
        /// </summary>
        public static string RES_TOK_415 => RC.GetStr("RES_TOK_415");

        /// <summary>
        /// A Text Identifier for 'Recoverable Depreciation'
        /// </summary>
        public static string RES_TOK_4150 => RC.GetStr("RES_TOK_4150");

        /// <summary>
        /// A Text Identifier for 'Non-Recoverable Depreciation'
        /// </summary>
        public static string RES_TOK_4151 => RC.GetStr("RES_TOK_4151");

        /// <summary>
        /// A Text Identifier for 'Custom Field Values'
        /// </summary>
        public static string RES_TOK_4152 => RC.GetStr("RES_TOK_4152");

        /// <summary>
        /// A Text Identifier for 'Claim is Closed'
        /// </summary>
        public static string RES_TOK_4153 => RC.GetStr("RES_TOK_4153");

        /// <summary>
        /// A Text Identifier for '64ths'
        /// </summary>
        public static string RES_TOK_4154 => RC.GetStr("RES_TOK_4154");

        /// <summary>
        /// A Text Identifier for '/'
        /// </summary>
        public static string RES_TOK_4155 => RC.GetStr("RES_TOK_4155");

        /// <summary>
        /// A Text Identifier for 'INCHES'
        /// </summary>
        public static string RES_TOK_4156 => RC.GetStr("RES_TOK_4156");

        /// <summary>
        /// A Text Identifier for ' '
        /// </summary>
        public static string RES_TOK_4157 => RC.GetStr("RES_TOK_4157");

        /// <summary>
        /// A Text Identifier for 'Worksheet Style'
        /// </summary>
        public static string RES_TOK_41570 => RC.GetStr("RES_TOK_41570");

        /// <summary>
        /// A Text Identifier for 'in'
        /// </summary>
        public static string RES_TOK_4158 => RC.GetStr("RES_TOK_4158");

        /// <summary>
        /// A Text Identifier for 'ft/'
        /// </summary>
        public static string RES_TOK_4159 => RC.GetStr("RES_TOK_4159");

        /// <summary>
        /// A Text Identifier for 'More'
        /// </summary>
        public static string RES_TOK_416 => RC.GetStr("RES_TOK_416");

        /// <summary>
        /// A Text Identifier for 'sq ft'
        /// </summary>
        public static string RES_TOK_4160 => RC.GetStr("RES_TOK_4160");

        /// <summary>
        /// A Text Identifier for 'metres'
        /// </summary>
        public static string RES_TOK_4161 => RC.GetStr("RES_TOK_4161");

        /// <summary>
        /// A Text Identifier for 'centimetres'
        /// </summary>
        public static string RES_TOK_4162 => RC.GetStr("RES_TOK_4162");

        /// <summary>
        /// A Text Identifier for 'mm'
        /// </summary>
        public static string RES_TOK_4163 => RC.GetStr("RES_TOK_4163");

        /// <summary>
        /// A Text Identifier for 'Count :'
        /// </summary>
        public static string RES_TOK_4164 => RC.GetStr("RES_TOK_4164");

        /// <summary>
        /// A Text Identifier for 'Depth :'
        /// </summary>
        public static string RES_TOK_4165 => RC.GetStr("RES_TOK_4165");

        /// <summary>
        /// A Text Identifier for 'Mould Gap'
        /// </summary>
        public static string RES_TOK_4166 => RC.GetStr("RES_TOK_4166");

        /// <summary>
        /// A Text Identifier for ':'
        /// </summary>
        public static string RES_TOK_4167 => RC.GetStr("RES_TOK_4167");

        /// <summary>
        /// A Text Identifier for 'Hidden'
        /// </summary>
        public static string RES_TOK_4168 => RC.GetStr("RES_TOK_4168");

        /// <summary>
        /// A Text Identifier for 'A'
        /// </summary>
        public static string RES_TOK_4169 => RC.GetStr("RES_TOK_4169");

        /// <summary>
        /// A Text Identifier for 'Worksheet'
        /// </summary>
        public static string RES_TOK_417 => RC.GetStr("RES_TOK_417");

        /// <summary>
        /// A Text Identifier for 'B'
        /// </summary>
        public static string RES_TOK_4170 => RC.GetStr("RES_TOK_4170");

        /// <summary>
        /// A Text Identifier for 'C'
        /// </summary>
        public static string RES_TOK_4171 => RC.GetStr("RES_TOK_4171");

        /// <summary>
        /// A Text Identifier for 'D'
        /// </summary>
        public static string RES_TOK_4172 => RC.GetStr("RES_TOK_4172");

        /// <summary>
        /// A Text Identifier for 'E'
        /// </summary>
        public static string RES_TOK_4173 => RC.GetStr("RES_TOK_4173");

        /// <summary>
        /// A Text Identifier for 'T'
        /// </summary>
        public static string RES_TOK_4174 => RC.GetStr("RES_TOK_4174");

        /// <summary>
        /// A Text Identifier for 'F'
        /// </summary>
        public static string RES_TOK_4175 => RC.GetStr("RES_TOK_4175");
    }
}
