using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using SheetPileWallClassModel;
using SheetPileWallClassModel.CharacteristicPoints;
using CharacteristicPoint = SheetPileWallClassModel.CharakteristicPoints.CharacteristicPoint;

namespace SheetPileWallAlgorithm
{
    public partial class Engine
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Point_e_aghd(
        CharacteristicPoint point,   // Current point
        double aboveSoilWeight,      //  Earth's weights above current point
        bool isDownPoint)            // Designates whether this is a 
                                     // underground point or not
        {
            double weiTemp;

            // If this is a down point
            if (isDownPoint)
            {
                // A down point sits at the base of its layer, so this layer's own weight γ·h is
                // added on top of the weight above it.
                aboveSoilWeight += point.SoilParameters.gammaPrimd * point.SoilParameters.h;
            }

            // Point on the surface with active and passive pressures taken into account
            weiTemp = point.SoilParameters.Kahd * aboveSoilWeight -
                2 * point.SoilParameters.cPrimd * Math.Sqrt(point.SoilParameters.Kahd);

            // When cohesion drives the pressure below zero, the cohesion term is dropped and only
            // the design Ka times the weight is scaled by the action factor gammaGp.
            point.eaghd = weiTemp < 0 ?
                point.SoilParameters.Kahd * aboveSoilWeight * this.mSPWModel.CalculationCriteria.gammaGp :
                weiTemp * this.mSPWModel.CalculationCriteria.gammaGp;

            // Earth's specific weight above this point
            point.aboveSoilWeightD = aboveSoilWeight;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool DesignResultantForceCalculation()
        {
            for (int layerNumber = 0; layerNumber < this.mSPWModel.Layers.Count; ++layerNumber)
            {
                // An anchored wall's layer that holds the anchor level is divided there, so the
                // anchor force enters the shear at its own level.
                double anchorDepth = this.mSPWModel.Layers[layerNumber].UpPoint.z - this.mSPWModel.WallGeometry.zA;
                if (this.mSPWModel.Results.Sd != 0 && anchorDepth > error &&
                    anchorDepth < this.mSPWModel.Layers[layerNumber].h - error)
                {
                    this.mSPWModel.Layers = this.DividePlasticLayer(
                        this.mSPWModel.Layers, layerNumber, anchorDepth);
                    layerNumber--;
                }
                // Dividing source layer into two layers if we have uderground point here; as in
                // Calculate's loop check, a product within -error of 0 is no sign change, so the
                // upper part of a split, whose lower pressure is 0 up to rounding, is not split again.
                else if (this.mSPWModel.Layers[layerNumber].UpPoint.ehd *
                    this.mSPWModel.Layers[layerNumber].DownPoint.ehd < -error)
                {
                    // This branch runs only when the two ends have opposite signs. For up = 10,
                    // down = -5 and h = 3, the denominator is 15 and z0 = 10·3/15 = 2 from the
                    // top; up = -10 and down = 5 give the same.
                    double denominator = Math.Abs(this.mSPWModel.Layers[layerNumber].UpPoint.ehd) +
                        Math.Abs(this.mSPWModel.Layers[layerNumber].DownPoint.ehd);

                    double z0 = 0;
                    // The guard keeps the division finite. With a zero denominator, z0 stays 0 and
                    // DividePlasticLayer leaves the list unchanged.
                    if (denominator != 0)
                    {
                        z0 = Math.Abs(this.mSPWModel.Layers[layerNumber].UpPoint.ehd) *
                            this.mSPWModel.Layers[layerNumber].h / denominator;
                    }

                    // The split removes this layer and appends both parts at the end of the list,
                    // so the list is reassigned, and the layer that moved into this place is
                    // looked at next.
                    this.mSPWModel.Layers = this.DividePlasticLayer(
                        this.mSPWModel.Layers, layerNumber, z0);
                    layerNumber--;
                }
                else
                {
                    this.mSPWModel.Layers[layerNumber] =
                        this.GetSoilLayerWithPoints(this.mSPWModel.Layers[layerNumber]);
                }
            }

            // Sort the collection from the top down
            this.mSPWModel.Layers =
                this.mSPWModel.Layers.OrderBy(x => x.Number).ToList();

            // Shear accumulates across layers in the sorted order above, so every layer's T
            // depends on all layers before it.
            double shearForce = 0;
            for (int layerNumber = 0; layerNumber < this.mSPWModel.Layers.Count; layerNumber++)
            {
                SoilLayer layer = this.mSPWModel.Layers[layerNumber];
                this.AnchorProcess(layer, ref shearForce);

                // The anchor's point load at a layer's top can turn the shear's sign across the
                // boundary, so the moment peaks there too.
                if (layerNumber > 0 && this.mSPWModel.Layers[layerNumber - 1].DownPoint.T * layer.UpPoint.T < 0 &&
                    !this.mPoints.ContainsKey(layer.UpPoint.z))
                {
                    this.mPoints.Add(layer.UpPoint.z, 0);
                }
            }

            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool ShearForceCalculation()
        {
            // Layers are ordered by base depth, deepest z first.
            List<SoilLayer> sortedLayers = this.mSPWModel.Layers.OrderByDescending(y => y.DownPoint.z).ToList();
            int pointsCount = this.mPoints.Count;

            // An index loop with ElementAt is used because mPoints values are written inside the
            // loop. Writing through the indexer while a foreach enumerates the dictionary would
            // throw.
            for (int row = 0; row < pointsCount; row++)
            {
                KeyValuePair<double, double> point = this.mPoints.ElementAt(row);

                foreach (SoilLayer layer in sortedLayers)
                {
                    // This is the depth at which the layer's resultant acts. Only the pressure
                    // above the point contributes a moment to it: a whole layer above the point
                    // through its resultant, the layer that holds the point through its linear
                    // pressure down to the point.
                    double forcePosition = Math.Abs(layer.UpPoint.z) + layer.Ead.h;
                    double depth = Math.Abs(point.Key) - Math.Abs(layer.UpPoint.z);
                    if (depth > 0 && depth < layer.h)
                    {
                        double slope = (layer.DownPoint.ehd - layer.UpPoint.ehd) / layer.h;
                        this.mPoints[point.Key] -= layer.UpPoint.ehd * depth * depth / 2 + slope * depth * depth * depth / 6;
                    }
                    else if (depth >= layer.h)
                    {
                        // Soil pressure on this layer
                        layer.Ead.r = Math.Abs(point.Key) - forcePosition;
                        // Moment equals the resultant Ead.Force times its lever arm r down to the
                        // point.
                        this.mPoints[point.Key] -= layer.Ead.Force * layer.Ead.r;
                    }
                }

                // The anchor force Sd acts only on points below the anchor level zA. Its moment
                // grows linearly with the distance below zA.
                if (Math.Abs(this.mSPWModel.WallGeometry.zA) < Math.Abs(point.Key))
                {
                    double temp = Math.Abs(point.Key) - Math.Abs(this.mSPWModel.WallGeometry.zA);
                    this.mPoints[point.Key] += this.mSPWModel.Results.Sd * temp;
                }
            }

            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private double CalculateZ0(SoilLayer layer)
        {
            double z0 = 0, A, B, C, determinant, t1, t2, t, x;

            // The shear over the layer is solved as A·t² + B·t + C = 0 in the distance t from
            // the top. A is minus half the pressure gradient.
            A = -(0.5 * ((layer.DownPoint.ehd - layer.UpPoint.ehd) / layer.h));
            B = -layer.UpPoint.ehd;
            C = -layer.UpPoint.T;

            if (A == 0)
            {
                // If layer is linear
                if (B == 0)
                {
                    // With A and B both zero the expression is constant. It returns 0 when C is
                    // also zero and NaN when no root exists.
                    return C == 0 ? z0 : double.NaN;
                }

                x = C / B;
                double y = layer.UpPoint.z - Math.Abs(x);
                // A root outside the layer's depth range is ignored, and 0 is returned.
                if (y <= layer.UpPoint.z && y >= layer.DownPoint.z)
                {
                    z0 = y;
                }

                return z0;
            }

            // Discrimenant calculation
            determinant = B * B - 4 * (A * C);
            if (determinant == 0)
            {
                // There are maximum 1 solution
                t = -B / (2 * A);
                return layer.UpPoint.z - Math.Abs(t);
            }

            // The negated test also returns NaN when the determinant is NaN, not only when it is
            // negative.
            if (!(determinant > 0))
            {
                return double.NaN;
            }

            double root = Math.Sqrt(determinant);
            t1 = (-B - root) / (2 * A);
            t2 = (-B + root) / (2 * A);

            double firstZ = layer.UpPoint.z - Math.Abs(t1);
            double secondZ = layer.UpPoint.z - Math.Abs(t2);

            // When both roots lie in the layer, the higher one (larger z) is taken.
            if (firstZ >= secondZ && firstZ <= layer.UpPoint.z && firstZ >= layer.DownPoint.z)
            {
                return firstZ;
            }

            if (secondZ <= layer.UpPoint.z && secondZ >= layer.DownPoint.z)
            {
                return secondZ;
            }

            return z0;
        }

        /// <summary>
        /// Dividing for plastic theory
        /// </summary>
        /// <param name="solutionRoot"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private List<SoilLayer> DividePlasticLayer(List<SoilLayer> layers, int layerNumber, double solutionRoot)
        {
            // Only a positive root splits the layer. Zero or negative leaves the list as is.
            if (solutionRoot > 0)
            {
                SoilLayer layer = layers[layerNumber];

                // Each part is built from its own clone, so the two halves and the original share
                // no object.
                SoilLayer layerUpPart = layers[layerNumber].Clone();

                var aboveSurfacePart = this.DivideLayerinTwo(layerUpPart, solutionRoot);

                SoilLayer layerDownPart = layers[layerNumber].Clone();

                var underSurfacePart = this.DivideLayerBellowZero(layerDownPart,
                                                             solutionRoot, aboveSurfacePart.DownPoint);
                layers.Remove(layer);
                // Layers numbered after the split layer move down by one to make room for the
                // extra part, and their points follow the new number.
                for (int index = 0; index < layers.Count; index++)
                {
                    layers[index].Number =
                        layers[index].Number > layer.Number ?
                        layers[index].Number + 1 : layers[index].Number;
                    layers[index].UpPoint.layerNumber = layers[index].Number;
                    layers[index].DownPoint.layerNumber = layers[index].Number;
                }

                aboveSurfacePart = GetSoilLayerWithPoints(aboveSurfacePart);
                layers.Add(aboveSurfacePart);
                underSurfacePart = GetSoilLayerWithPoints(underSurfacePart);
                // The lower part takes the number right after the upper part, which keeps the
                // descending sort consistent.
                underSurfacePart.Number += 1;
                layers.Add(underSurfacePart);
            }

            return layers;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AnchorProcess(SoilLayer layer, ref double t)
        {
            double loadForce = Math.Abs(this.mSPWModel.Results.Sd);
            double loadLevel = this.mSPWModel.WallGeometry.zA;
            // The anchor force and offset are always read from the first layer in the list,
            // whichever layer is being processed.
            double anchorForce = this.mSPWModel.Layers[0].anchorPoint.Force;
            double anchorLevel = this.mSPWModel.WallGeometry.z0 -
                this.mSPWModel.Layers[0].anchorPoint.r;

            // Below its level each force takes its part off the shear, so the load and the
            // anchor both count.
            layer.UpPoint.T = layer.UpPoint.z < loadLevel + error ? t - loadForce : t;
            layer.UpPoint.T = layer.UpPoint.z < anchorLevel ? layer.UpPoint.T - anchorForce : layer.UpPoint.T;

            t = t + layer.Ead.Force;

            layer.DownPoint.T = layer.DownPoint.z < loadLevel ? t - loadForce : t;
            layer.DownPoint.T = layer.DownPoint.z < anchorLevel ? layer.DownPoint.T - anchorForce : layer.DownPoint.T;

            // A product ≤ 0 means the shear T changes sign or reaches zero within this layer, so
            // the zero-shear depth, where the moment peaks, is looked for.
            if (layer.UpPoint.T * layer.DownPoint.T <= 0)
            {
                double z0 = this.CalculateZ0(layer);
                // The check prevents Add from throwing when two layers yield the same z0 key.
                if (!this.mPoints.ContainsKey(z0))
                {
                    this.mPoints.Add(z0, 0);
                }
            }
        }
    }
}
