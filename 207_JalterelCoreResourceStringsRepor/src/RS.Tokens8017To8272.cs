#pragma warning disable 1591

namespace Jalterel.Core.ResourceStrings.Report {
    
    
    public static partial class RS {
        
        /// <summary>
        /// The literal handed to RC.GetStr is the lookup key, and it equals the property name
        /// character for character, as in every property of this class. Changing only the name or
        /// only the literal makes the property fetch an entry other than the one its name suggests,
        /// so the two must change together.
        /// </summary>
        public static string RES_TOK_8017 {
            // Only a getter is declared, so the value cannot be assigned through RS. Callers can
            // only read it.
            get {
                // The result of RC.GetStr goes straight back to the caller with no null check,
                // trimming or fallback. Whatever that call yields for this key, including null,
                // reaches the caller as is.
                return RC.GetStr("RES_TOK_8017");
            }
        }
        
        public static string RES_TOK_8018 {
            get {
                return RC.GetStr("RES_TOK_8018");
            }
        }
        
        public static string RES_TOK_8019 {
            get {
                return RC.GetStr("RES_TOK_8019");
            }
        }
        
        /// <summary>
        /// This key sits between RES_TOK_8019 and RES_TOK_8020 because of ordinal comparison.
        /// Against "8019", the third digit '2' is greater than '1', so it comes later. Against
        /// "8020", "802" is a prefix, and a prefix sorts first.
        /// </summary>
        public static string RES_TOK_802 {
            get {
                return RC.GetStr("RES_TOK_802");
            }
        }
        
        /// <summary>
        /// The numeric run resumes here after the three-digit key. A new key belongs wherever
        /// ordinal order of the full name puts it, not after its numeric neighbour.
        /// </summary>
        public static string RES_TOK_8020 {
            get {
                return RC.GetStr("RES_TOK_8020");
            }
        }
        
        public static string RES_TOK_8021 {
            get {
                return RC.GetStr("RES_TOK_8021");
            }
        }
        
        public static string RES_TOK_8022 {
            get {
                return RC.GetStr("RES_TOK_8022");
            }
        }
        
        public static string RES_TOK_8023 {
            get {
                return RC.GetStr("RES_TOK_8023");
            }
        }
        
        public static string RES_TOK_8024 {
            get {
                return RC.GetStr("RES_TOK_8024");
            }
        }
        
        public static string RES_TOK_8025 {
            get {
                return RC.GetStr("RES_TOK_8025");
            }
        }
        
        public static string RES_TOK_8026 {
            get {
                return RC.GetStr("RES_TOK_8026");
            }
        }
        
        public static string RES_TOK_8027 {
            get {
                return RC.GetStr("RES_TOK_8027");
            }
        }
        
        public static string RES_TOK_8028 {
            get {
                return RC.GetStr("RES_TOK_8028");
            }
        }
        
        public static string RES_TOK_8029 {
            get {
                return RC.GetStr("RES_TOK_8029");
            }
        }
        
        public static string RES_TOK_803 {
            get {
                return RC.GetStr("RES_TOK_803");
            }
        }
        
        /// <summary>
        /// RS holds no field, so reading a property twice calls RC.GetStr twice. If that call can
        /// return different text between reads, the caller sees the change; RS does not pin a
        /// value.
        /// </summary>
        public static string RES_TOK_8030 {
            get {
                return RC.GetStr("RES_TOK_8030");
            }
        }
        
        public static string RES_TOK_8031 {
            get {
                return RC.GetStr("RES_TOK_8031");
            }
        }
        
        public static string RES_TOK_8032 {
            get {
                return RC.GetStr("RES_TOK_8032");
            }
        }
        
        public static string RES_TOK_8033 {
            get {
                return RC.GetStr("RES_TOK_8033");
            }
        }
        
        public static string RES_TOK_8034 {
            get {
                return RC.GetStr("RES_TOK_8034");
            }
        }
        
        public static string RES_TOK_8035 {
            get {
                return RC.GetStr("RES_TOK_8035");
            }
        }
        
        public static string RES_TOK_8036 {
            get {
                return RC.GetStr("RES_TOK_8036");
            }
        }
        
        public static string RES_TOK_8037 {
            get {
                return RC.GetStr("RES_TOK_8037");
            }
        }
        
        public static string RES_TOK_8038 {
            get {
                return RC.GetStr("RES_TOK_8038");
            }
        }
        
        public static string RES_TOK_8039 {
            get {
                return RC.GetStr("RES_TOK_8039");
            }
        }
        
        public static string RES_TOK_804 {
            get {
                return RC.GetStr("RES_TOK_804");
            }
        }
        
        public static string RES_TOK_8040 {
            get {
                return RC.GetStr("RES_TOK_8040");
            }
        }
        
