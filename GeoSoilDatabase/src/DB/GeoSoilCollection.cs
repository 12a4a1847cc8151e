/*
 * An observable list of soil entities that raises change notices for bound views; its constructor
 * passes the new collection to InitializeItems.
 */
using GeoSoilDatabase.DB;
using GeoSoilDatabase.DB.Norm;
using System.Collections.ObjectModel;
using System.Data.Objects;
using System.Data.Objects.DataClasses;
using static ObfuscatorRuntime.Hooks;
using System.Runtime.CompilerServices;

namespace GeoSoilDatabase.DB
{
	public partial class GeoSoilCollection : ObservableCollection<GeoSoilEntity>
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public GeoSoilCollection()
		{
			// The obfuscator's construction hook; the catalogue fills the collection.
			InitializeItems(this);
		}
	}
}
