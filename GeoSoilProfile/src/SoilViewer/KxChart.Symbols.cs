namespace GeoSoilProfile.SoilViewer
{
    using System.Linq;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Windows.Shapes;

    public partial class KxChart
    {
        private void CreateGroundWaterObjects()
        {
            int lineIndex;
            int count;

            // This whole method is skipped when the viewer setting checked with 112 says so. In
            // that case nothing is added.
            if (OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.MNGAFBCPJCAPDECEPLLFCJPMPMMLGGEELMCL(112))
            {
                return;
            }

            // Visits only the odd indices and stops before the last item of
            // points, so every second depth point gets a leader
            // line. With Count 6 the lines go to items 1 and 3 but not 5. With Count 2 or less the
            // loop does not run.
            for (lineIndex = 0, count = 1; count < this.points.Count - 1; lineIndex++, count = count + 2) //CreateLines
            {
                // The line is horizontal because Y1 equals Y2. It starts at the item's right edge,
                // sits at its vertical centre plus 0.05, and runs 51 units to the right.
                Line lijntje = new Line()
                {
                    Y1 = (double)this.points[count].GetValue(Canvas.TopProperty) + this.points[count].Height / 2 + 0.05,
                    Y2 = (double)this.points[count].GetValue(Canvas.TopProperty) + this.points[count].Height / 2 + 0.05,
                    X1 = (double)this.points[count].GetValue(Canvas.LeftProperty) + this.points[count].Width,
                    X2 = (double)this.points[count].GetValue(Canvas.LeftProperty) + this.points[count].Width + 51,
                    Stroke = this.viewerSettings.chartTextBrush,
                    StrokeThickness = 1,
                };

                this.leaderLines.Add(lijntje);
                // lineIndex indexes leaderLines by count of lines made in
                // this call. It only points at the line just added if that list was empty on
                // entry.
                this.leaderLines[lineIndex].SetValue(Panel.ZIndexProperty, 100);
            }

            this.groundWaterColumns.Add(new Polygon() //GroundWaterColumn
            {
                Points = this.tipTemplate.Points,
                Fill = this.tipTemplate.Fill,
                StrokeThickness = 0,
            });

            this.groundWaterColumns.Last().SetValue(Panel.ZIndexProperty, 100);
            // The column and the water line below are placed against the last item of
            // points. Last() throws if that list is empty.
            Canvas.SetTop(this.groundWaterColumns.Last(), (double)this.points.Last().GetValue(Canvas.TopProperty) + this.points.Last().Height / 2 + 0.5);
            Canvas.SetLeft(this.groundWaterColumns.Last(), (double)this.points.Last().GetValue(Canvas.LeftProperty) + this.points.Last().Width);

            this.waterLines.Add(new Polyline //WaterLine
            {
                Points = this.waterLineTemplate.Points,
                Stroke = this.waterLineTemplate.Stroke,
                StrokeThickness = this.waterLineTemplate.StrokeThickness,
            });

            this.waterLines.Last().SetValue(Panel.ZIndexProperty, 100);
            Canvas.SetTop(this.waterLines.Last(), (double)this.points.Last().GetValue(Canvas.TopProperty) + this.points.Last().Height / 2 + 0.5);
            // The water line is offset one unit further right than the column.
            Canvas.SetLeft(this.waterLines.Last(), (double)this.points.Last().GetValue(Canvas.LeftProperty) + this.points.Last().Width + 1);
        }

        private void CreateIntervalSymbols()
        {
            RotateTransform aantoomtekenslapcor;
            int countDawat1, countDawat2;

            if (OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.MNGAFBCPJCAPDECEPLLFCJPMPMMLGGEELMCL(116))
            {
                return;
            }

            // One transform instance is shared by every symbol made below. Changing its angle
            // later turns all of them together.
            aantoomtekenslapcor = new RotateTransform(90);

            // Unlike the line loop, the bound here is Count itself, so an odd last index also gets
            // a symbol. With Count 6 the symbols go to items 1, 3 and 5.
            for (countDawat1 = 0, countDawat2 = 1; countDawat2 < this.points.Count; countDawat1++, countDawat2 = countDawat2 + 2)
            {
                this.intervalTips.Add(new Polygon()
                {
                    Points = this.tipTemplate.Points,
                    Fill = this.tipTemplate.Fill,
                    StrokeThickness = this.tipTemplate.StrokeThickness,
                    RenderTransform = aantoomtekenslapcor,
                });

                // countDawat1 assumes intervalTips was empty on entry. The
                // same holds for intervalLines.
                this.intervalTips[countDawat1].SetValue(Panel.ZIndexProperty, 100);
                Canvas.SetTop(this.intervalTips[countDawat1],
                    (double)(this.points[countDawat2].GetValue(Canvas.TopProperty)) +
                    this.points[countDawat2].Height / 2 + 0.5);
                // The symbol is placed 10 units inside the item's right edge, at its vertical
                // centre plus 0.5.
                Canvas.SetLeft(this.intervalTips[countDawat1],
                    (double)(this.points[countDawat2].GetValue(Canvas.LeftProperty)) +
                    this.points[countDawat2].Width - 10);

                this.intervalLines.Add(new Polyline()
                {
                    Points = this.intervalLineTemplate.Points,
                    Stroke = this.intervalLineTemplate.Stroke,
                    StrokeThickness = this.intervalLineTemplate.StrokeThickness,
                    RenderTransform = aantoomtekenslapcor,
                });

                // Z-index 200 draws the polyline above the polygon, which is at 100, at the same
                // spot.
                Canvas.SetZIndex(this.intervalLines[countDawat1], 200);
                Canvas.SetTop(this.intervalLines[countDawat1], (double)this.points[countDawat2].GetValue(Canvas.TopProperty) + this.points[countDawat2].Height / 2 + 0.5);
                Canvas.SetLeft(this.intervalLines[countDawat1], (double)this.points[countDawat2].GetValue(Canvas.LeftProperty) + this.points[countDawat2].Width - 10);
            }
        }
    }
}