        public static string RES_TOK_8041 {
            get {
                return RC.GetStr("RES_TOK_8041");
            }
        }
        
        public static string RES_TOK_8042 {
            get {
                return RC.GetStr("RES_TOK_8042");
            }
        }
        
        public static string RES_TOK_8043 {
            get {
                return RC.GetStr("RES_TOK_8043");
            }
        }
        
        public static string RES_TOK_8044 {
            get {
                return RC.GetStr("RES_TOK_8044");
            }
        }
        
        public static string RES_TOK_8045 {
            get {
                return RC.GetStr("RES_TOK_8045");
            }
        }
        
        public static string RES_TOK_8046 {
            get {
                return RC.GetStr("RES_TOK_8046");
            }
        }
        
        public static string RES_TOK_8047 {
            get {
                return RC.GetStr("RES_TOK_8047");
            }
        }
        
        public static string RES_TOK_8048 {
            get {
                return RC.GetStr("RES_TOK_8048");
            }
        }
        
        public static string RES_TOK_8049 {
            get {
                return RC.GetStr("RES_TOK_8049");
            }
        }
        
        /// <summary>
        /// RES_TOK_805 follows RES_TOK_8049 by the same rule: at the third digit, '5' is greater
        /// than '4'. It precedes RES_TOK_8050 because it is that name's prefix.
        /// </summary>
        public static string RES_TOK_805 {
            get {
                return RC.GetStr("RES_TOK_805");
            }
        }

        public static string RES_TOK_8050 {
            get {
                return RC.GetStr("RES_TOK_8050");
            }
        }

        public static string RES_TOK_8051 {
            get {
                return RC.GetStr("RES_TOK_8051");
            }
        }

        public static string RES_TOK_8052 {
            get {
                return RC.GetStr("RES_TOK_8052");
            }
        }

        public static string RES_TOK_8053 {
            get {
                return RC.GetStr("RES_TOK_8053");
            }
        }

        public static string RES_TOK_8054 {
            get {
                return RC.GetStr("RES_TOK_8054");
            }
        }

        public static string RES_TOK_8055 {
            get {
                return RC.GetStr("RES_TOK_8055");
            }
        }
        
        public static string RES_TOK_8056 {
            get {
                return RC.GetStr("RES_TOK_8056");
            }
        }
        
        public static string RES_TOK_8057 {
            get {
                return RC.GetStr("RES_TOK_8057");
            }
        }
        
        public static string RES_TOK_8058 {
            get {
                return RC.GetStr("RES_TOK_8058");
            }
        }
        
        public static string RES_TOK_8059 {
            get {
                return RC.GetStr("RES_TOK_8059");
            }
        }
        
        public static string RES_TOK_806 {
            get {
                return RC.GetStr("RES_TOK_806");
            }
        }
        
        public static string RES_TOK_8060 {
            get {
                return RC.GetStr("RES_TOK_8060");
            }
        }
        
        public static string RES_TOK_8061 {
            get {
                return RC.GetStr("RES_TOK_8061");
            }
        }
        
        public static string RES_TOK_8062 {
            get {
                return RC.GetStr("RES_TOK_8062");
            }
        }
        
        public static string RES_TOK_8063 {
            get {
                return RC.GetStr("RES_TOK_8063");
            }
        }
        
        public static string RES_TOK_8064 {
            get {
                return RC.GetStr("RES_TOK_8064");
            }
        }

        public static string RES_TOK_8065 {
            get {
                return RC.GetStr("RES_TOK_8065");
            }
        }

        public static string RES_TOK_8066 {
            get {
                return RC.GetStr("RES_TOK_8066");
            }
        }

        public static string RES_TOK_8067 {
            get {
                return RC.GetStr("RES_TOK_8067");
            }
        }

        public static string RES_TOK_8068 {
            get {
                return RC.GetStr("RES_TOK_8068");
            }
        }

        public static string RES_TOK_8069 {
            get {
                return RC.GetStr("RES_TOK_8069");
            }
        }

        public static string RES_TOK_807 {
            get {
                return RC.GetStr("RES_TOK_807");
            }
        }

        public static string RES_TOK_8070 {
            get {
                return RC.GetStr("RES_TOK_8070");
            }
        }

        public static string RES_TOK_8071 {
            get {
                return RC.GetStr("RES_TOK_8071");
            }
        }

        public static string RES_TOK_8072 {
            get {
                return RC.GetStr("RES_TOK_8072");
            }
        }

        public static string RES_TOK_8073 {
            get {
                return RC.GetStr("RES_TOK_8073");
            }
        }
        
        public static string RES_TOK_8074 {
            get {
                return RC.GetStr("RES_TOK_8074");
            }
        }
        
