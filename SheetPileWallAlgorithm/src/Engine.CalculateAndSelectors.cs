/*
 * Runs the sheet pile wall calculation as a chain of steps that each report success or failure,
 * and supplies small static key, value and predicate methods shaped for use as LINQ delegates over
 * characteristic points, soil layers, calculation data and symbol-tagged elements. Calculate
 * resets state and computes anchorage length and tension once. It then repeats a design pass of
 * design values, resultant force, shear force and profile review until the points rebuilt from the
 * layers no longer need one. Any step that returns false ends the whole calculation at once. The
 * predicates compare an element's symbol with strings fetched from a lookup by integer index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using ResultsModule;
using SheetPileWallClassModel.CharakteristicPoints;
using SheetPileWallClassModel.CharacteristicPoints;
using SheetPileWallClassModel.HardCodedData;

namespace SheetPileWallAlgorithm
{
    public partial class Engine
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Calculate()
        {
            // InitializeCalculation runs before mPoints is cleared, and the point list starts
            // empty on every call, so points from an earlier Calculate call never carry over.
            InitializeCalculation();
            mPoints.Clear();

            // Anchorage length and tension are computed once per call, outside the loop; a false
            // return from either stops Calculate before any design pass.
            if (!WallAnchorageLengthCalculation())
                return;
            if (!TensionCalculation())
                return;

            // When a pass is reported as needed, the points are first rebuilt from the layers and
            // the check is repeated; if the rebuild alone settles it, Calculate returns without
            // entering the loop. When this first check is false the block is skipped and the loop
            // below still runs at least once.
            if (IsDesignPassNeeded())
            {
                UpdateCharacteristicPointsFromLayers();
                if (!IsDesignPassNeeded())
                    return;
            }

            // The loop exits only when one of the four steps returns false or when
            // IsDesignPassNeeded returns false after the refresh; each pass starts from the points
            // left by the previous refresh.
            while (true)
            {
                if (!DesignValuesPreCalculation())
                    return;
                if (!DesignResultantForceCalculation())
                    return;
                if (!ShearForceCalculation())
                    return;
                if (!ProfileReviewCalculation())
                    return;

                // The refresh comes after all four steps of the pass and before the check, so
                // every check that can end the loop follows a refresh.
                UpdateCharacteristicPointsFromLayers();
                if (!IsDesignPassNeeded())
                    return;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static double SelectCalculationDataValue(CalculationDataModel value1)
        {
            // Tlower of the calculation data, read through GetTlower, as a double key for ordering
            // or aggregating calculation data.
            return GetTlower(value1);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static double SelectPointValue1(CharacteristicPoint value1)
        {
            // Level of the point. SelectPointValue1 to 4 all return the level, and SelectPointKey1
            // to 5 all return the layer number, so any of them can stand in for another of the
            // same kind.
            return GetPointLevel(value1);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static int SelectPointKey1(CharacteristicPoint value1)
        {
            // Layer number of the point as an int key; grouping by it gives one group per layer
            // number.
            return GetPointLayerNumber(value1);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static double SelectPointValue2(CharacteristicPoint value1)
        {
            // Same result as SelectPointValue1: the point's level.
            return GetPointLevel(value1);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static int SelectPointKey2(CharacteristicPoint value1)
        {
            // Same result as SelectPointKey1: the point's layer number.
            return GetPointLayerNumber(value1);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static double SelectPointValue3(CharacteristicPoint value1)
        {
            // Same result as SelectPointValue1.
            return GetPointLevel(value1);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static int SelectPointKey3(CharacteristicPoint value1)
        {
            // Same result as SelectPointKey1.
            return GetPointLayerNumber(value1);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static double SelectPointValue4(CharacteristicPoint value1)
        {
            // Same result as SelectPointValue1.
            return GetPointLevel(value1);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static int SelectPointKey4(CharacteristicPoint value1)
        {
            // Same result as SelectPointKey1.
            return GetPointLayerNumber(value1);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static int SelectSoilLayerKey(SoilLayer value1)
        {
            // Layer number of the soil layer, an int of the same kind as the point key selectors
            // return, so layers and points share one key space.
            return GetLayerNumber(value1);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static double SelectSoilLayerPointValue(SoilLayer value1)
        {
            // Uses the level of the layer's down point, not any other point of the layer; a layer
            // whose down point lies at -4.2 yields -4.2.
            return GetPointLevel(GetDownPoint(value1));
        }
        
        /// <summary>
        /// This selector and IsFourValuesSymbol9 compare with string.Equals on the cast symbol,
        /// which throws if the symbol is null; the others go through SymbolEquals instead.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static bool IsTwoValuesSymbol1(TwoValuesElement value1)
        {
            // The expected symbol is the lookup string at index 120; string.Equals with a string
            // argument is an ordinal, case-sensitive comparison, so only an exact match returns
            // true.
            return ((string)GetSymbol(value1)).Equals(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(120));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static bool IsTwoValuesSymbol2(TwoValuesElement value1)
        {
            // Each IsTwoValuesSymbol predicate differs only in the lookup index, here 138, so each
            // one matches only elements that carry that one symbol.
            return SymbolEquals(GetSymbol(value1), OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(138));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static bool IsTwoValuesSymbol3(TwoValuesElement value1)
        {
            // Matches the symbol fetched at index 156.
            return SymbolEquals(GetSymbol(value1), OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(156));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static bool IsTwoValuesSymbol4(TwoValuesElement value1)
        {
            return SymbolEquals(GetSymbol(value1), OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(174));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static bool IsTwoValuesSymbol5(TwoValuesElement value1)
        {
            return SymbolEquals(GetSymbol(value1), OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(192));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static bool IsTwoValuesSymbol6(TwoValuesElement value1)
        {
            return SymbolEquals(GetSymbol(value1), OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(210));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static bool IsTwoValuesSymbol7(TwoValuesElement value1)
        {
            return SymbolEquals(GetSymbol(value1), OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(228));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static bool IsTwoValuesSymbol8(TwoValuesElement value1)
        {
            return SymbolEquals(GetSymbol(value1), OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(246));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static bool IsTwoValuesSymbol9(TwoValuesElement value1)
        {
            return SymbolEquals(GetSymbol(value1), OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(264));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static bool IsTwoValuesSymbol10(TwoValuesElement value1)
        {
            // Matches the symbol fetched at index 292.
            return SymbolEquals(GetSymbol(value1), OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(292));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static bool IsTwoValuesSymbol11(TwoValuesElement value1)
        {
            return SymbolEquals(GetSymbol(value1), OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(316));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static bool IsTwoValuesSymbol12(TwoValuesElement value1)
        {
            return SymbolEquals(GetSymbol(value1), OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(340));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static bool IsTwoValuesSymbol13(TwoValuesElement value1)
        {
            return SymbolEquals(GetSymbol(value1), OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(368));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static bool IsTwoValuesSymbol14(TwoValuesElement value1)
        {
            return SymbolEquals(GetSymbol(value1), OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(392));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static bool IsFourValuesSymbol1(FourValuesElement value1)
        {
            // Same pattern for FourValuesElement: true only when the element's symbol equals, by
            // SymbolEquals, the string fetched at index 416.
            return SymbolEquals(GetSymbol(value1), OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(416));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static bool IsFourValuesSymbol2(FourValuesElement value1)
        {
            return SymbolEquals(GetSymbol(value1), OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(434));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static bool IsFourValuesSymbol3(FourValuesElement value1)
        {
            return SymbolEquals(GetSymbol(value1), OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(452));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static bool IsFourValuesSymbol4(FourValuesElement value1)
        {
            // Reads the Symbol property directly rather than going through GetSymbol, as
            // IsFourValuesSymbol12 and 13 also do; the comparison still goes through SymbolEquals.
            return SymbolEquals(value1.Symbol, OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(470));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static bool IsFourValuesSymbol5(FourValuesElement value1)
        {
            return SymbolEquals(GetSymbol(value1), OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(492));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static bool IsFourValuesSymbol6(FourValuesElement value1)
        {
            return SymbolEquals(GetSymbol(value1), OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(510));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static bool IsFourValuesSymbol7(FourValuesElement value1)
        {
            return SymbolEquals(GetSymbol(value1), OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(528));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static bool IsFourValuesSymbol8(FourValuesElement value1)
        {
            return SymbolEquals(GetSymbol(value1), OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(546));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static bool IsFourValuesSymbol9(FourValuesElement value1)
        {
            // The symbol fetched at index 562 is compared ordinally and case-sensitively by
            // string.Equals rather than by SymbolEquals.
            return ((string)GetSymbol(value1)).Equals(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(562));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static bool IsFourValuesSymbol10(FourValuesElement value1)
        {
            return SymbolEquals(GetSymbol(value1), OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(580));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static bool IsFourValuesSymbol11(FourValuesElement value1)
        {
            return SymbolEquals(GetSymbol(value1), OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(598));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static bool IsFourValuesSymbol12(FourValuesElement value1)
        {
            // Reads Symbol directly, like IsFourValuesSymbol4, and matches index 616.
            return SymbolEquals(value1.Symbol, OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(616));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static bool IsFourValuesSymbol13(FourValuesElement value1)
        {
            // Reads Symbol directly and matches index 632.
            return SymbolEquals(value1.Symbol, OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(632));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static bool IsFourValuesSymbol14(FourValuesElement value1)
        {
            return SymbolEquals(GetSymbol(value1), OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(650));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static bool IsFourValuesSymbol15(FourValuesElement value1)
        {
            return SymbolEquals(GetSymbol(value1), OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(668));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static bool IsFourValuesSymbol16(FourValuesElement value1)
        {
            return SymbolEquals(GetSymbol(value1), OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(686));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static double SelectAbsoluteValue(KeyValuePair<double, double> item)
        {
            // Drops the key and returns the magnitude of the value, so a pair (2.5, -40) and a
            // pair (7.0, 40) both give 40; suited to picking the largest value regardless of sign.
            return Math.Abs(item.Value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static int SelectPointKey5(CharacteristicPoint value1)
        {
            return GetPointLayerNumber(value1);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static LayerPointRange<CharacteristicPoint, CharacteristicPoint, int> CreateLayerPointRange(IGrouping<int, CharacteristicPoint> group)
        {
            // The delegate is created on the first call and kept in a static field, so later calls
            // reuse it instead of allocating a new one.
            if (firstOrderingValueSelector == null)
            {
                firstOrderingValueSelector = new Func<CharacteristicPoint, double>(SelectFirstOrderingValue);
            }
            // OrderByDescending on level and then First gives the highest point of the group;
            // First throws if the group is empty.
            CharacteristicPoint first = group.OrderByDescending(firstOrderingValueSelector).First();

            if (lastOrderingValueSelector == null)
            {
                lastOrderingValueSelector = new Func<CharacteristicPoint, double>(SelectLastOrderingValue);
            }
            // OrderByDescending on level and then Last gives the lowest point. The sort is stable,
            // so among points sharing the lowest level the one that comes latest in group order is
            // taken. With levels 3.0, -1.5 and 0.2, first is the 3.0 point and last is the -1.5
            // point.
            CharacteristicPoint last = group.OrderByDescending(lastOrderingValueSelector).Last();

            // The range pairs the top and bottom points with the group key, the layer number they
            // share.
            return new LayerPointRange<CharacteristicPoint, CharacteristicPoint, int>(first, last, group.Key);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static double SelectFirstOrderingValue(CharacteristicPoint value1)
        {
            // Level used to order the group when picking its first point.
            return GetPointLevel(value1);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static double SelectLastOrderingValue(CharacteristicPoint value1)
        {
            // Level used to order the group when picking its last point; it gives the same value
            // as SelectFirstOrderingValue.
            return GetPointLevel(value1);
        }
    }
}
