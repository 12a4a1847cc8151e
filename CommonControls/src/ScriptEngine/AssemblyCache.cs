/*
 * Static map from a string key to an Assembly, shared by all callers.
 */
using System.Collections.Generic;
using System.Reflection;

namespace CommonControls.ScriptEngine
{
	/// <summary>
	/// Compiled expression assemblies, keyed by their code.
	/// </summary>
	public static class AssemblyCache
	{
		private static readonly Dictionary<string, Assembly> cache = new Dictionary<string, Assembly>();

		public static bool ContainsKey(string key)
		{
			return cache.ContainsKey(key);
		}

		public static Assembly GetAssembly(string key)
		{
			// An unknown key throws KeyNotFoundException, so check ContainsKey first.
			return cache[key];
		}

		public static void Add(Assembly assembly, string key)
		{
			// Assigning through the indexer replaces an existing entry instead of throwing on a
			// duplicate key.
			cache[key] = assembly;
		}
	}
}
