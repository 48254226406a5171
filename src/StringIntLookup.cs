/*
 * Holds one shared string-to-int map; it stays null until assigned.
 */
using System.Collections.Generic;
using System.Linq;

internal class StringIntLookup
{
    internal static Dictionary<string, int> Lookup;
}