        public static string RES_TOK_8075 {
            get {
                return RC.GetStr("RES_TOK_8075");
            }
        }

        public static string RES_TOK_8076 {
            get {
                return RC.GetStr("RES_TOK_8076");
            }
        }

        public static string RES_TOK_8077 {
            get {
                return RC.GetStr("RES_TOK_8077");
            }
        }
        
        public static string RES_TOK_8078 {
            get {
                return RC.GetStr("RES_TOK_8078");
            }
        }
        
        public static string RES_TOK_8079 {
            get {
                return RC.GetStr("RES_TOK_8079");
            }
        }
        
        public static string RES_TOK_808 {
            get {
                return RC.GetStr("RES_TOK_808");
            }
        }
        
        public static string RES_TOK_8080 {
            get {
                return RC.GetStr("RES_TOK_8080");
            }
        }
        
        public static string RES_TOK_8081 {
            get {
                return RC.GetStr("RES_TOK_8081");
            }
        }
        
        public static string RES_TOK_8082 {
            get {
                return RC.GetStr("RES_TOK_8082");
            }
        }
        
        public static string RES_TOK_8083 {
            get {
                return RC.GetStr("RES_TOK_8083");
            }
        }
        
        public static string RES_TOK_8084 {
            get {
                return RC.GetStr("RES_TOK_8084");
            }
        }
        
        public static string RES_TOK_8085 {
            get {
                return RC.GetStr("RES_TOK_8085");
            }
        }

        public static string RES_TOK_8086 {
            get {
                return RC.GetStr("RES_TOK_8086");
            }
        }

        public static string RES_TOK_8087 {
            get {
                return RC.GetStr("RES_TOK_8087");
            }
        }

        public static string RES_TOK_8088 {
            get {
                return RC.GetStr("RES_TOK_8088");
            }
        }
        
        public static string RES_TOK_8089 {
            get {
                return RC.GetStr("RES_TOK_8089");
            }
        }
        
        public static string RES_TOK_809 {
            get {
                return RC.GetStr("RES_TOK_809");
            }
        }
        
        public static string RES_TOK_8090 {
            get {
                return RC.GetStr("RES_TOK_8090");
            }
        }
        
        public static string RES_TOK_8091 {
            get {
                return RC.GetStr("RES_TOK_8091");
            }
        }
        
        public static string RES_TOK_8092 {
            get {
                return RC.GetStr("RES_TOK_8092");
            }
        }
        
        public static string RES_TOK_8093 {
            get {
                return RC.GetStr("RES_TOK_8093");
            }
        }
        
        public static string RES_TOK_8094 {
            get {
                return RC.GetStr("RES_TOK_8094");
            }
        }
        
        public static string RES_TOK_8095 {
            get {
                return RC.GetStr("RES_TOK_8095");
            }
        }
        
        public static string RES_TOK_8096 {
            get {
                return RC.GetStr("RES_TOK_8096");
            }
        }
        
        public static string RES_TOK_8097 {
            get {
                return RC.GetStr("RES_TOK_8097");
            }
        }
        
        public static string RES_TOK_8098 {
            get {
                return RC.GetStr("RES_TOK_8098");
            }
        }
        
        public static string RES_TOK_8099 {
            get {
                return RC.GetStr("RES_TOK_8099");
            }
        }
        
        /// <summary>
        /// RES_TOK_81 comes after RES_TOK_8099 because the second digit '1' beats '0'. It comes
        /// before RES_TOK_810 because a shorter prefix sorts first. This is where the two-digit key
        /// lands in the ordinal layout.
        /// </summary>
        public static string RES_TOK_81 {
            get {
                return RC.GetStr("RES_TOK_81");
            }
        }
        
        /// <summary>
        /// RES_TOK_810 in turn precedes RES_TOK_8100 by the prefix rule. This gives the order 8099,
        /// 81, 810, 8100.
        /// </summary>
        public static string RES_TOK_810 {
            get {
                return RC.GetStr("RES_TOK_810");
            }
        }
        
        public static string RES_TOK_8100 {
            get {
                return RC.GetStr("RES_TOK_8100");
            }
        }
        
        public static string RES_TOK_8101 {
            get {
                return RC.GetStr("RES_TOK_8101");
            }
        }
        
        public static string RES_TOK_8102 {
            get {
                return RC.GetStr("RES_TOK_8102");
            }
        }
        
        public static string RES_TOK_8103 {
            get {
                return RC.GetStr("RES_TOK_8103");
            }
        }
        
        public static string RES_TOK_8104 {
            get {
                return RC.GetStr("RES_TOK_8104");
            }
        }
        
