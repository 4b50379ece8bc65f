// Stand-ins for the Boo and UnityScript runtimes that the converted scripts call.
using System;
using System.Globalization;

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        // Joins its two operands as text.
        public static string op_Addition(string a, string b) => a + b;
        public static string op_Addition(object a, string b) => Convert.ToString(a, CultureInfo.InvariantCulture) + b;
        public static string op_Addition(string a, object b) => a + Convert.ToString(b, CultureInfo.InvariantCulture);
    }
}

namespace UnityScript.Lang
{
    public static class UnityBuiltins
    {
        // Reads a whole number.
        public static int parseInt(string value) => int.Parse(value, CultureInfo.InvariantCulture);
    }
}
