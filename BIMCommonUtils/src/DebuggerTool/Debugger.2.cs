/*
 * A static front end routes parameter and section records into one shared DebuggerTool built from
 * a file name. Until Initialize has run, every save or section call is silently skipped, so
 * callers need no setup checks of their own.
 */
using System.Runtime.CompilerServices;

namespace BIMCommonUtils.DebuggerTool
{
    public static class Debugger
    {
        /// <summary>
        /// Shared by all calls; it stays null until Initialize runs.
        /// </summary>
        private static DebuggerTool debuggerTool;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Initialize(string fileName)
        {
            // A second call replaces the instance, so later records go to the new tool and the old
            // one is no longer referenced here.
            Debugger.debuggerTool = new DebuggerTool(fileName);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SaveParameterToRoot(string parameterName, string parameterValue, string internalId, DebuggerTool.DescendantComparsionMethod compareDescendants)
        {
            // With no tool yet, the parameter is dropped and no error is raised.
            if (Debugger.debuggerTool == null)
            {
                return;
            }
            Debugger.debuggerTool.SaveParameterToRoot(parameterName, parameterValue, internalId, compareDescendants);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void CreateSection(string sectionName, string internalId, DebuggerTool.DescendantComparsionMethod compareDescendants)
        {
            if (Debugger.debuggerTool != null)
            {
                // The overload without a parent passes string.Empty as the parent section.
                Debugger.debuggerTool.CreateNewSection(sectionName, string.Empty, internalId, compareDescendants);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void CreateSection(string sectionName, string parentSection, string internalId, DebuggerTool.DescendantComparsionMethod compareDescendants)
        {
            if (Debugger.debuggerTool != null)
            {
                Debugger.debuggerTool.CreateNewSection(sectionName, parentSection, internalId, compareDescendants);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SaveParameterToSection(string sectionName, string parameterName, string parameterValue, string internalId, DebuggerTool.DescendantComparsionMethod compareDescendants)
        {
            if (Debugger.debuggerTool == null)
            {
                return;
            }
            // The section name is forwarded as given and is not checked here.
            Debugger.debuggerTool.SaveParameterToSection(sectionName, parameterName, parameterValue, internalId, compareDescendants);
        }
    }
}
