using System;
using System.Runtime.CompilerServices;

namespace SheetPileWallClassModel
{
	/// <summary>
	/// Serializable because the metadata is written out with the project; renaming the private
	/// fields can break reading files saved earlier.
	/// </summary>
	[Serializable]
	public class ProjectMetadata
	{
		/// <summary>
		/// Backing fields for the five properties below, in order: project name, element name,
		/// comments, description, file path.
		/// </summary>
		private string string_0;

		private string string_1;

		private string string_2;

		private string string_3;

		private string string_4;

		/// <summary>
		/// Name of the project
		/// </summary>
		public string ProjectName
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return string_0;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				string_0 = value;
			}
		}

		/// <summary>
		/// Name of he sheet pile wall
		/// </summary>
		public string ElementName
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return string_1;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				string_1 = value;
			}
		}

		/// <summary>
		/// Comments
		/// </summary>
		public string Comments
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return string_2;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				string_2 = value;
			}
		}

		/// <summary>
		/// Description of the sheet pile wall
		/// </summary>
		public string Description
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return string_3;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				string_3 = value;
			}
		}

		/// <summary>
		/// File path on the disk
		/// </summary>
		public string FilePath
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return string_4;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				string_4 = value;
			}
		}
	}
}