        public static string RES_TOK_8105 {
            get {
                return RC.GetStr("RES_TOK_8105");
            }
        }
        
        public static string RES_TOK_8106 {
            get {
                return RC.GetStr("RES_TOK_8106");
            }
        }
        
        public static string RES_TOK_8107 {
            get {
                return RC.GetStr("RES_TOK_8107");
            }
        }
        
        public static string RES_TOK_8108 {
            get {
                return RC.GetStr("RES_TOK_8108");
            }
        }
        
        public static string RES_TOK_8109 {
            get {
                return RC.GetStr("RES_TOK_8109");
            }
        }
        
        public static string RES_TOK_811 {
            get {
                return RC.GetStr("RES_TOK_811");
            }
        }
        
        public static string RES_TOK_8110 {
            get {
                return RC.GetStr("RES_TOK_8110");
            }
        }
        
        public static string RES_TOK_8111 {
            get {
                return RC.GetStr("RES_TOK_8111");
            }
        }
        
        public static string RES_TOK_8112 {
            get {
                return RC.GetStr("RES_TOK_8112");
            }
        }
        
        public static string RES_TOK_8113 {
            get {
                return RC.GetStr("RES_TOK_8113");
            }
        }

        /// <summary>
        /// Every getter in the class has the same one-call body. A property can be added, removed
        /// or reordered without touching any other member, since none refers to another.
        /// </summary>
        public static string RES_TOK_8114 {
            get {
                return RC.GetStr("RES_TOK_8114");
            }
        }
        
        public static string RES_TOK_8115 {
            get {
                return RC.GetStr("RES_TOK_8115");
            }
        }
        
        public static string RES_TOK_8116 {
            get {
                return RC.GetStr("RES_TOK_8116");
            }
        }
        
        public static string RES_TOK_8117 {
            get {
                return RC.GetStr("RES_TOK_8117");
            }
        }
        
        public static string RES_TOK_8118 {
            get {
                return RC.GetStr("RES_TOK_8118");
            }
        }
        
        public static string RES_TOK_8119 {
            get {
                return RC.GetStr("RES_TOK_8119");
            }
        }
        
        public static string RES_TOK_812 {
            get {
                return RC.GetStr("RES_TOK_812");
            }
        }
        
        public static string RES_TOK_8120 {
            get {
                return RC.GetStr("RES_TOK_8120");
            }
        }
        
        public static string RES_TOK_8121 {
            get {
                return RC.GetStr("RES_TOK_8121");
            }
        }
        
        public static string RES_TOK_8122 {
            get {
                return RC.GetStr("RES_TOK_8122");
            }
        }
        
        public static string RES_TOK_8123 {
            get {
                return RC.GetStr("RES_TOK_8123");
            }
        }
        
        public static string RES_TOK_8124 {
            get {
                return RC.GetStr("RES_TOK_8124");
            }
        }
        
        public static string RES_TOK_8125 {
            get {
                return RC.GetStr("RES_TOK_8125");
            }
        }
        
        public static string RES_TOK_8126 {
            get {
                return RC.GetStr("RES_TOK_8126");
            }
        }
        
        public static string RES_TOK_8127 {
            get {
                return RC.GetStr("RES_TOK_8127");
            }
        }
        
        public static string RES_TOK_8128 {
            get {
                return RC.GetStr("RES_TOK_8128");
            }
        }
        
        public static string RES_TOK_8129 {
            get {
                return RC.GetStr("RES_TOK_8129");
            }
        }
        
        public static string RES_TOK_813 {
            get {
                return RC.GetStr("RES_TOK_813");
            }
        }

        public static string RES_TOK_8130 {
            get {
                return RC.GetStr("RES_TOK_8130");
            }
        }
        
        public static string RES_TOK_8131 {
            get {
                return RC.GetStr("RES_TOK_8131");
            }
        }

        public static string RES_TOK_8132 {
            get {
                return RC.GetStr("RES_TOK_8132");
            }
        }

        public static string RES_TOK_8133 {
            get {
                return RC.GetStr("RES_TOK_8133");
            }
        }
        
        public static string RES_TOK_8134 {
            get {
                return RC.GetStr("RES_TOK_8134");
            }
        }
        
        public static string RES_TOK_8135 {
            get {
                return RC.GetStr("RES_TOK_8135");
            }
        }
        
        public static string RES_TOK_8136 {
            get {
                return RC.GetStr("RES_TOK_8136");
            }
        }
        
        public static string RES_TOK_8137 {
            get {
                return RC.GetStr("RES_TOK_8137");
            }
        }
        
        public static string RES_TOK_8139 {
            get {
                return RC.GetStr("RES_TOK_8139");
            }
        }
        
        public static string RES_TOK_814 {
            get {
                return RC.GetStr("RES_TOK_814");
            }
        }
        
