/*
 * Five value kinds with explicit numbers, where String is 0 and so is the default.
 */
using System;

namespace Norvovik.Izvestaji.Model
{
public enum DataType { String = 0, Number = 1, DateTime = 2, Currency = 3, Boolean = 4 };
}
