/*
 * Re-derives a GeoSoilEntity's related parameters through NormParameter when one of its properties
 * changes, choosing the update by the changed property's name. Senders that are not GeoSoilEntity,
 * and other property names, change nothing.
 */
using GeoSoilDatabase.DB.Norm;

namespace GeoSoilDatabase.DB
{
    public static class ModifyParametersDBPropertyChanged
    {
        public static void ModifyParam(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // All four locals hold the same sender reference, so every branch works on one entity
            // object.
            GeoSoilEntity CrrEntity = (sender as GeoSoilEntity);
            GeoSoilEntity CrrEntityIL = (sender as GeoSoilEntity);
            GeoSoilEntity OldEntity = (sender as GeoSoilEntity);
            GeoSoilEntity OlderEntity = (sender as GeoSoilEntity);
            if (e.PropertyName == "G_Name" && CrrEntity != null)
            {
                // Looks up an entity matching the new name under the database culture; null leaves
                // the current parameters as they are.
                GeoSoilEntity OldEntityTemp = NormParameter.ModifiedName(CrrEntity.G_Name, NormParameter.CultureDBName);
                if (OldEntityTemp != null)
                    OldEntityTemp.CopyParameters(ref CrrEntity);
                return;
            }
            else if(e.PropertyName == "G_IDIL"  && CrrEntityIL != null)
            {
                // The entity goes by ref with its own new value, as in the later branches.
                NormParameter.ModifiedIDIL(ref CrrEntityIL, CrrEntityIL.G_IDIL);
            }
            else if(e.PropertyName == "G_Consolid" && OldEntity != null)
            {
                NormParameter.ModifiedConsolid(ref OldEntity, OldEntity.G_Consolid,1.1);
            }
            else if(e.PropertyName == "G_MoistureType" && OlderEntity != null)
            {
                NormParameter.ModifiedMoistureType(ref OlderEntity, OlderEntity.G_MoistureType);
            }
        }
    }
}