        public static string RES_TOK_8140 {
            get {
                return RC.GetStr("RES_TOK_8140");
            }
        }
        
        public static string RES_TOK_8141 {
            get {
                return RC.GetStr("RES_TOK_8141");
            }
        }
        
        public static string RES_TOK_8142 {
            get {
                return RC.GetStr("RES_TOK_8142");
            }
        }
        
        public static string RES_TOK_8143 {
            get {
                return RC.GetStr("RES_TOK_8143");
            }
        }
        
        public static string RES_TOK_8144 {
            get {
                return RC.GetStr("RES_TOK_8144");
            }
        }
        
        public static string RES_TOK_8145 {
            get {
                return RC.GetStr("RES_TOK_8145");
            }
        }
        
        public static string RES_TOK_8146 {
            get {
                return RC.GetStr("RES_TOK_8146");
            }
        }
        
        public static string RES_TOK_8147 {
            get {
                return RC.GetStr("RES_TOK_8147");
            }
        }
        
        public static string RES_TOK_8148 {
            get {
                return RC.GetStr("RES_TOK_8148");
            }
        }
        
        public static string RES_TOK_8149 {
            get {
                return RC.GetStr("RES_TOK_8149");
            }
        }
        
        public static string RES_TOK_815 {
            get {
                return RC.GetStr("RES_TOK_815");
            }
        }

        public static string RES_TOK_8150 {
            get {
                return RC.GetStr("RES_TOK_8150");
            }
        }

        public static string RES_TOK_8151 {
            get {
                return RC.GetStr("RES_TOK_8151");
            }
        }

        public static string RES_TOK_8152 {
            get {
                return RC.GetStr("RES_TOK_8152");
            }
        }

        public static string RES_TOK_8153 {
            get {
                return RC.GetStr("RES_TOK_8153");
            }
        }
        
        public static string RES_TOK_8154 {
            get {
                return RC.GetStr("RES_TOK_8154");
            }
        }
        
        public static string RES_TOK_8155 {
            get {
                return RC.GetStr("RES_TOK_8155");
            }
        }

        public static string RES_TOK_8156 {
            get {
                return RC.GetStr("RES_TOK_8156");
            }
        }

        public static string RES_TOK_8157 {
            get {
                return RC.GetStr("RES_TOK_8157");
            }
        }
        
        public static string RES_TOK_8158 {
            get {
                return RC.GetStr("RES_TOK_8158");
            }
        }
        
        public static string RES_TOK_8159 {
            get {
                return RC.GetStr("RES_TOK_8159");
            }
        }
        
        public static string RES_TOK_816 {
            get {
                return RC.GetStr("RES_TOK_816");
            }
        }
        
        public static string RES_TOK_8160 {
            get {
                return RC.GetStr("RES_TOK_8160");
            }
        }
        
        public static string RES_TOK_8161 {
            get {
                return RC.GetStr("RES_TOK_8161");
            }
        }
        
        public static string RES_TOK_8162 {
            get {
                return RC.GetStr("RES_TOK_8162");
            }
        }
        
        public static string RES_TOK_8163 {
            get {
                return RC.GetStr("RES_TOK_8163");
            }
        }
        
        public static string RES_TOK_8164 {
            get {
                return RC.GetStr("RES_TOK_8164");
            }
        }
        
        public static string RES_TOK_8165 {
            get {
                return RC.GetStr("RES_TOK_8165");
            }
        }
        
        public static string RES_TOK_8166 {
            get {
                return RC.GetStr("RES_TOK_8166");
            }
        }
        
        public static string RES_TOK_8167 {
            get {
                return RC.GetStr("RES_TOK_8167");
            }
        }
        
        public static string RES_TOK_8168 {
            get {
                return RC.GetStr("RES_TOK_8168");
            }
        }
        
        public static string RES_TOK_8169 {
            get {
                return RC.GetStr("RES_TOK_8169");
            }
        }
        
        public static string RES_TOK_817 {
            get {
                return RC.GetStr("RES_TOK_817");
            }
        }
        
        public static string RES_TOK_8170 {
            get {
                return RC.GetStr("RES_TOK_8170");
            }
        }
        
        public static string RES_TOK_8171 {
            get {
                return RC.GetStr("RES_TOK_8171");
            }
        }
        
        public static string RES_TOK_8172 {
            get {
                return RC.GetStr("RES_TOK_8172");
            }
        }
        
        public static string RES_TOK_8173 {
            get {
                return RC.GetStr("RES_TOK_8173");
            }
        }
        
        public static string RES_TOK_8174 {
            get {
                return RC.GetStr("RES_TOK_8174");
            }
        }
        
