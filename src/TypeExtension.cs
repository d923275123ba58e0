/*
 * Adds an IsSimpleType check that treats primitives, string, char, Guid, date types, byte arrays
 * and enums as simple, and also their nullable forms.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

internal static class TypeExtension
{
    /// <summary>
    /// Returns true if the type is what we define as a "simple type".
    /// </summary>
    public static bool IsSimpleType(this Type type)
    {
        // Unwraps nullable types first, so int? is checked as int.
        type = Nullable.GetUnderlyingType(type) ?? type;

        // The list is built again on each call and matches exact types only. Enums pass through
        // the separate IsEnum test.
        return
            new List<Type>
            {
            typeof(byte),
            typeof(sbyte),
            typeof(short),
            typeof(ushort),
            typeof(int),
            typeof(uint),
            typeof(long),
            typeof(ulong),
            typeof(float),
            typeof(double),
            typeof(decimal),
            typeof(bool),
            typeof(string),
            typeof(char),
            typeof(Guid),
            typeof(DateTime),
            typeof(DateTimeOffset),
            typeof(byte[])
            }.Contains(type)
            || type.GetTypeInfo().IsEnum;
    }
}
