/*
 * Runs a sheet pile wall calculation on the model in the Model property and returns that same
 * model. Calculate sets surcharge forces on the top point, derives per-layer soil parameters and
 * earth pressure coefficients, and sets pre-factored pressures on layer boundary points. It then
 * adds intermediate points, sorts them by depth and walks neighbouring pairs to get ehd, ehds,
 * left and right sigma, T and Tf. Each step reads fields written by earlier ones, so the order in
 * Calculate matters. 9999 is a special value: several methods test for it, and RoundValues
 * replaces an ehd of 9999 with SoilMinDepth.
 */
using SheetPileWallClassModel.Critria;
using SheetPileWallClassModel.Results;
using ResultsModule;
using System;
using System.Linq;
using SheetPileWallClassModel.Geometry;
using SheetPileWallClassModel;
using SheetPileWallClassModel.CharakteristicPoints;
using SheetPileWallClassModel.CharacteristicPoints;
using SheetPileWallClassModel.Enums;
using SheetPileWallAlgorithm.UtilityClasses;
using SheetPileWallClassModel.Critria;

namespace SheetPileWallAlgorithm
{
    public partial class Engine
    {
        /// <summary>
        /// Must be set before Calculate. Every step reads and writes through it, and Calculate
        /// returns this same instance after changing it in place.
        /// </summary>
        public SheetPileWallModel Model
        {
            get; set;
        }

        /// <summary>
        /// Each call changes the model further (loads are added with +=, points are appended), so
        /// calling it twice on one model does not repeat the same result.
        /// </summary>
        public SheetPileWallModel Calculate()
        {
            Geometry Geometry = Model.WallGeometry;
            Geometry CalculationGeometry = Model.CalculationGeometry;
            CalculationCriteria CalculationCriteria = Model.CalculationCriteria;

            // Runs first because it adds surcharge weight to the top point and may clear
            // isUnderDredge. SetPreFactoredValues then scales that weight, and SetZwParams reads
            // the dredge flags.
            SetForcesFromSurcharges(Geometry, CalculationGeometry);
            // Writes ePrimek/ePrimed and the Epk/Ead parameter sets, which SetPreFactoredValues
            // reads next.
            SetSoilParametrs(Geometry, CalculationCriteria);
            SetPreFactoredValues();
            // Works on the list as it stands before intermediate points are added, so mLim is the
            // z gap between consecutive boundary points in their current order.
            Calculatemlim();
            AddCharacteristicPointes();
            // Points added by AddCharacteristicPointes are appended at the end of the list, so
            // they are only in depth order after this sort. CalculateHDind and CalculateHDds pair
            // each point with its neighbours, so they run after it.
            Model.SortCharacteristicPoints();
            // CalculateHDds reads the ehd and hi values this step writes, so the two must stay in
            // this order.
            CalculateHDind();
            CalculateHDds();
            // Both sigma passes must finish before CalculateTs takes their minimum.
            CalculateRightSigma();
            CalculateLeftSigma();
            CalculateTs();
            SetPreFactoredTs();
            CalculateResult(Geometry, CalculationGeometry, CalculationCriteria);
            // Rounding comes last, because earlier steps compare ehd with 9999 and RoundValues
            // replaces that value.
            RoundValues();

            return Model;
        }