        public static string RES_TOK_8175 {
            get {
                return RC.GetStr("RES_TOK_8175");
            }
        }
        
        public static string RES_TOK_8176 {
            get {
                return RC.GetStr("RES_TOK_8176");
            }
        }
        
        public static string RES_TOK_8177 {
            get {
                return RC.GetStr("RES_TOK_8177");
            }
        }
        
        public static string RES_TOK_8178 {
            get {
                return RC.GetStr("RES_TOK_8178");
            }
        }
        
        public static string RES_TOK_8179 {
            get {
                return RC.GetStr("RES_TOK_8179");
            }
        }
        
        public static string RES_TOK_818 {
            get {
                return RC.GetStr("RES_TOK_818");
            }
        }

        public static string RES_TOK_8180 {
            get {
                return RC.GetStr("RES_TOK_8180");
            }
        }
        
        public static string RES_TOK_8181 {
            get {
                return RC.GetStr("RES_TOK_8181");
            }
        }
        
        public static string RES_TOK_8182 {
            get {
                return RC.GetStr("RES_TOK_8182");
            }
        }
        
        public static string RES_TOK_8183 {
            get {
                return RC.GetStr("RES_TOK_8183");
            }
        }
        
        public static string RES_TOK_8184 {
            get {
                return RC.GetStr("RES_TOK_8184");
            }
        }
        
        public static string RES_TOK_8185 {
            get {
                return RC.GetStr("RES_TOK_8185");
            }
        }
        
        public static string RES_TOK_8186 {
            get {
                return RC.GetStr("RES_TOK_8186");
            }
        }
        
        public static string RES_TOK_8187 {
            get {
                return RC.GetStr("RES_TOK_8187");
            }
        }
        
        public static string RES_TOK_8188 {
            get {
                return RC.GetStr("RES_TOK_8188");
            }
        }
        
        public static string RES_TOK_8189 {
            get {
                return RC.GetStr("RES_TOK_8189");
            }
        }
        
        public static string RES_TOK_819 {
            get {
                return RC.GetStr("RES_TOK_819");
            }
        }
        
        public static string RES_TOK_8190 {
            get {
                return RC.GetStr("RES_TOK_8190");
            }
        }

        public static string RES_TOK_8191 {
            get {
                return RC.GetStr("RES_TOK_8191");
            }
        }

        public static string RES_TOK_8192 {
            get {
                return RC.GetStr("RES_TOK_8192");
            }
        }

        public static string RES_TOK_8193 {
            get {
                return RC.GetStr("RES_TOK_8193");
            }
        }

        public static string RES_TOK_8194 {
            get {
                return RC.GetStr("RES_TOK_8194");
            }
        }

        public static string RES_TOK_8195 {
            get {
                return RC.GetStr("RES_TOK_8195");
            }
        }
        
        public static string RES_TOK_8196 {
            get {
                return RC.GetStr("RES_TOK_8196");
            }
        }
        
        public static string RES_TOK_8197 {
            get {
                return RC.GetStr("RES_TOK_8197");
            }
        }
        
        public static string RES_TOK_8198 {
            get {
                return RC.GetStr("RES_TOK_8198");
            }
        }
        
        public static string RES_TOK_8199 {
            get {
                return RC.GetStr("RES_TOK_8199");
            }
        }
        
        /// <summary>
        /// RES_TOK_82 follows RES_TOK_8199 and RES_TOK_819 because its second digit '2' is greater
        /// than '1'. It precedes RES_TOK_820 and RES_TOK_8200, which both extend it as a prefix.
        /// </summary>
        public static string RES_TOK_82 {
            get {
                return RC.GetStr("RES_TOK_82");
            }
        }

        /// <summary>
        /// The order continues 82, 820, 8200. Each longer name sorts after the shorter one it
        /// begins with.
        /// </summary>
        public static string RES_TOK_820 {
            get {
                return RC.GetStr("RES_TOK_820");
            }
        }

        public static string RES_TOK_8200 {
            get {
                return RC.GetStr("RES_TOK_8200");
            }
        }

        public static string RES_TOK_8201 {
            get {
                return RC.GetStr("RES_TOK_8201");
            }
        }
        
        public static string RES_TOK_8202 {
            get {
                return RC.GetStr("RES_TOK_8202");
            }
        }
        
        public static string RES_TOK_8203 {
            get {
                return RC.GetStr("RES_TOK_8203");
            }
        }
        
        public static string RES_TOK_8204 {
            get {
                return RC.GetStr("RES_TOK_8204");
            }
        }
        
        public static string RES_TOK_8205 {
            get {
                return RC.GetStr("RES_TOK_8205");
            }
        }
        
        public static string RES_TOK_8206 {
            get {
                return RC.GetStr("RES_TOK_8206");
            }
        }
        
