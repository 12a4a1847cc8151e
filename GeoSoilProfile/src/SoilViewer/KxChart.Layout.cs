/*
 * Places the chart's overlay shapes on a canvas, working from the positions of the ellipses in
 * points. UpdateChart visits every second ellipse and uses a separate counter to pick the matching
 * ground water column, water line, interval tip, interval line and leader line. It then places the
 * bottom elements beneath the last ellipse. ArrangeDepthScale sizes a gray bar to span the
 * ellipses vertically and centers it on the depth axis line. Both methods read each ellipse's
 * Canvas.Top and Canvas.Left, so their results depend on the ellipses being positioned first.
 */
#pragma warning disable 1591

namespace GeoSoilProfile.SoilViewer
{
    #region Using Directives

    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Windows.Shapes;

    using GeoSoilProfile.SoilViewer.Resource;

    #endregion

    /// <summary>
    /// 図を作成するクラス
    /// </summary>
    public partial class KxChart
    {
        #region Private Method

        /// <summary>
        /// 図を更新する
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateChart()
        {
            // Returns without moving anything when this check with argument 120 returns true.
            if (OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.MNGAFBCPJCAPDECEPLLFCJPMPMMLGGEELMCL(120))
                return;

            bool skipBottom = false;
            int e = 0;
            // x visits the odd indices 1, 3, 5 and so on, and e counts those visits. With 7
            // points, x takes 1, 3 and 5 while e takes 0, 1 and 2, so every list indexed by e
            // needs at least that many entries.
            for (int x = 1; x < GetCount(points); x += 2, e++)
            {
                Ellipse ellipse = points[x];

                // In modes other than Ks and Kw, only the ground water column and water line at
                // index e are moved before the loop continues to the next point.
                if (ChartMode != ChartMode.Ks)
                {
                    if (ChartMode != ChartMode.Kw)
                    {
                        // The height used is the ellipse's vertical midpoint plus 0.5, that is its
                        // top plus half its height plus 0.5. For example, a top of 100 and a
                        // height of 6 give 103.5.
                        SetElementValue(groundWaterColumns[e], Canvas.TopProperty, (double) GetElementValue(ellipse, Canvas.TopProperty) + GetHeight(ellipse) / 2d + 0.5);
                        SetElementValue(groundWaterColumns[e], Canvas.LeftProperty, (double) GetElementValue(ellipse, Canvas.LeftProperty) + GetWidth(ellipse));
                        SetElementValue(waterLines[e], Canvas.TopProperty, (double) GetElementValue(ellipse, Canvas.TopProperty) + GetHeight(ellipse) / 2d + 0.5);
                        // The water line starts one unit to the right of the ellipse's right edge,
                        // which is where the column starts.
                        SetElementValue(waterLines[e], Canvas.LeftProperty, (double) GetElementValue(ellipse, Canvas.LeftProperty) + GetWidth(ellipse) + 1d);
                        continue;
                    }

                    if (!AlwaysTrue())
                    {
                        skipBottom = true;
                        break;
                    }
                }

                // The interval tip and interval line sit at the ellipse's midpoint height, 10
                // units left of its right edge.
                SetElementValue(intervalTips[e], Canvas.TopProperty, (double) ellipse.GetValue(Canvas.TopProperty) + GetHeight(ellipse) / 2d + 0.5);
                NoOp();
                SetElementValue(intervalTips[e], Canvas.LeftProperty, (double) GetElementValue(ellipse, Canvas.LeftProperty) + GetWidth(ellipse) - 10d);
                SetElementValue(intervalLines[e], Canvas.TopProperty, (double) GetElementValue(ellipse, Canvas.TopProperty) + GetHeight(ellipse) / 2d + 0.5);
                NoOp();
                if (!AlwaysTrue())
                    break;

                SetElementValue(intervalLines[e], Canvas.LeftProperty, (double) GetElementValue(ellipse, Canvas.LeftProperty) + GetWidth(ellipse) - 10d);

                // Once e has passed the end of the leader lines, this ellipse positions the first
                // column and water line instead of a leader line.
                if (e >= GetCount(leaderLines))
                {
                    SetElementValue(groundWaterColumns[0], Canvas.TopProperty, (double) GetElementValue(ellipse, Canvas.TopProperty) + ellipse.Height / 2d + 0.5);
                    SetElementValue(groundWaterColumns[0], Canvas.LeftProperty, (double) ellipse.GetValue(Canvas.LeftProperty) + GetWidth(ellipse));
                    SetElementValue(waterLines[0], Canvas.TopProperty, (double) GetElementValue(ellipse, Canvas.TopProperty) + GetHeight(ellipse) / 2d + 0.5);
                    SetElementValue(waterLines[0], Canvas.LeftProperty, (double) ellipse.GetValue(Canvas.LeftProperty) + GetWidth(ellipse) + 1d);
                }
                else
                {
                    // Both ends of the leader line sit at the midpoint height plus 0.05, so the
                    // line is horizontal. It starts at the ellipse's right edge and runs 51 units
                    // to the right.
                    SetY1(leaderLines[e], (double) GetElementValue(ellipse, Canvas.TopProperty) + GetHeight(ellipse) / 2d + 0.05);
                    SetY2(leaderLines[e], (double) ellipse.GetValue(Canvas.TopProperty) + GetHeight(ellipse) / 2d + 0.05);
                    leaderLines[e].X1 = (double) GetElementValue(ellipse, Canvas.LeftProperty) + GetWidth(ellipse);
                    SetX2(leaderLines[e], GetX1(leaderLines[e]) + 51d);
                }
            }

            // Last() throws on an empty points list.
            Ellipse lastEllipse = points.Last();

            if (!skipBottom)
            {
                // The second-to-last column is placed at the last ellipse's bottom edge, centered
                // horizontally plus 0.5, so the list needs at least two columns.
                SetElementValue(groundWaterColumns[GetCount(groundWaterColumns) - 2], Canvas.TopProperty, (double) GetElementValue(lastEllipse, Canvas.TopProperty) + GetHeight(lastEllipse));
                groundWaterColumns[GetCount(groundWaterColumns) - 2].SetValue(Canvas.LeftProperty, (double) GetElementValue(lastEllipse, Canvas.LeftProperty) + GetWidth(lastEllipse) / 2d + 0.5);

                do
                {
                    // The last column sits 15 units below that bottom edge and 14 units left of
                    // center, the same offsets used for the bottom marker below.
                    SetElementValue(groundWaterColumns.Last(), Canvas.TopProperty, (double) GetElementValue(lastEllipse, Canvas.TopProperty) + GetHeight(lastEllipse) + 15d);
                    groundWaterColumns.Last().SetValue(Canvas.LeftProperty, (double) GetElementValue(lastEllipse, Canvas.LeftProperty) + GetWidth(lastEllipse) / 2d + 0.5 - 14d);
                }
                while (!AlwaysTrue());
            }

            // These placements run whatever the value of skipBottom.
            SetElementValue(waterLines.Last(), Canvas.TopProperty, (double) GetElementValue(lastEllipse, Canvas.TopProperty) + GetHeight(lastEllipse));
            waterLines.Last().SetValue(Canvas.LeftProperty, (double) GetElementValue(lastEllipse, Canvas.LeftProperty) + GetWidth(lastEllipse) / 2d + 0.5);
            SetElementValue(bottomMarker, Canvas.TopProperty, (double) GetElementValue(lastEllipse, Canvas.TopProperty) + GetHeight(lastEllipse) + 15d);
            SetElementValue(bottomMarker, Canvas.LeftProperty, (double) GetElementValue(lastEllipse, Canvas.LeftProperty) + lastEllipse.Width / 2d + 0.5 - 14d);
        }