        /// <summary>
        /// For each layer: adds right-side water terms to the boundary points, derives design unit
        /// weight, friction angle and cohesion, then fills the Epk set (unreduced strength) and the
        /// Ead set (strength divided by gammaRe) with active and passive coefficients from
        /// KEaCounter.
        /// </summary>
        private void SetSoilParametrs(Geometry geometry, CalculationCriteria calculationCriteria)
        {
            // Zeroes water pressures below dredge level before any layer is processed.
            SetZwParams(geometry);


            // Once the layer at the water level has been handled, this flag is cleared, and no
            // later layer receives water terms.
            bool isRightWater = geometry.includeRightWater;

            foreach (SoilLayer layer in geometry.Layers)
            {
                // Fires for the first layer whose DownPoint is at or above zwP. It clears the
                // flag, so the second branch cannot also run for this layer.
                if (isRightWater & geometry.zwP <= layer.DownPoint.z)
                {
                    layer.DownPoint.ePrimek += layer.Divider * geometry.gammaw * (geometry.zwP - layer.DownPoint.z);
                    layer.DownPoint.ePrimed += layer.Divider * geometry.gammawd * (geometry.zwP - layer.DownPoint.z);
                    isRightWater = false;
                }
                // Each term is Divider * gammaw * (zwP - z). For example, Divider 1, gammaw 10,
                // zwP 2 and UpPoint.z 0 give ePrimek 20 at the top; with DownPoint.z -3, 50 is
                // added at the bottom. The top is assigned, while the bottom accumulates with +=.
                if (isRightWater & geometry.zwP >= layer.UpPoint.z)
                {
                    layer.UpPoint.ePrimek = layer.Divider * geometry.gammaw * (geometry.zwP - layer.UpPoint.z);
                    layer.UpPoint.ePrimed = layer.Divider * geometry.gammawd * (geometry.zwP - layer.UpPoint.z);
                    layer.DownPoint.ePrimek += layer.Divider * geometry.gammaw * (geometry.zwP - layer.DownPoint.z);
                    layer.DownPoint.ePrimed += layer.Divider * geometry.gammawd * (geometry.zwP - layer.DownPoint.z);
                }

                // phiPrimk is kept in degrees, so it is converted to radians for every
                // trigonometric call here.
                var TgphiPrim = Math.Tan(layer.Epk.phiPrimk * Math.PI / 180);

                // gammak is overwritten in place, so the phiPrimd formula below reads this new
                // value and not the input one.
                layer.Epk.gammak = layer.Divider * layer.Epk.gammak
                    + calculationCriteria.gammaW * geometry.gammaw * (1 - calculationCriteria.gammaW * layer.Epk.gammak / calculationCriteria.gammaGamma);

                layer.Epk.gammad = layer.Divider * layer.Epk.gammad
                    + calculationCriteria.gammaW * geometry.gammawd * (1 - calculationCriteria.gammaW * layer.Epk.gammad / calculationCriteria.gammaGamma);

                // The result comes back from atan in radians and is turned into degrees so it
                // matches phiPrimk.
                layer.Epk.phiPrimd = Math.Atan((TgphiPrim
                    - (calculationCriteria.gammaW * geometry.gammaw / calculationCriteria.gammaGamma)
                    * (TgphiPrim - layer.Epk.gammak / layer.Epk.gammak))
                    / (1 - calculationCriteria.gammaW * geometry.gammaw / calculationCriteria.gammaGamma)) * 180 / Math.PI;

                // cPrimk is a divisor here. With a zero cohesion the inner ratio becomes infinite
                // under double arithmetic rather than throwing.
                layer.Epk.cPrimd = (layer.Epk.cPrimk - geometry.pk * Math.Tan(layer.Epk.phiPrimk * Math.PI / 180)) /
                                   (1 - geometry.pk * Math.Tan(layer.Epk.phiPrimk * Math.PI / 180) /
                                   layer.Epk.cPrimk) + geometry.qk * Math.Tan(layer.Epk.phiPrimk * Math.PI / 180);

                // The characteristic coefficients use gammaPrimk, phiPrimk, cPrimk and ePrimek.
                // The d-suffixed ones below use the design values and ePrimed. z0 is always passed
                // as 0.
                layer.Epk.Kah = KEaCounter("a", layer.Epk.gammaPrimk, layer.Epk.phiPrimk, layer.Epk.cPrimk,
                    layer.UpPoint.z, layer.DownPoint.z, 0, layer.UpPoint.ePrimek, layer.DownPoint.ePrimek,
                    geometry.q, geometry.qk, geometry.b);

                layer.Epk.Kph = KEaCounter("p", layer.Epk.gammaPrimk, layer.Epk.phiPrimk, layer.Epk.cPrimk,
                    layer.UpPoint.z, layer.DownPoint.z, 0, layer.UpPoint.ePrimek, layer.DownPoint.ePrimek,
                    geometry.q, geometry.qk, geometry.b);

                // At-rest coefficient, taken from the characteristic friction angle.
                layer.Epk.E0 = Kzero(layer.Epk.phiPrimk);

                layer.Epk.Kahd = KEaCounter("a", layer.Epk.gammaPrimd, layer.Epk.phiPrimd, layer.Epk.cPrimd,
                    layer.UpPoint.z, layer.DownPoint.z, 0, layer.UpPoint.ePrimed, layer.DownPoint.ePrimed,
                    geometry.q, geometry.qk, geometry.b);

                layer.Epk.Kphd = KEaCounter("p", layer.Epk.gammaPrimd, layer.Epk.phiPrimd, layer.Epk.cPrimd,
                    layer.UpPoint.z, layer.DownPoint.z, 0, layer.UpPoint.ePrimed, layer.DownPoint.ePrimed,
                    geometry.q, geometry.qk, geometry.b);

                // The Ead set reuses the already-adjusted unit weights and reduces only the
                // strength parameters.
                layer.Ead.gammak = layer.Epk.gammak;
                layer.Ead.gammad = layer.Epk.gammad;
                // The Ead set divides tan(phi) and cohesion by gammaRe. With gammaRe 1.2, phi 30
                // becomes atan(0.577 / 1.2), about 25.7, and c 10 becomes 8.33.
                layer.Ead.phiPrimk = Math.Atan(Math.Tan(layer.Epk.phiPrimk * Math.PI / 180) / calculationCriteria.gammaRe) * 180 / Math.PI;
                layer.Ead.phiPrimd = Math.Atan(Math.Tan(layer.Epk.phiPrimd * Math.PI / 180) / calculationCriteria.gammaRe) * 180 / Math.PI;
                layer.Ead.cPrimk = layer.Epk.cPrimk / calculationCriteria.gammaRe;
                layer.Ead.cPrimd = layer.Epk.cPrimd / calculationCriteria.gammaRe;

                // Same four coefficient calls as for Epk, fed with the reduced Ead strengths.
                layer.Ead.Kah = KEaCounter("a", layer.Ead.gammaPrimk, layer.Ead.phiPrimk, layer.Ead.cPrimk,
                    layer.UpPoint.z, layer.DownPoint.z, 0, layer.UpPoint.ePrimek, layer.DownPoint.ePrimek,
                    geometry.q, geometry.qk, geometry.b);

                layer.Ead.Kph = KEaCounter("p", layer.Ead.gammaPrimk, layer.Ead.phiPrimk, layer.Ead.cPrimk,
                    layer.UpPoint.z, layer.DownPoint.z, 0, layer.UpPoint.ePrimek, layer.DownPoint.ePrimek,
                    geometry.q, geometry.qk, geometry.b);

                layer.Ead.Kahd = KEaCounter("a", layer.Ead.gammaPrimd, layer.Ead.phiPrimd, layer.Ead.cPrimd,
                    layer.UpPoint.z, layer.DownPoint.z, 0, layer.UpPoint.ePrimed, layer.DownPoint.ePrimed,
                    geometry.q, geometry.qk, geometry.b);

                layer.Ead.Kphd = KEaCounter("p", layer.Ead.gammaPrimd, layer.Ead.phiPrimd, layer.Ead.cPrimd,
                    layer.UpPoint.z, layer.DownPoint.z, 0, layer.UpPoint.ePrimed, layer.DownPoint.ePrimed,
                    geometry.q, geometry.qk, geometry.b);
            }
        }

        /// <summary>
        /// Points at or above a water level that are also under dredge get the pressure of the
        /// other side cleared: right water zeroes leftWaterPressure, and left water zeroes
        /// rightWaterPressure. Points above dredge are untouched.
        /// </summary>
        private void SetZwParams(Geometry geometry)
        {
            if (geometry.includeRightWater)
                geometry.CharacteristicPoints.Where(a => a.z >= geometry.zwP && a.isUnderDredge).ToList().
                     ForEach(a => a.leftWaterPressure = 0);

            if (geometry.includeLeftWater)
                geometry.CharacteristicPoints.Where(a => a.z >= geometry.zwL && a.isUnderDredge).ToList().
                    ForEach(a => a.rightWaterPressure = 0);
        }