        public static string RES_TOK_8207 {
            get {
                return RC.GetStr("RES_TOK_8207");
            }
        }
        
        public static string RES_TOK_8208 {
            get {
                return RC.GetStr("RES_TOK_8208");
            }
        }
        
        public static string RES_TOK_8209 {
            get {
                return RC.GetStr("RES_TOK_8209");
            }
        }
        
        public static string RES_TOK_821 {
            get {
                return RC.GetStr("RES_TOK_821");
            }
        }
        
        public static string RES_TOK_8210 {
            get {
                return RC.GetStr("RES_TOK_8210");
            }
        }
        
        public static string RES_TOK_8211 {
            get {
                return RC.GetStr("RES_TOK_8211");
            }
        }
        
        public static string RES_TOK_8212 {
            get {
                return RC.GetStr("RES_TOK_8212");
            }
        }
        
        public static string RES_TOK_8213 {
            get {
                return RC.GetStr("RES_TOK_8213");
            }
        }
        
        public static string RES_TOK_8214 {
            get {
                return RC.GetStr("RES_TOK_8214");
            }
        }
        
        public static string RES_TOK_8215 {
            get {
                return RC.GetStr("RES_TOK_8215");
            }
        }
        
        public static string RES_TOK_8216 {
            get {
                return RC.GetStr("RES_TOK_8216");
            }
        }
        
        public static string RES_TOK_8217 {
            get {
                return RC.GetStr("RES_TOK_8217");
            }
        }

        public static string RES_TOK_8218 {
            get {
                return RC.GetStr("RES_TOK_8218");
            }
        }

        public static string RES_TOK_8219 {
            get {
                return RC.GetStr("RES_TOK_8219");
            }
        }
        
        public static string RES_TOK_822 {
            get {
                return RC.GetStr("RES_TOK_822");
            }
        }
        
        public static string RES_TOK_8220 {
            get {
                return RC.GetStr("RES_TOK_8220");
            }
        }
        
        public static string RES_TOK_8221 {
            get {
                return RC.GetStr("RES_TOK_8221");
            }
        }
        
        public static string RES_TOK_8222 {
            get {
                return RC.GetStr("RES_TOK_8222");
            }
        }
        
        public static string RES_TOK_8223 {
            get {
                return RC.GetStr("RES_TOK_8223");
            }
        }
        
        public static string RES_TOK_8224 {
            get {
                return RC.GetStr("RES_TOK_8224");
            }
        }
        
        public static string RES_TOK_8225 {
            get {
                return RC.GetStr("RES_TOK_8225");
            }
        }
        
        public static string RES_TOK_8226 {
            get {
                return RC.GetStr("RES_TOK_8226");
            }
        }
        
        public static string RES_TOK_8227 {
            get {
                return RC.GetStr("RES_TOK_8227");
            }
        }
        
        public static string RES_TOK_8228 {
            get {
                return RC.GetStr("RES_TOK_8228");
            }
        }
        
        public static string RES_TOK_8229 {
            get {
                return RC.GetStr("RES_TOK_8229");
            }
        }
        
        public static string RES_TOK_823 {
            get {
                return RC.GetStr("RES_TOK_823");
            }
        }
        
        public static string RES_TOK_8230 {
            get {
                return RC.GetStr("RES_TOK_8230");
            }
        }
        
        public static string RES_TOK_8231 {
            get {
                return RC.GetStr("RES_TOK_8231");
            }
        }
        
        public static string RES_TOK_8232 {
            get {
                return RC.GetStr("RES_TOK_8232");
            }
        }
        
        public static string RES_TOK_8233 {
            get {
                return RC.GetStr("RES_TOK_8233");
            }
        }
        
        public static string RES_TOK_8234 {
            get {
                return RC.GetStr("RES_TOK_8234");
            }
        }
        
        public static string RES_TOK_8235 {
            get {
                return RC.GetStr("RES_TOK_8235");
            }
        }
        
        public static string RES_TOK_8236 {
            get {
                return RC.GetStr("RES_TOK_8236");
            }
        }
        
        public static string RES_TOK_8237 {
            get {
                return RC.GetStr("RES_TOK_8237");
            }
        }
        
        public static string RES_TOK_8238 {
            get {
                return RC.GetStr("RES_TOK_8238");
            }
        }
        
        public static string RES_TOK_8239 {
            get {
                return RC.GetStr("RES_TOK_8239");
            }
        }
        
        public static string RES_TOK_824 {
            get {
                return RC.GetStr("RES_TOK_824");
            }
        }
        
        public static string RES_TOK_8240 {
            get {
                return RC.GetStr("RES_TOK_8240");
            }
        }
        
