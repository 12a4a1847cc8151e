/*
 * Declares one static string-to-int map with no initializer, so it reads as null until assigned.
 */
using System.Collections.Generic;

internal class StringSwitchTable
{
  internal static Dictionary<string, int> map;
}
