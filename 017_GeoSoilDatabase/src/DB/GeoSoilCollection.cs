using GeoSoilDatabase.DB;
using GeoSoilDatabase.DB.Norm;
using System.Collections.ObjectModel;
using System.Data.Objects;
using System.Data.Objects.DataClasses;
using System.Runtime.CompilerServices;

namespace GeoSoilDatabase.DB
{
	public partial class GeoSoilCollection : ObservableCollection<GeoSoilEntity>
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public GeoSoilCollection()
		{
			// Fills the collection from the database when it is constructed.
			InitializeItems(this);
		}
	}
}