        /// <summary>
        /// Adds the surcharge over width b to the first layer's top point. The K value is rescaled
        /// by gammaGn / gammaQn; for example qk 10, b 2, gammaGn 1.35 and gammaQn 1.5 give 18.
        /// </summary>
        private void SetForcesFromSurcharges(Geometry geometry, Geometry calculationGeometry)
        {
            var UpPoint = geometry.Layers.First().UpPoint;
            UpPoint.aboveSoilWeightD += geometry.q * geometry.b;
            UpPoint.aboveSoilWeightK += geometry.qk * geometry.b * calculationGeometry.gammaGn / calculationGeometry.gammaQn;

            // For an embankment every point is marked as not under dredge. As a result SetZwParams
            // clears no water pressure, CalculateTs treats all points, and the right-sigma p term
            // drops out.
            if (geometry.WallType == WallTypes.Embankment)
            {
                if (geometry.WallType == WallTypes.Embankment)
                    geometry.CharacteristicPoints.ToList().ForEach(a => a.isUnderDredge = false);

                // The sign of F picks the field. A positive F is added to eaphd, and a negative
                // one is negated into eawhd, so F = -5 adds 5 to eawhd. Fk is handled the same way
                // for the K fields.
                var F = geometry.F;
                var Fk = geometry.Fk;
                if (F > 0)
                    UpPoint.eaphd += F;
                else UpPoint.eawhd -= F;
                if (Fk > 0)
                    UpPoint.eaphk += Fk;
                else UpPoint.eawhk -= Fk;
            }
        }

        /// <summary>
        /// Averages a coefficient over the depth range z1..z2 from four KeaCalculator samples: the
        /// top and bottom depths with x = 0, and with x equal to the depth. Only Item1 of each
        /// tuple is used.
        /// </summary>
        private double KEaCounter(string direction, double gammaf, double phif, double cf, double z1, double z2, double z0, double Sd1, double Sd2, double f, double fn, double b)
        {
            double Keaz1 = KeaCalculator(direction, gammaf, phif, cf, z1, z2, z0, Sd1, Sd2, (z1 - z0), 0, f, fn, b).Item1,
                  Keaz2 = KeaCalculator(direction, gammaf, phif, cf, z1, z2, z0, Sd1, Sd2, (z2 - z0), 0, f, fn, b).Item1,
                  Keagz2 = KeaCalculator(direction, gammaf, phif, cf, z1, z2, z0, Sd1, Sd2, (z2 - z0), (z2 - z0), f, fn, b).Item1,
                  Keazeta = KeaCalculator(direction, gammaf, phif, cf, z1, z2, z0, Sd1, Sd2, (z1 - z0), (z1 - z0), f, fn, b).Item1,
                  eta;
            // The guard avoids dividing by zero when z2 equals z0. With z1 2, z2 4 and z0 0, eta
            // is 1.5 and the denominator below is 4*1.5 - 2 = 4. The correction factor 4*(-0.5)/3
            // + 2/3 is 0, so the result is (Keaz2*4 - Keaz1*2)/4.
            if (z2 - z0 > 0) eta = 1 + (z1 - z0) / (z2 - z0); else eta = 1;
            return (Keaz2 * (z2 - z0) - Keaz1 * (z1 - z0)) / ((z2 - z0) * eta - (z1 - z0)) + ((z2 - z0) * (eta - 2) / 3 + (z1 - z0) / 3) * (Keagz2 - Keazeta);
        }

        /// <summary>
        /// Returns a coefficient-like value divided by (z2 - z0), so z2 must differ from z0 for a
        /// finite result, together with the stress term fzx. Any direction other than "a" is
        /// handled as passive.
        /// </summary>
        private Tuple<double, double> KeaCalculator(string direction, double gammaf, double phif, double cf, double z1, double z2, double z0, double Sd1, double Sd2, double z, double x, double f, double fn, double b)
        {
            double Kea, Kep, fzx;
            double phi = phif * Math.PI / 180;
            double deltaForCoulomb = phif * Math.PI / 180;
            // The angle used for delta is phi itself, so Ka and Kp share the numerator cos²φ/cos²δ
            // and differ only in the sign before the square root.
            double Ka = Math.Pow(Math.Cos(phi), 2) / Math.Pow(Math.Cos(deltaForCoulomb), 2) / (1 + Math.Sqrt(Math.Sin(phi + deltaForCoulomb) * Math.Sin(phi)) / (Math.Cos(deltaForCoulomb)));
            double Kp = Math.Pow(Math.Cos(phi), 2) / Math.Pow(Math.Cos(deltaForCoulomb), 2) / (1 - Math.Sqrt(Math.Sin(phi + deltaForCoulomb) * Math.Sin(phi)) / (Math.Cos(deltaForCoulomb)));
            if (direction == "a")
            {
                Kea = Ka;
                // For active pressure, (z2 - z0) * gammaf is added to fzx only while z1 + z - z0
                // is negative.
                fzx = f + (z1 + z / 2 - z0) * gammaf; if (z1 + z - z0 < 0) fzx += (z2 - z0) * gammaf;
            }
            else
            {
                Kea = Kp;
                fzx = f + (z1 + z / 2 - z0) * gammaf; if (z1 + z - z0 > 0) fzx += (z2 - z0 - (z1 + z - z0)) * gammaf;
            }
            // fzx is a divisor here, so a zero fzx gives an infinite or NaN Kead.
            var Kead = Kea * (1 + 2 * cf * Math.Sqrt(Kea) / fzx - x * Kea / fzx);
            // The branch depends on the sign of Kead and on whether x reaches z1 - z0. A Kead of
            // exactly 0 fails both sign tests and always lands in the final branch. A negative
            // Kead drops the Kead*b term and subtracts fn instead.
            if (Kead > 0 & (z1 - z0 - x) <= 0)
                return Tuple.Create((Kead * b + (Sd1 + Sd2) * (z1 + z - z0) / 2) / (z2 - z0), fzx);
            else if (Kead < 0 & (z1 - z0 - x) <= 0)
                return Tuple.Create((0 + (Sd1 + Sd2) * (z1 + z - z0) / 2 - fn) / (z2 - z0), fzx);
            else if (Kead > 0 & (z1 - z0 - x) > 0)
                return Tuple.Create((Kead * b + (Sd1 + Sd2) * (z2 - z0) / 2) / (z2 - z0), fzx);
            else return Tuple.Create((0 + (Sd1 + Sd2) * (z2 - z0) / 2 - fn) / (z2 - z0), fzx);
        }

