/*
 * Fills computed fields of a SoilCharacteristic in place from its friction angles: deltak from
 * phiPrimk scaled by a wall-type factor, and active and passive earth pressure coefficients from
 * polynomial fits in radians. Kah and Kph read phiPrimk, while Kahd and Kphd read phiPrimd, so
 * those angles must be set before the matching call. Each method writes one field and reads none
 * written by the others, so they can run in any order.
 */
using SheetPileWallClassModel.CharakteristicPoints;
using SheetPileWallClassModel.Enums;
using System;
using System.Runtime.CompilerServices;

namespace SheetPileWallAlgorithm.SoilManipulation
{
    internal static class SoilCoefficientExtensions
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CalculateDeltak(this SoilCharacteristic soil, WallTypes wallType)
        {
            // Wall types not matched below keep this 1.0, the same as Cantilevered.
            double factor = 1.0;
            switch (wallType)
            {
                case WallTypes.Cantilevered:
                    factor = 1.0;
                    break;
                case WallTypes.EarthSupported:
                    factor = 2.0 / 3.0;
                    break;
                case WallTypes.AnchoredShortEmbedded:
                    factor = 0.0;
                    break;
            }
            // With phiPrimk = 30, EarthSupported gives deltak = 20 and AnchoredShortEmbedded gives
            // 0.
            soil.deltak = factor * soil.phiPrimk;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static double ToRadians(double degrees)
        {
            // Multiplies by pi/180, turning the soil's friction angle in degrees into radians.
            return degrees * 0.017453292519943295;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CalculateKah(this SoilCharacteristic soil)
        {
            // Cubic fit in radians for the characteristic active coefficient; Kahd repeats the
            // same coefficients with the design angle.
            soil.Kah = Math.Pow(ToRadians(soil.phiPrimk), 3.0) * -0.8456 + Math.Pow(ToRadians(soil.phiPrimk), 2.0) * 2.0794 + ToRadians(soil.phiPrimk) * -2.1753 + 0.9798;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CalculateKahd(this SoilCharacteristic soil)
        {
            // At phiPrimd = 30°, about 0.5236 rad, the terms are -0.121 + 0.570 - 1.139 + 0.980,
            // so Kahd ≈ 0.29.
            soil.Kahd = Math.Pow(ToRadians(soil.phiPrimd), 3.0) * -0.8456 + Math.Pow(ToRadians(soil.phiPrimd), 2.0) * 2.0794 + ToRadians(soil.phiPrimd) * -2.1753 + 0.9798;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CalculateKph(this SoilCharacteristic soil)
        {
            // Quartic fit in radians for the characteristic passive coefficient; Kphd uses the
            // same coefficients on phiPrimd.
            soil.Kph = Math.Pow(ToRadians(soil.phiPrimk), 4.0) * 192.73 + Math.Pow(ToRadians(soil.phiPrimk), 3.0) * (-246.33) + Math.Pow(ToRadians(soil.phiPrimk), 2.0) * 128.96 + ToRadians(soil.phiPrimk) * -23.794 + 2.954;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CalculateKphd(this SoilCharacteristic soil)
        {
            // At phiPrimd = 30° the terms are 14.49 - 35.36 + 35.36 - 12.46 + 2.95, so Kphd ≈
            // 4.98.
            soil.Kphd = Math.Pow(ToRadians(soil.phiPrimd), 4.0) * 192.73 + Math.Pow(ToRadians(soil.phiPrimd), 3.0) * (-246.33) + Math.Pow(ToRadians(soil.phiPrimd), 2.0) * 128.96 + ToRadians(soil.phiPrimd) * -23.794 + 2.954;
        }
    }
}
