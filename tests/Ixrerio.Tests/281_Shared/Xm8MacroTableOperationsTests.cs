/*
 * Checks Xm8MacroTableOperations.RenameUserMacro and GetUserMacroDoc against an IXm8State built by
 * StateFake, a RealProxy whose IMacro calls read and write one dictionary of MacroDoc keyed by
 * code. Any member returning an interface yields another StateFake over the same dictionary, so
 * nested table lookups reach the same macros. The test then reads the dictionary directly to see
 * what the rename stored and removed.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;
using Shared.Xm8Operations;
using Xunit;
using IMessage = System.Runtime.Remoting.Messaging.IMessage;

namespace Ixrerio.Tests
{
    public class Xm8MacroTableOperationsTests
    {
        /// <summary>
        /// The program's state as the macro operations meet it: its tables hand out a Macro table that keeps the
        /// macros of the instance by code (as the desktop table does); everything else answers with defaults.
        /// </summary>
        internal sealed class StateFake : RealProxy
        {
            readonly Dictionary<string, MacroDoc> _macros;

            StateFake(Type type, Dictionary<string, MacroDoc> macros) : base(type) { _macros = macros; }

            /// <summary>
            /// Casts the transparent proxy to T. Every call on it arrives in Invoke.
            /// </summary>
            public static T Make<T>(Dictionary<string, MacroDoc> macros) => (T)new StateFake(typeof(T), macros).GetTransparentProxy();

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                var method = (System.Reflection.MethodInfo)call.MethodBase;
                var args = call.Args;
                var ret = method.ReturnType;
                // Besides the IMacro cases: a UserRecord return gets a new record, an interface
                // gets a nested proxy, a string gets empty, a value type gets its default, and any
                // other case stays null.
                object result = null;
                if (method.DeclaringType == typeof(IMacro) && method.Name == "Exists")
                    result = _macros.ContainsKey((string)args[0]);
                else if (method.DeclaringType == typeof(IMacro) && method.Name == "Get" && args[0] is string code)
                {
                    // Returns whether the code was found and writes the document, null when
                    // missing, into the out argument.
                    result = _macros.TryGetValue(code, out var doc);
                    args[1] = doc;
                }
                else if (method.DeclaringType == typeof(IMacro) && method.Name == "Add" && args[0] is MacroDoc added)
                {
                    // The out argument says whether the code was already taken. The call succeeds
                    // only for a new code, so an existing macro is never overwritten.
                    args[1] = _macros.ContainsKey(added.Code);
                    result = !(bool)args[1];
                    if ((bool)result)
                        _macros[added.Code] = added;
                }
                else if (method.DeclaringType == typeof(IMacro) && method.Name == "Delete")
                    result = _macros.Remove((string)args[0]);
                else if (ret == typeof(Core.Interface.ITables.UserRecord))
                    result = new Core.Interface.ITables.UserRecord();
                else if (ret.IsInterface)
                    result = new StateFake(ret, _macros).GetTransparentProxy();
                else if (ret == typeof(string))
                    result = string.Empty;
                else if (ret.IsValueType && ret != typeof(void))
                    result = Activator.CreateInstance(ret);
                // An out parameter's ParameterType is the by-ref type, so GetElementType gives the
                // value type, and an out value left null receives that type's default.
                var ps = method.GetParameters();
                for (int i = 0; i < ps.Length; i++)
                    if (ps[i].IsOut && args[i] == null && ps[i].ParameterType.GetElementType().IsValueType)
                        args[i] = Activator.CreateInstance(ps[i].ParameterType.GetElementType());
                return new ReturnMessage(result, args, args.Length, call.LogicalCallContext, call);
            }
        }

        [Fact]
        public void RenamingAUserMacroStoresItUnderAFreeCodeAndDropsTheOldOne()
        {
            var macros = new Dictionary<string, MacroDoc>
            {
                ["ROOF"] = new MacroDoc { Code = "ROOF", Desc = "Roof tear-off" },
            };
            var ops = new Xm8MacroTableOperations(StateFake.Make<IXm8State>(macros));

            var newCode = ops.RenameUserMacro("ROOF");

            // ROOF was taken and ROOF_1 was free, so the rename picks ROOF_1. The old entry is
            // removed, the description kept, and GetUserMacroDoc finds it under the new code.
            Assert.Equal("ROOF_1", newCode);
            Assert.False(macros.ContainsKey("ROOF"));
            Assert.Equal("Roof tear-off", macros["ROOF_1"].Desc);
            Assert.Equal("ROOF_1", ops.GetUserMacroDoc("ROOF_1").Code);
        }
    }
}