        /// <summary>
        /// 深度目盛りを配置する
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ArrangeDepthScale()
        {
            // Here the check uses argument 124 and is negated, so arranging continues only when it
            // returns true.
            if (!OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.MNGAFBCPJCAPDECEPLLFCJPMPMMLGGEELMCL(124))
                return;

            NoOp();
            if (AlwaysTrue())
                SetFill(depthScaleBar, new SolidColorBrush(Color.FromRgb(145, 145, 145)));

            SetWidth(depthScaleBar, 9d);
            // The height spans from the first ellipse's top to the last ellipse's top, plus 1.5.
            // Tops of 20 and 220 give 201.5.
            depthScaleBar.Height = (double) GetElementValue(points.Last(), Canvas.TopProperty) - (double) GetElementValue(points[0], Canvas.TopProperty) + 1.5;
            depthScaleBar.SetValue(Canvas.TopProperty, (double) GetElementValue(points[0], Canvas.TopProperty) + 1.5);
            // Subtracting 4.5, half of the 9-unit width, centers the bar on the axis line's X1.
            SetElementValue(depthScaleBar, Canvas.LeftProperty, depthAxisLine.X1 - 4.5);
            AlwaysTrue();
            // A ZIndex of 80 draws the bar above any siblings with a lower z-index.
            SetElementValue(depthScaleBar, Panel.ZIndexProperty, 80);
        }

        #endregion
    }
}

#pragma warning restore 1591
