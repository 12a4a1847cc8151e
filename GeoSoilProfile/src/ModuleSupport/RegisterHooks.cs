// The obfuscator's registration hook that these classes call on themselves: the stand-in has
// nothing to register.
namespace ModuleSupport
{
    internal partial class InitHooks
    {
        internal static void Register(object instance)
        {
        }
    }
}

namespace TokenSupport
{
    internal partial class TokenResolver
    {
        internal static void Register(object instance)
        {
        }
    }
}

namespace AttributeSupport
{
    internal sealed partial class MarkerAttribute
    {
        internal static void Register(object instance)
        {
        }
    }
}
