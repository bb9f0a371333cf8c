using System.Collections.Generic;

namespace Melvedor
{
    /// <summary>
    /// Lookup tables of string switches; Option.BuildControl fills ControlTypeCases, the control
    /// type names and their case numbers, on first use.
    /// </summary>
    internal static class StringSwitchTables
    {
        public static Dictionary<string, int> ControlTypeCases;
    }
}
