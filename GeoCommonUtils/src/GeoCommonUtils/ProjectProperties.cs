/*
 * Keeps the current project's settings in one shared instance, created on first use through
 * GetThis and otherwise changed through its properties or CopySelected. Custom serialization
 * writes and reads only the working language, the printout language and the metric structure
 * dimension flag, so every other setting is left out of a saved stream. Reading one back also
 * switches the culture used by the resource manager to the restored working language. A
 * deserialized object does not become the shared instance; its values reach it only when passed to
 * CopySelected.
 */
using System;
using System.Runtime.Serialization;

namespace GeoCommonUtils
{
	#region Class ProjectProperties
	[Serializable()]
	public class ProjectProperties : ISerializable
	{
		#region Instances & Instants & Readonly
		[OptionalField]
		private static ProjectProperties thisInstance = null;
		#endregion

		#region Attributes
		
		[OptionalField]
		private string projectName = String.Empty;
		[OptionalField]
		private bool isTrial = false;
		[OptionalField]
		private string elementName = String.Empty;
		[OptionalField]
		private string description = String.Empty;
		[OptionalField]
		private string workingLanguage = "en-US";
		[OptionalField]
		private string printoutLanguage = "en-US";
		[OptionalField]
		private string regionalSettings = "en-US";
		[OptionalField]
		private bool isMetricAsDefault;
		[OptionalField]
		private bool isMetricStructureDimension;
		[OptionalField]
		private string fileNameWithPath = String.Empty;
		[OptionalField]
		private GeoCommonUtils.Enum.ContextApplicationEnum contextApplication;

		#endregion

		#region Constructor & Destructor
		/// <summary>
		/// Constructor
		/// </summary>
		private ProjectProperties()
		{
		}		
		/// <summary>
		/// Called by the formatter on deserialization; the three key names must match those written
		/// in GetObjectData, or GetValue fails.
		/// </summary>
		private ProjectProperties(SerializationInfo info, StreamingContext ctxt)
		{
			WorkingLanguage = (string)info.GetValue("_workingLanguage", typeof(string));
			PrintoutLanguage = (string)info.GetValue("_printoutLanguage", typeof(string));
			IsMetricStructureDimension = (bool)info.GetValue("_isMetricStructureDimension", typeof(bool));

			// Applies the restored working language to the resource manager, so text looked up
			// after loading follows it; a name that is not a valid culture makes the CultureInfo
			// constructor throw.
			BIMCommonUtils.Resources.CultureInfoResourceManager.CultureInfo = new System.Globalization.CultureInfo(WorkingLanguage);
			return;
		}
		#endregion

		#region Properties
		/// <summary>
		/// Creates the instance on first access and returns that same object on every later access.
		/// </summary>
		public static ProjectProperties GetThis
		{
			get
			{
				if (thisInstance == null)
				{
					thisInstance = new ProjectProperties();
				}
				return thisInstance;
			}
		}
		/// <summary>
		/// Writes into the shared instance, not into this object, so GetThis must have been called
		/// first or thisInstance is still null; IsTrial and ContextApplication are not copied.
		/// </summary>
		public void CopySelected(ProjectProperties projectProperties)
		{
			thisInstance.Description = projectProperties.Description;
			thisInstance.FileNameWithPath = projectProperties.FileNameWithPath;
			thisInstance.IsMetricAsDefault = projectProperties.IsMetricAsDefault;
			thisInstance.IsMetricStructureDimension = projectProperties.IsMetricStructureDimension;
			thisInstance.PrintoutLanguage = projectProperties.PrintoutLanguage;
			thisInstance.ProjectName = projectProperties.ProjectName;
			thisInstance.ElementName = projectProperties.ProjectName;
			thisInstance.RegionalSettings = projectProperties.RegionalSettings;
			thisInstance.WorkingLanguage = projectProperties.WorkingLanguage;
			return;
		}
		public string ProjectName
		{
			get { return projectName; }
			set { projectName = value; }
		}
		public bool IsTrial
		{
			get { return isTrial; }
			set { isTrial = value; }
		}
		public string ElementName
		{
			get { return elementName; }
			set { elementName = value; }
		}
		public string Description
		{
			get { return description; }
			set { description = value; }
		}
		public string WorkingLanguage
		{
			get { return workingLanguage; }
			set { workingLanguage = value; }
		}
		public string PrintoutLanguage
		{
			get { return printoutLanguage; }
			set { printoutLanguage = value; }
		}
		public string RegionalSettings
		{
			get { return regionalSettings; }
			set { regionalSettings = value; }
		}
		public bool IsMetricAsDefault
		{
			get { return isMetricAsDefault; }
			set { isMetricAsDefault = value; }
		}
		public bool IsMetricStructureDimension
		{
			get { return isMetricStructureDimension; }
			set { isMetricStructureDimension = value; }
		}
		public string FileNameWithPath
		{
			get { return fileNameWithPath; }
			set { fileNameWithPath = value; }
		}
		public GeoCommonUtils.Enum.ContextApplicationEnum ContextApplication
		{
			get { return contextApplication; }
			set { contextApplication = value; }
		}
		#endregion

		#region Method
		/// <summary>
		/// Writes only these three values; the keys are the ones the deserializing constructor
		/// reads back.
		/// </summary>
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("_workingLanguage", WorkingLanguage);
			info.AddValue("_printoutLanguage", PrintoutLanguage);
			info.AddValue("_isMetricStructureDimension", IsMetricStructureDimension);
			return;
		}
		#endregion
	}
	#endregion
}