        /// <summary>
        /// At-rest coefficient 1 - sin φ, so φ 30 gives 0.5.
        /// </summary>
        private double Kzero(double phik)
        {
            return 1 - Math.Sin(phik * Math.PI / 180);
        }

        /// <summary>
        /// Fills each layer with points cloned from its UpPoint at evenly spaced depths. Step = h /
        /// (UpPoint.z + h - DownPoint.z) * Number; for UpPoint.z 0, DownPoint.z -4, h 2 and Number
        /// 1 the step is 1/3. The step must be positive or the loop never ends. Because the test is
        /// made before each step, the last point lands at or below DownPoint.z.
        /// </summary>
        private void AddCharacteristicPointes()
        {
            foreach (SoilLayer layer in Model.WallGeometry.Layers)
            {
                double H = layer.UpPoint.z;
                if (layer.Number == 1)
                {
                    layer.UpPoint.layerNumber = layer.Number;
                }
                else if (layer.Number == 2)
                    layer.UpPoint.layerNumber = layer.Number;
                else
                    layer.UpPoint.layerNumber = layer.Number;

                // Each step lowers z from the last point's H, so the loop reaches DownPoint.z.
                while (layer.DownPoint.z < H)
                {
                    // Each new point starts from UpPoint.Clone(). Only its z, the four load fields
                    // and its layer number are set afterwards.
                    CharacteristicPoint characteristicPoint = (CharacteristicPoint)layer.UpPoint.Clone();
                    characteristicPoint.z = H - layer.h
                            / (layer.UpPoint.z + layer.h - layer.DownPoint.z) * layer.Number;
                    // The surcharge and anchorage loads are cleared so they stay only on the
                    // layer's own UpPoint and are not counted again at every generated depth.
                    characteristicPoint.aboveSoilWeightK = 0;
                    characteristicPoint.aboveSoilWeightD = 0;
                    characteristicPoint.aboveWallAncorageK = 0;
                    characteristicPoint.aboveWallAncorageD = 0;
                    characteristicPoint.layerNumber = layer.Number;
                    Model.WallGeometry.CharacteristicPoints.Add(characteristicPoint);

                    H = characteristicPoint.z;
                };
            };

            // Appends the last layer's bottom point so the list ends at the base. Callers sort the
            // list afterwards.
            Model.WallGeometry.CharacteristicPoints.Add((CharacteristicPoint)Model.WallGeometry.Layers.Last().DownPoint.Clone());
        }

        /// <summary>
        /// Sets pre-factored pressures on each layer's Up and Down points only. It runs before
        /// AddCharacteristicPointes, which clones these points. The passive-style terms use tan(45
        /// + φ/2); φ 30 gives tan 60 ≈ 1.732. ehk and ehd are reset to SoilMinDepth.
        /// </summary>
        private void SetPreFactoredValues()
        {
            var criteria = Model.CalculationCriteria;
            foreach (SoilLayer layer in Model.WallGeometry.Layers)
            {
                layer.UpPoint.eaghk = layer.UpPoint.ePrimed * criteria.gammaGn * Math.Tan(layer.Ead.phiPrimk * Math.PI / 180);
                layer.UpPoint.eaghd = layer.UpPoint.ePrimed * Math.Tan(layer.Ead.phiPrimd * Math.PI / 180);
                layer.UpPoint.eaphk = layer.UpPoint.ePrimek * Math.Tan((45 + 0.5 * layer.Epk.phiPrimk) * Math.PI / 180);
                layer.UpPoint.eaphd = layer.UpPoint.ePrimed * Math.Tan((45 + 0.5 * layer.Epk.phiPrimd) * Math.PI / 180);
                layer.UpPoint.ehk = Model.WallGeometry.SoilMinDepth;
                layer.UpPoint.ehd = Model.WallGeometry.SoilMinDepth;
                // The design soil weight is scaled by tan φ · tan(45 - φ/2). For φ 30 that is
                // 0.577 · 0.577 ≈ 0.333, so a weight of 18 becomes 6.
                layer.UpPoint.aboveSoilWeightD = layer.UpPoint.aboveSoilWeightD * Math.Tan(layer.Ead.phiPrimd * Math.PI / 180) * Math.Tan((45 - 0.5 * layer.Ead.phiPrimd) * Math.PI / 180);

                layer.DownPoint.eaghk = layer.DownPoint.ePrimed * criteria.gammaGn * Math.Tan(layer.Ead.phiPrimk * Math.PI / 180);
                layer.DownPoint.eaghd = layer.DownPoint.ePrimed * Math.Tan(layer.Ead.phiPrimd * Math.PI / 180);
                layer.DownPoint.eaphk = layer.DownPoint.ePrimek * Math.Tan((45 + 0.5 * layer.Epk.phiPrimk) * Math.PI / 180);
                layer.DownPoint.eaphd = layer.DownPoint.ePrimed * Math.Tan((45 + 0.5 * layer.Epk.phiPrimd) * Math.PI / 180);
                layer.DownPoint.ehk = Model.WallGeometry.SoilMinDepth;
                layer.DownPoint.ehd = Model.WallGeometry.SoilMinDepth;
                layer.DownPoint.aboveSoilWeightD = layer.DownPoint.aboveSoilWeightD * Math.Tan(layer.Ead.phiPrimd * Math.PI / 180) * Math.Tan((45 - 0.5 * layer.Ead.phiPrimd) * Math.PI / 180);
            };
        }

