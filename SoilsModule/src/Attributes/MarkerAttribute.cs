/*
 * Defines an attribute that can be placed many times on nearly any kind of target but is not
 * inherited. It carries three boolean flags that start as true and can be changed through named
 * properties. The constructor calls StartupHook.Initialize first, then sets the flags, and only
 * then passes the finished instance to the statically imported hook.
 */
using static ObfuscatorRuntime.BIMCommonUtilsHooks;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Runtime.CompilerServices;
using SoilsModule.Runtime;

namespace SoilsModule.Attributes
{
    [System.AttributeUsage(System.AttributeTargets.Assembly | System.AttributeTargets.Class | System.AttributeTargets.Struct | System.AttributeTargets.Enum | System.AttributeTargets.Method | System.AttributeTargets.Property | System.AttributeTargets.Field | System.AttributeTargets.Event | System.AttributeTargets.Interface | System.AttributeTargets.Parameter | System.AttributeTargets.Delegate, AllowMultiple = true, Inherited = false)]
    [ComVisible(true)]
    internal sealed partial class MarkerAttribute : System.Attribute
    {
        private bool first;
        private bool second;
        private bool third;

        /// <summary>
        /// Because every flag starts as true, using the attribute with no named arguments leaves
        /// all three switched on.
        /// </summary>
        public MarkerAttribute()
        {
            StartupHook.Initialize();
            first = true;
            second = true;
            third = true;
            // This runs after the fields are assigned, so the hook sees the instance with its
            // defaults already set.
            AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL((object)this);
        }

        public bool First
        {
            get { return first; }
            set { first = value; }
        }

        public bool Second
        {
            get { return second; }
            set { second = value; }
        }

        public bool Third
        {
            get { return third; }
            set { third = value; }
        }
    }
}
