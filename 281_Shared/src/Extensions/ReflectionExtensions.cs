/*
 * Finds extension methods by reflection. GetExtensionMethods scans the types of a given assembly
 * for static methods carrying the compiler's extension attribute whose first parameter is exactly
 * the given type. Both GetExtensionMethod overloads filter that sequence by name, and the second
 * overload also filters by the types of the remaining parameters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Shared.Extensions
{
    public static class ReflectionExtensions
    {
        public static IEnumerable<MethodInfo> GetExtensionMethods(this Type type, Assembly assembly)
        {
            // Only non-generic, non-nested types are scanned, since C# allows extension methods
            // only in such classes. The first-parameter test is an exact type comparison, so
            // methods that extend a base class or interface of the type are not found.
            return
                from t in assembly.GetTypes()
                where !t.IsGenericType && !t.IsNested
                from m in t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
                where m.IsDefined(typeof(System.Runtime.CompilerServices.ExtensionAttribute), false)
                where m.GetParameters()[0].ParameterType == type
                select m;
        }

        public static MethodInfo GetExtensionMethod(this Type type, Assembly assembly, string name)
        {
              // Returns the first match in the order GetTypes and GetMethods yield them, or null
              // when no method has that name. Overloads sharing the name are not told apart.
              return type.GetExtensionMethods(assembly).FirstOrDefault(m => m.Name == name);
        }

        public static MethodInfo GetExtensionMethod(this Type type, Assembly assembly, string name, Type[] parameterTypes)
        {
            MethodInfo result = null;

            // Candidates need one more parameter than parameterTypes has, because the extended
            // instance is parameter zero; for example, two requested types keep only
            // three-parameter methods. The result stays null when no candidate survives.
            List<MethodInfo> methods = type.GetExtensionMethods(assembly).Where(m => m.Name == name && m.GetParameters().Count() == (parameterTypes.Length + 1)).ToList();
            // A single candidate is returned without comparing its parameter types; the types are
            // compared position by position only when several candidates remain.
            if (methods.Count() == 1)
            {
                result = methods.First();
            }
            else
            {
                foreach (MethodInfo method in methods)
                {
                    ParameterInfo[] parameters = method.GetParameters();
                    bool allParametersMatch = true;
                    // Requested type index maps to parameter index + 1, which skips the extended
                    // instance. With an empty parameterTypes the loop never runs, so the first
                    // candidate wins.
                    for (byte index = 0; index < parameterTypes.Length; index++)
                    {
                        allParametersMatch = true;
                        if (parameters[index + 1].ParameterType != parameterTypes[index])
                        {
                            allParametersMatch = false;
                            break;
                        }
                    }
                    if (allParametersMatch)
                    {
                        result = method;
                        break;
                    }
                }
            }
            return result;
        }
    }
}