        /// <summary>
        /// Sets mLim to the drop in z from the previous point in list order, and the first point
        /// gets 0. For z = 0, -1, -3 this gives 0, 1, 2. Limit later reads mLim as its segment
        /// length L.
        /// </summary>
        private void Calculatemlim()
        {
            var H = Model.WallGeometry.CharacteristicPoints.First().z;

            foreach (CharacteristicPoint characteristicPoint in Model.WallGeometry.CharacteristicPoints)
            {
                characteristicPoint.mLim = H - characteristicPoint.z;
                H = characteristicPoint.z;
            }
        }

        /// <summary>
        /// Runs two passes. The forward pass pairs each point with the one above it to get T and
        /// ehd. The backward pass, going from the bottom up, sets hi and p on the upper point and
        /// recomputes ehd where the thresholds call for it.
        /// </summary>
        private void CalculateHDind()
        {
            var CharacteristicPoints = Model.WallGeometry.CharacteristicPoints;

            for (int i = 0; i < CharacteristicPoints.Count; i++)
            {
                var CurrentCharacteristicPoint = CharacteristicPoints[i];
                var SoilParameters = CurrentCharacteristicPoint.SoilParameters;

                // Points whose C_h(E0) is not positive are skipped and keep whatever ehd and T
                // they already had.
                if (SoilParameters.C_h(SoilParameters.E0) <= 0) continue;

                // The first point has no point above it, so it only gets ehk = SoilMinDepth.
                if (i == 0)
                {
                    CurrentCharacteristicPoint.ehk = Model.WallGeometry.SoilMinDepth;
                    continue;
                }

                var TopCharacteristicPoint = CharacteristicPoints[i - 1];
                double k = CalculateK(TopCharacteristicPoint, CurrentCharacteristicPoint);
                double g = CalculateG(TopCharacteristicPoint, CurrentCharacteristicPoint);

                double V1 = CalculateV1(k, TopCharacteristicPoint);
                double V2 = CalculateV2(k, g, CurrentCharacteristicPoint);
                double T2 = CalculateT2(k, g, CurrentCharacteristicPoint);
                double T1 = CalculateT1(V1, V2, T2, TopCharacteristicPoint, CurrentCharacteristicPoint);
                // T holds T2 here. CalculateTs later overwrites T for every point that is not
                // under dredge.
                CurrentCharacteristicPoint.T = T2;

                CurrentCharacteristicPoint.ehd = CalculateHD(T2, CurrentCharacteristicPoint);
            }

            // A 9999 on the first point is taken from the second point, so the list must hold at
            // least two points.
            if (CharacteristicPoints[0].ehd == 9999) CharacteristicPoints[0].ehd = CharacteristicPoints[1].ehd;
            if (CharacteristicPoints[0].leftWaterPressure == 9999) CharacteristicPoints[0].leftWaterPressure = CharacteristicPoints[1].leftWaterPressure;
            if (CharacteristicPoints[0].rightWaterPressure == 9999) CharacteristicPoints[0].rightWaterPressure = CharacteristicPoints[1].rightWaterPressure;

            for (int i = CharacteristicPoints.Count - 1; i > 0; i--)
            {
                var TopCharacteristicPoint = CharacteristicPoints[i - 1];
                var CurrentCharacteristicPoint = CharacteristicPoints[i];

                // hi on the upper point comes from the lower point's C_h. CalculateHDds later
                // reads hi after replacing it.
                TopCharacteristicPoint.hi = CurrentCharacteristicPoint.SoilParameters.C_h(CurrentCharacteristicPoint.E0);
                double hi = CharacteristicPoints[i - 1].hi;

                // i > 1 is needed because p reads E0 from index i - 2.
                if (i > 1)
                {
                    TopCharacteristicPoint.p = CharacteristicPoints[i - 1].SoilParameters.C_p(CharacteristicPoints[i - 2].E0);

                    // ehd is recomputed only when both ehk and ehd exceed SoilMinDepth while hi
                    // does not. The non-short-circuit & evaluates every operand, but gives the
                    // same result for these bools.
                    if (CurrentCharacteristicPoint.ehk > Model.WallGeometry.SoilMinDepth
                            && CurrentCharacteristicPoint.ehd > Model.WallGeometry.SoilMinDepth
                            & hi <= Model.WallGeometry.SoilMinDepth)
                    {
                        double k = CalculateK(TopCharacteristicPoint, CurrentCharacteristicPoint);
                        double g = CalculateG(TopCharacteristicPoint, CurrentCharacteristicPoint);
                        double V1 = CalculateV1(k, TopCharacteristicPoint);
                        double V2 = CalculateV2(k, g, CurrentCharacteristicPoint);
                        double T2 = CalculateT2(k, g, CurrentCharacteristicPoint);

                        CurrentCharacteristicPoint.ehd = CalculateHD(T2, CurrentCharacteristicPoint);
                    }
                }
            }
        }


        /// <summary>
        /// Chooses the design ratio Kahd/Kphd when the current ehd is 9999 and the upper hi exceeds
        /// SoilMinDepth, otherwise the characteristic Kah/Kph. CalculateG and CalculateT1 use the
        /// same test.
        /// </summary>
        private double CalculateK(CharacteristicPoint TopPoint, CharacteristicPoint CurrentPoint) =>
            (CurrentPoint.ehd == 9999 && TopPoint.hi > Model.WallGeometry.SoilMinDepth) ? TopPoint.SoilParameters.Kahd / TopPoint.SoilParameters.Kphd : TopPoint.SoilParameters.Kah / TopPoint.SoilParameters.Kph;

        /// <summary>
        /// Cohesion times cos φ from the upper point, with the design or characteristic pair chosen
        /// by the same test as CalculateK.
        /// </summary>
        private double CalculateG(CharacteristicPoint TopPoint, CharacteristicPoint CurrentPoint) =>
            (CurrentPoint.ehd == 9999 && TopPoint.hi > Model.WallGeometry.SoilMinDepth) ? TopPoint.SoilParameters.cPrimd * Math.Cos(TopPoint.SoilParameters.phiPrimd * Math.PI / 180) : TopPoint.SoilParameters.cPrimk * Math.Cos(TopPoint.SoilParameters.phiPrimk * Math.PI / 180);

