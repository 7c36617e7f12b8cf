// Stand-in for the obfuscator's runtime, which lived inside the program: its start-up hook, its
// text lookup and its type-token lookup. The table behind the text lookup is hidden and is not
// rebuilt: each id's number is its text. The type tokens belong to the original build's metadata,
// so every token resolves to the Properties resources, which serve all three forms.
using System;

namespace AppHost
{
    internal static class Bootstrapper
    {
        /// <summary>
        /// Nothing has to be prepared here.
        /// </summary>
        internal static void Initialize()
        {
        }
    }
}

namespace Localization
{
    internal static class ResourceLookup
    {
        internal static string GetString(int id)
        {
            return id.ToString();
        }
    }
}

namespace k
{
    internal static class TypeHandleResolver
    {
        internal static RuntimeTypeHandle Resolve(int token)
        {
            return typeof(Easy_Convert.Properties.Resources).TypeHandle;
        }
    }
}
