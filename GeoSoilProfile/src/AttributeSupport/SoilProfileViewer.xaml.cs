/*
 * Defines an internal attribute for assemblies, types, members and parameters that may appear
 * several times on one target and holds three boolean flags behind explicit get and set methods.
 * Its constructor calls the parameterless Register hook, which forwards to
 * ModuleSupport.InitHooks.EnsureInitialized, then sets all three flags to true and passes the new
 * instance to a Register overload. Two static helpers return constant true and false.
 */
using System;
using GeoSoilDatabase.DB;
using System.Windows;
using System.Windows.Controls;
using GeoSoilProfile.SoilViewer.Resource;
using System.Windows.Threading;
using GeoSoilProfile.Extensions.ExtensionBase;
using GeoSoilProfile.Extensions;

using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace AttributeSupport
{
    [AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Event | AttributeTargets.Interface | AttributeTargets.Parameter | AttributeTargets.Delegate, AllowMultiple = true, Inherited = false)]
    [ComVisibleAttribute(true)]
    internal sealed partial class MarkerAttribute : Attribute
    {
        // Fields
        private bool flagA;
        /// <summary>
        /// Like flagA, this starts false and stays false only until the constructor body runs.
        /// </summary>
        private bool flagB;
        private bool flagC;

        /// <summary>
        /// Methods marked SpecialName act as the flag accessors, so the flag values are read and
        /// written only through these calls.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public bool GetFlagA()
        {
            return flagA;
        }

        /// <summary>
        /// Setters store the value with no check, so a caller can clear a flag the constructor set.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public void SetFlagA(bool value)
        {
            flagA = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public bool GetFlagB()
        {
            return flagB;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public void SetFlagB(bool value)
        {
            flagB = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public bool GetFlagC()
        {
            return flagC;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public void SetFlagC(bool value)
        {
            flagC = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public MarkerAttribute()
        {
            // The hook runs before the three flags are set; the instance is registered only after
            // all three are true, so it is never registered half set.
            Register();
            // After these three lines every getter returns true until a setter changes it.
            flagA = true;
            flagB = true;
            flagC = true;
            Register((object)this);
        }

        /// <summary>
        /// Returns a constant and reads no state.
        /// </summary>
        internal static bool AlwaysTrue()
        {
            return true;
        }

        internal static bool AlwaysFalse()
        {
            return false;
        }

        /// <summary>
        /// NoInlining keeps this a real call in the constructor rather than folding it into the
        /// caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void Register()
        {
            // Called once per attribute construction, before any flag is set.
            ModuleSupport.InitHooks.EnsureInitialized();
        }
    }
}