        /// <summary>
        /// Net design pressure at the upper point minus k times the characteristic net, minus (1 -
        /// k) · p · sin φ.
        /// </summary>
        private double CalculateV1(double k, CharacteristicPoint TopPoint) =>
            TopPoint.eaphd + TopPoint.eaghd - TopPoint.eawhd - k * (TopPoint.eaphk + TopPoint.eaghk - TopPoint.eawhk) - (1 - k) * TopPoint.p * Math.Sin(TopPoint.SoilParameters.phiPrimk * Math.PI / 180);

        private double CalculateV2(double k, double g, CharacteristicPoint CurrentPoint) =>
            CurrentPoint.eakd - k * CurrentPoint.eakk + CurrentPoint.leftWaterPressure - CurrentPoint.rightWaterPressure - g * (1 - k);

        private double CalculateT2(double k, double g, CharacteristicPoint CurrentPoint) =>
            CurrentPoint.eakd + CurrentPoint.aboveSoilWeightD - CurrentPoint.aboveWallAncorageD - k * (CurrentPoint.eakk + CurrentPoint.aboveSoilWeightK - CurrentPoint.aboveWallAncorageK) - g * (1 - k);

        /// <summary>
        /// Scales T2 by V1 over an adjusted V2 whose load terms are removed using design or
        /// characteristic values. A zero adjusted V2 gives an infinite result.
        /// </summary>
        private double CalculateT1(double v1, double V2, double T2, CharacteristicPoint TopPoint, CharacteristicPoint CurrentPoint)
        {
            double v2 = (CurrentPoint.ehd == 9999 && TopPoint.hi > Model.WallGeometry.SoilMinDepth) ? (V2 - CurrentPoint.aboveSoilWeightD + CurrentPoint.aboveWallAncorageD) : (V2 - CurrentPoint.aboveSoilWeightK + CurrentPoint.aboveWallAncorageK);

            return v1 * T2 / v2;
        }

        /// <summary>
        /// This overload adds terms weighted by gamma_f and q, and calls m and mPrim at depth hi.
        /// Each of those walks the whole point list.
        /// </summary>
        private double CalculateT2(double T1, double hi, CharacteristicPoint CurrentPoint, double p, double k, double q, double V1, double V2) =>
            hi + T1 * (V2 - k * p * Math.Atan(CurrentPoint.SoilParameters.phiPrimk * Math.PI / 180)) /
                      (V1 - (1 - k) * p * Math.Atan(CurrentPoint.SoilParameters.phiPrimk * Math.PI / 180)) -
                      CurrentPoint.aboveSoilWeightK * Model.WallGeometry.gamma_f + CurrentPoint.aboveWallAncorageK * Model.WallGeometry.gamma_f
                      + (CurrentPoint.aboveSoilWeightD - CurrentPoint.aboveWallAncorageD -
                      hi * (CurrentPoint.eakd - CurrentPoint.eakk - CurrentPoint.leftWaterPressure + CurrentPoint.rightWaterPressure) -
                      (k * hi * (m(hi) - mPrim(hi)) - (1 - k) * hi * p * Math.Atan(CurrentPoint.SoilParameters.phiPrimk * Math.PI / 180))) *
                      Model.WallGeometry.gamma_f +
                      ((T1 * k - T1 * (1 - k) * p * Math.Atan(CurrentPoint.SoilParameters.phiPrimk * Math.PI / 180) / V1) * hi - k + (1 - k)) * q;

        /// <summary>
        /// Floors T2 / gammaPrimd at SoilMinDepth. With SoilMinDepth 0.5 and gammaPrimd 9, T2 18
        /// gives 2, while T2 3 gives 0.333 and is raised to 0.5.
        /// </summary>
        private double CalculateHD(double T2, CharacteristicPoint CurrentPoint) => T2 / CurrentPoint.SoilParameters.gammaPrimd >= Model.WallGeometry.SoilMinDepth ? T2 / CurrentPoint.SoilParameters.gammaPrimd : Model.WallGeometry.SoilMinDepth;

        /// <summary>
        /// Assigns ehds to each point from its pair with the point above. Equal z values, as at a
        /// boundary shared by two layers, give SoilMinDepth. Otherwise the point takes its ehd if
        /// any listed condition holds, or 9999 if none does.
        /// </summary>
        private void CalculateHDds()
        {
            var CharacteristicPoints = Model.WallGeometry.CharacteristicPoints;
            var CurrentCharacteristicPoint = CharacteristicPoints[0];
            CurrentCharacteristicPoint.ehds = 9999;
            int Index = CharacteristicPoints.Count;

            for (int i = 1; i < Index; i++)
            {
                var TopCharacteristicPoint = CharacteristicPoints[i - 1];
                CurrentCharacteristicPoint = CharacteristicPoints[i];
                // hi is replaced with the point's own C_h. The next iteration reads it as the
                // upper point's hi, while for i = 1 the first point's hi still comes from
                // CalculateHDind.
                CurrentCharacteristicPoint.hi = CurrentCharacteristicPoint.SoilParameters.C_h(CurrentCharacteristicPoint.E0);

                CurrentCharacteristicPoint.ehds = CurrentCharacteristicPoint.z == TopCharacteristicPoint.z ? Model.WallGeometry.SoilMinDepth :
                    TopCharacteristicPoint.SoilParameters.Kahd / TopCharacteristicPoint.SoilParameters.Kphd <= 0
                            || TopCharacteristicPoint.hi <= Model.WallGeometry.SoilMinDepth
                            || CurrentCharacteristicPoint.SoilParameters.C_h(CurrentCharacteristicPoint.E0) <= 0
                            ? CurrentCharacteristicPoint.ehd
                            : 9999;
            }
        }

        private void CalculateRightSigma()
        {
            Model.WallGeometry.CharacteristicPoints.ForEach(a => a.RSigma = CalculateRightSigmaOfPoint(a));
        }

        private void CalculateLeftSigma()
        {
            Model.WallGeometry.CharacteristicPoints.ForEach(a => a.LSigma = CalculateLeftSigmaOfPoint(a));
        }