        public static string RES_TOK_8241 {
            get {
                return RC.GetStr("RES_TOK_8241");
            }
        }
        
        public static string RES_TOK_8242 {
            get {
                return RC.GetStr("RES_TOK_8242");
            }
        }
        
        public static string RES_TOK_8243 {
            get {
                return RC.GetStr("RES_TOK_8243");
            }
        }
        
        public static string RES_TOK_8244 {
            get {
                return RC.GetStr("RES_TOK_8244");
            }
        }
        
        public static string RES_TOK_8245 {
            get {
                return RC.GetStr("RES_TOK_8245");
            }
        }
        
        public static string RES_TOK_8246 {
            get {
                return RC.GetStr("RES_TOK_8246");
            }
        }
        
        public static string RES_TOK_8247 {
            get {
                return RC.GetStr("RES_TOK_8247");
            }
        }
        
        public static string RES_TOK_8248 {
            get {
                return RC.GetStr("RES_TOK_8248");
            }
        }
        
        public static string RES_TOK_8249 {
            get {
                return RC.GetStr("RES_TOK_8249");
            }
        }
        
        public static string RES_TOK_825 {
            get {
                return RC.GetStr("RES_TOK_825");
            }
        }
        
        public static string RES_TOK_8250 {
            get {
                return RC.GetStr("RES_TOK_8250");
            }
        }
        
        public static string RES_TOK_8251 {
            get {
                return RC.GetStr("RES_TOK_8251");
            }
        }

        /// <summary>
        /// The key literal is a compile-time constant. A typo in it is not caught by the compiler
        /// and only shows up in what RC.GetStr returns for the misspelled key.
        /// </summary>
        public static string RES_TOK_8252 {
            get {
                return RC.GetStr("RES_TOK_8252");
            }
        }

        public static string RES_TOK_8253 {
            get {
                return RC.GetStr("RES_TOK_8253");
            }
        }

        public static string RES_TOK_8254 {
            get {
                return RC.GetStr("RES_TOK_8254");
            }
        }
        
        public static string RES_TOK_8255 {
            get {
                return RC.GetStr("RES_TOK_8255");
            }
        }
        
        public static string RES_TOK_8256 {
            get {
                return RC.GetStr("RES_TOK_8256");
            }
        }
        
        public static string RES_TOK_8257 {
            get {
                return RC.GetStr("RES_TOK_8257");
            }
        }
        
        public static string RES_TOK_8258 {
            get {
                return RC.GetStr("RES_TOK_8258");
            }
        }
        
        public static string RES_TOK_8259 {
            get {
                return RC.GetStr("RES_TOK_8259");
            }
        }
        
        public static string RES_TOK_826 {
            get {
                return RC.GetStr("RES_TOK_826");
            }
        }
        
        public static string RES_TOK_8260 {
            get {
                return RC.GetStr("RES_TOK_8260");
            }
        }
        
        public static string RES_TOK_8261 {
            get {
                return RC.GetStr("RES_TOK_8261");
            }
        }
        
        public static string RES_TOK_8262 {
            get {
                return RC.GetStr("RES_TOK_8262");
            }
        }
        
        public static string RES_TOK_8263 {
            get {
                return RC.GetStr("RES_TOK_8263");
            }
        }
        
        public static string RES_TOK_8264 {
            get {
                return RC.GetStr("RES_TOK_8264");
            }
        }
        
        public static string RES_TOK_8265 {
            get {
                return RC.GetStr("RES_TOK_8265");
            }
        }
        
        public static string RES_TOK_8266 {
            get {
                return RC.GetStr("RES_TOK_8266");
            }
        }
        
        public static string RES_TOK_8267 {
            get {
                return RC.GetStr("RES_TOK_8267");
            }
        }
        
        public static string RES_TOK_8268 {
            get {
                return RC.GetStr("RES_TOK_8268");
            }
        }
        
        public static string RES_TOK_8269 {
            get {
                return RC.GetStr("RES_TOK_8269");
            }
        }
        
        /// <summary>
        /// RES_TOK_827 precedes RES_TOK_8270 by the prefix rule and follows RES_TOK_8269 because
        /// its third digit '7' beats '6'.
        /// </summary>
        public static string RES_TOK_827 {
            get {
                return RC.GetStr("RES_TOK_827");
            }
        }
        
        public static string RES_TOK_8270 {
            get {
                return RC.GetStr("RES_TOK_8270");
            }
        }
        
        public static string RES_TOK_8271 {
            get {
                return RC.GetStr("RES_TOK_8271");
            }
        }
        
        public static string RES_TOK_8272 {
            get {
                return RC.GetStr("RES_TOK_8272");
            }
        }
    }
}
#pragma warning restore 1591
