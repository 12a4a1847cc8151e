/*
 * Routes debug output through one shared DebuggerTool built from a file name, so callers anywhere
 * can record parameters and sections without holding an instance. Initialize must run first; until
 * then every other method returns without doing anything. Each forwarding method passes its
 * arguments unchanged, except the shorter CreateSection overload, which supplies an empty parent
 * name.
 */
using System;
using System.Runtime.CompilerServices;

namespace BIMCommonUtils.DebuggerTool
{
    public static class Debugger
    {
        /// <summary>
        /// Null until Initialize runs, and replaced on each later Initialize call.
        /// </summary>
        private static DebuggerTool _dt;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Initialize(String fileName)
        {
            // A second call discards the earlier tool, so later saves go only to the new one.
            _dt = new DebuggerTool(fileName);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SaveParameterToRoot(string parameterName, string parameterValue, string internalId, DebuggerTool.DescendantComparsionMethod compareDescendants)
        {
            // This check lets code call these methods even when Initialize was never called.
            if (_dt == null)
            {
                return;
            }
            _dt.SaveParameterToRoot(parameterName, parameterValue, internalId, compareDescendants);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void CreateSection(string sectionName, string internalId, DebuggerTool.DescendantComparsionMethod compareDescendants)
        {
            if (_dt == null)
            {
                return;
            }
            _dt.CreateNewSection(sectionName, string.Empty, internalId, compareDescendants);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void CreateSection(string sectionName, string parentSection, string internalId, DebuggerTool.DescendantComparsionMethod compareDescendants)
        {
            if (_dt == null)
            {
                return;
            }
            _dt.CreateNewSection(sectionName, parentSection, internalId, compareDescendants);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SaveParameterToSection(string sectionName, string parameterName, string parameterValue, string internalId, DebuggerTool.DescendantComparsionMethod compareDescendants)
        {
            if (_dt == null)
            {
                return;
            }
            _dt.SaveParameterToSection(sectionName, parameterName, parameterValue, internalId, compareDescendants);
        }
    }
}