        /// <summary>
        /// Only points not under dredge are updated. T is the smaller of the two sigmas, capped at
        /// 0, so LSigma 5 and RSigma -2 give -2, and two positive sigmas give 0.
        /// </summary>
        private void CalculateTs()
        {
            Model.WallGeometry.CharacteristicPoints.Where(a => !a.isUnderDredge).ToList().ForEach(a =>
                {
                    a.T = Math.Min(Math.Min(a.LSigma, a.RSigma), 0);
                });
        }

        /// <summary>
        /// Applies gammaCPrim to T on every point, including under-dredge points whose T came from
        /// CalculateHDind.
        /// </summary>
        private void SetPreFactoredTs()
        {
            var criteria = Model.CalculationCriteria;

            foreach (CharacteristicPoint characteristicPoint in Model.WallGeometry.CharacteristicPoints)
            {
                characteristicPoint.Tf = characteristicPoint.T * criteria.gammaCPrim;
            }
        }

        /// <summary>
        /// Branches on whether ehs and ehk equal 9999. Both at 9999 returns the negated net load
        /// times gammaGamma. If only ehk is 9999, the net load is scaled by ehs / ehk, which is ehs
        /// / 9999 in that branch. In every other case the result is 0.
        /// </summary>
        private double CalculateLeftSigmaOfPoint(CharacteristicPoint point)
        {
            var criteria = Model.CalculationCriteria;
            if (point.ehs == 9999 & point.ehk == 9999)
                return -(point.eakd + point.aboveSoilWeightD - point.aboveWallAncorageD - point.eakk -
                    point.aboveSoilWeightK + point.aboveWallAncorageK - point.leftWaterPressure + point.rightWaterPressure) * criteria.gammaGamma;
            else if (point.ehs != 9999 & point.ehk == 9999)
                return (point.eakd + point.aboveSoilWeightD - point.aboveWallAncorageD - point.eakk -
                    point.aboveSoilWeightK + point.aboveWallAncorageK - point.leftWaterPressure + point.rightWaterPressure) / point.ehk * point.ehs * criteria.gammaGamma;
            return 0;
        }

        /// <summary>
        /// Design minus characteristic pressure, plus p · tan φ below dredge, minus the
        /// gamma_f-weighted soil weight plus anchorage, all times gammaGamma.
        /// </summary>
        private double CalculateRightSigmaOfPoint(CharacteristicPoint point) =>
            (point.eaphd + point.eaghd - point.eawhd - point.eaphk - point.eaghk + point.eawhk +
            (point.isUnderDredge ? point.p * Math.Tan(point.SoilParameters.phiPrimk * Math.PI / 180) : 0) -
                    point.aboveSoilWeightK * Model.WallGeometry.gamma_f + point.aboveWallAncorageK * Model.WallGeometry.gamma_f) * Model.CalculationCriteria.gammaGamma;

        /// <summary>
        /// Rounds to two decimals with Math.Round, which by default sends midpoints to the even
        /// neighbour, so 12.3467 becomes 12.35. The calculation-geometry q is recomputed from qk
        /// rather than rounded.
        /// </summary>
        private void RoundValues()
        {
            Model.WallGeometry.q = (Math.Round(Model.WallGeometry.q * 100)) / 100;
            Model.WallCalculationGeometry.q = Model.WallGeometry.qk * Model.CalculationCriteria.gammaGn / Model.CalculationCriteria.gammaQn;

            foreach (CharacteristicPoint characteristicPoint in Model.WallGeometry.CharacteristicPoints)
            {
                characteristicPoint.aboveSoilWeightD = characteristicPoint.aboveSoilWeightD == 0 ? 0 : Math.Round(characteristicPoint.aboveSoilWeightD * 100) / 100;
                characteristicPoint.aboveSoilWeightK = characteristicPoint.aboveSoilWeightK == 0 ? 0 : Math.Round(characteristicPoint.aboveSoilWeightK * 100) / 100;

                characteristicPoint.aboveWallAncorageD = characteristicPoint.aboveWallAncorageD == 0 ? 0 : Math.Round(characteristicPoint.aboveWallAncorageD * 100) / 100;
                characteristicPoint.aboveWallAncorageK = characteristicPoint.aboveWallAncorageK == 0 ? 0 : Math.Round(characteristicPoint.aboveWallAncorageK * 100) / 100;

                characteristicPoint.eaghd = characteristicPoint.eaghd == 0 ? 0 : Math.Round(characteristicPoint.eaghd * 100) / 100;
                characteristicPoint.eaghk = characteristicPoint.eaghk == 0 ? 0 : Math.Round(characteristicPoint.eaghk * 100) / 100;

                characteristicPoint.eaphd = characteristicPoint.eaphd == 0 ? 0 : Math.Round(characteristicPoint.eaphd * 100) / 100;
                characteristicPoint.eaphk = characteristicPoint.eaphk == 0 ? 0 : Math.Round(characteristicPoint.eaphk * 100) / 100;

                characteristicPoint.eawhd = characteristicPoint.eawhd == 0 ? 0 : Math.Round(characteristicPoint.eawhd * 100) / 100;
                characteristicPoint.eawhk = characteristicPoint.eawhk == 0 ? 0 : Math.Round(characteristicPoint.eawhk * 100) / 100;

                characteristicPoint.ehk = characteristicPoint.ehk == 0 ? 0 : Math.Round(characteristicPoint.ehk * 100) / 100;

                // A 9999 ehd is reported as SoilMinDepth before rounding, so the special value
                // never appears in the output.
                characteristicPoint.ehd = characteristicPoint.ehd == 0 ? 0 :
                    Math.Round((characteristicPoint.ehd == 9999 ? Model.WallGeometry.SoilMinDepth : characteristicPoint.ehd) * 100) / 100;

            }
        }

