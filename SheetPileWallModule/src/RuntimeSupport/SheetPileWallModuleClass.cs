/*
 * Holds assembly metadata and runtime helpers. TokenResolver's static constructor first calls
 * RuntimeInitializer.Initialize, then stores the handle of the first module of its own assembly in
 * a shared static field. GetTypeHandle and GetFieldHandle use that handle to turn metadata tokens
 * into runtime handles. Initialize and Log have empty bodies, so the calls that reach them have no
 * effect here. MarkerAttribute only stores three boolean flags behind getter and setter pairs.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
[assembly: AssemblyTitle("")]
[assembly: AssemblyCompany("")]
[assembly: AssemblyConfiguration("")]
[assembly: AssemblyFileVersion("1.0.0.0")]
[assembly: AssemblyProduct("")]
[assembly: AssemblyCopyright("Copyright © 2013")]
[assembly: AssemblyVersion("1.0.0.0")]
namespace RuntimeSupport
{
	internal class RuntimeInitializer
	{
		private static bool initialized;
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void Initialize()
		{
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void Log(string message)
		{
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public RuntimeInitializer()
		{
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		static RuntimeInitializer()
		{
		}
	}
}
namespace RuntimeHandles
{
	internal partial class TokenResolver
	{
		/// <summary>
		/// Shared by every token lookup and set once by the static constructor, which the runtime
		/// runs before either lookup method executes.
		/// </summary>
		internal static ModuleHandle moduleHandle;
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static RuntimeTypeHandle GetTypeHandle(int token)
		{
			// The token is resolved only against this one module, so it must come from this
			// module's metadata.
			return moduleHandle.GetRuntimeTypeHandleFromMetadataToken(token);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static RuntimeFieldHandle GetFieldHandle(int token)
		{
			return moduleHandle.GetRuntimeFieldHandleFromMetadataToken(token);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TokenResolver()
		{
			EnsureInitialized();
			EnsureInitialized(this);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		static TokenResolver()
		{
			EnsureInitialized();
			// GetModules returns Module[] typed as object. The cast to object[] works because
			// arrays of reference types are covariant. Element 0 is taken, so the handle is that
			// of the first module returned.
			moduleHandle = ((Module)((object[])GetModules(typeof(TokenResolver).Assembly))[0]).ModuleHandle;
		}
		internal static bool AlwaysTrue()
		{
			return true;
		}
		internal static bool AlwaysFalse()
		{
			return false;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void EnsureInitialized()
		{
			RuntimeSupport.RuntimeInitializer.Initialize();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetModules(object assembly)
		{
			// The argument is typed as object and is cast back, so anything other than an Assembly
			// throws InvalidCastException.
			return ((Assembly)assembly).GetModules();
		}
	}
}
namespace RuntimeAttributes
{
	/// <summary>
	/// AllowMultiple lets the attribute appear several times on one target. Inherited = false keeps
	/// it off derived types.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Event | AttributeTargets.Interface | AttributeTargets.Parameter | AttributeTargets.Delegate | AttributeTargets.Assembly, AllowMultiple = true, Inherited = false)]
	[ComVisible(true)]
	internal sealed class MarkerAttribute : Attribute
	{
		/// <summary>
		/// Like the other two flags, this keeps its default of false until its setter is called.
		/// </summary>
		private bool firstFlag;
		private bool secondFlag;
		private bool thirdFlag;
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool GetFirstFlag()
		{
			return this.firstFlag;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetFirstFlag(bool value)
		{
			this.firstFlag = value;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool GetSecondFlag()
		{
			return this.secondFlag;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetSecondFlag(bool value)
		{
			this.secondFlag = value;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool GetThirdFlag()
		{
			return this.thirdFlag;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetThirdFlag(bool value)
		{
			this.thirdFlag = value;
		}
		internal static bool AlwaysTrue()
		{
			return true;
		}
		internal static bool AlwaysFalse()
		{
			return false;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void EnsureInitialized()
		{
			RuntimeSupport.RuntimeInitializer.Initialize();
		}
	}
}
