// Stand-in for the UnityScript runtime that the scripts call.
using System.Globalization;

namespace UnityScript.Lang
{
    public static class UnityBuiltins
    {
        // Reads a whole number.
        public static int parseInt(string value) => int.Parse(value, CultureInfo.InvariantCulture);
    }
}