        /// <summary>
        /// Sums a first-point term and one Limit term per consecutive pair of points, then divides
        /// by x and gammaW. x must be nonzero. Passing C and CT selects Limit's cohesion branch.
        /// </summary>
        private double m(double x)
        {
            var criteria = Model.CalculationCriteria;

            double f = Model.WallGeometry.gammaw * Math.Pow(x, 2) / 2;

            if (f == 0) f = 1;

            var CharacteristicPoints = Model.WallGeometry.CharacteristicPoints;
            var ZeroPoint = CharacteristicPoints[0];

            // For nonzero x, (-eawhk * x) / x is just -eawhk, so the first term is -eawhk / gammaW
            // · x²/2 + cPrimk · x.
            double s = ((-ZeroPoint.eawhk * x) / x / criteria.gammaW) * (Math.Pow(x, 2) / 2) + ZeroPoint.cPrimk * x;

            for (int i = 1; i < CharacteristicPoints.Count; i++)
            {
                var BeforeCurrentPoint = CharacteristicPoints[i - 1];
                var CurrentCharacteristicPoint = CharacteristicPoints[i];
                var B = BeforeCurrentPoint.leftWaterPressure;
                var BT = CurrentCharacteristicPoint.leftWaterPressure;
                var F = CurrentCharacteristicPoint.eawhk;
                var FT = CurrentCharacteristicPoint.eawhk;
                var L = CurrentCharacteristicPoint.mLim;
                var C = BeforeCurrentPoint.cPrimk;
                var CT = CurrentCharacteristicPoint.cPrimk;

                s += Limit(x, L, B, BT, F, FT, C, CT);
            }
            return s / x / criteria.gammaW;
        }

        /// <summary>
        /// Same walk as m, but with halved leftWaterPressure and cohesion passed as F/FT. C is left
        /// at its default, so Limit takes its first branch.
        /// </summary>
        private double mPrim(double x)
        {
            var criteria = Model.CalculationCriteria;

            double f = Model.WallGeometry.gammaw * Math.Pow(x, 2) / 2;

            if (f == 0) f = 1;

            var CharacteristicPoints = Model.WallGeometry.CharacteristicPoints;

            double s = (CharacteristicPoints[0].leftWaterPressure / 2) * x + x * CharacteristicPoints[0].cPrimk;

            for (int i = 1; i < CharacteristicPoints.Count; i++)
            {
                var BeforeCurrentPoint = CharacteristicPoints[i - 1];
                var CurrentCharacteristicPoint = CharacteristicPoints[i];
                var B = BeforeCurrentPoint.leftWaterPressure / 2;
                var BT = CurrentCharacteristicPoint.leftWaterPressure / 2;
                var F = BeforeCurrentPoint.cPrimk;
                var FT = CurrentCharacteristicPoint.cPrimk;
                var L = CurrentCharacteristicPoint.mLim;

                s += Limit(x, L, B, BT, F, FT);
            }
            return s / x / criteria.gammaW;
        }

        /// <summary>
        /// -99999 marks C as not given. phiPrim comes from the last point in list order with z
        /// below x, and LINQ's Last throws InvalidOperationException when no point qualifies.
        /// </summary>
        private double Limit(double x, double L, double B, double BT, double F, double FT, double C = -99999, double CT = -99999)
        {

            var phiPrim = Model.WallGeometry.CharacteristicPoints.Where(a => a.z < x).Last().SoilParameters.phiPrimk;
            var criteria = Model.CalculationCriteria;
            // When x reaches the segment length L and L is not negative, the value is linear in x:
            // F·x, or C·x when C was given.
            if (x >= L & L >= 0)
            {
                if (C == -99999) return F * x; else return C * x;
            }

            else
            {
                if (C == -99999)
                {
                    // A zero slope is replaced by 0.00001 / L so the divisions by k stay finite.
                    // For example, F = FT = 3 with L 2 gives k = 0.000005. L itself must be
                    // nonzero here.
                    var k = (FT - F) / L;
                    if (k == 0) k = 0.00001 / L;
                    var Psi = (criteria.gammaW * BT * Math.Tan(Math.Atan(k) - phiPrim * Math.PI / 180) / k) / ((Math.Tan(Math.Atan(k) - phiPrim * Math.PI / 180) - Math.Tan(-phiPrim * Math.PI / 180)) / (Math.Tan(Math.Atan(k) - phiPrim * Math.PI / 180) - Math.Tan((Math.Atan(k))))) + ((F - FT) * Math.Tan((Math.Atan(k)) - phiPrim * Math.PI / 180) / k + FT) * Math.Tan((Math.Atan(k)) - phiPrim * Math.PI / 180);
                    var Fi = ((B - BT) * Math.Tan(Math.Atan(k) - phiPrim * Math.PI / 180) / k + BT) * (Math.Tan(Math.Atan(k) - phiPrim * Math.PI / 180) / (Math.Tan(Math.Atan(k) - phiPrim * Math.PI / 180) - (Math.Tan(-phiPrim * Math.PI / 180)))) + ((F - FT) * Math.Tan((Math.Atan(k)) - phiPrim * Math.PI / 180) / k + FT) * (Math.Tan((Math.Atan(k)) - phiPrim * Math.PI / 180) / (Math.Tan(Math.Atan(k) - phiPrim * Math.PI / 180) - Math.Tan((Math.Atan(k)))));
                    // Blends Psi over the first L of x with Fi over the remaining x - L, each
                    // weighted by its share of x.
                    return Psi / x * L + Fi * (x - L) / x;
                }
                else
                {
                    var k = (CT - C) / L;
                    if (k == 0) k = 0.00001 / L;
                    var p = CT + (x - L) * k;
                    var Psi = (Math.Tan(phiPrim * Math.PI / 180) + 1) / ((((C - CT) / L) / (Math.Tan(phiPrim * Math.PI / 180) / (Math.Tan(Math.Atan(k) - phiPrim * Math.PI / 180) - (Math.Tan(Math.Atan(k)))))) + 1);
                    var Fi = (Math.Tan(phiPrim * Math.PI / 180) + 1) / ((((C - CT) / L) / (Math.Tan(phiPrim * Math.PI / 180) / (Math.Tan(Math.Atan(k) - phiPrim * Math.PI / 180) - Math.Tan(-phiPrim * Math.PI / 180)))) + 1);
                    // Starts from CT·x and adds the Psi and Fi corrections, both scaled by the
                    // cohesion slope (C - CT) / L.
                    return CT * x + Psi * (C - CT) / L * (L - x) + Fi * (C - CT) / L * (x - L);
                }
            }
        }
    }
}
