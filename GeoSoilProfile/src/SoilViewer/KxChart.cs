/*
 * Builds and positions the text labels and level lines of a depth chart whose results come in
 * pairs of consecutive entries. UpdateX, CreateLevelLines and CreateNodeLabels create labels or
 * lines from resultList, marks and points. UpdateY, UpdateLevelLines and UpdateNodeLabels later
 * move those same objects, matching them by index, so each create method must run before its
 * update method. DrawChart picks the drawing routine by ChartMode and then always calls
 * FinishChart.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;

namespace GeoSoilProfile.SoilViewer
{
    public partial class KxChart
    {
        /// <summary>
        /// Creates one value label per pair of entries and one level label wherever a level
        /// changes. Indexing with j right after Add places the new label only if the label lists
        /// were empty when this method began.
        /// </summary>
        private void UpdateX()
        {
            int j = 0;

            // Entry i + 1 of each pair supplies the value; for six entries, i takes the values 0,
            // 2 and 4, giving three labels on marks 0 to 2.
            for (int i = 0; i < resultList.Count - 1; i += 2)
            {
                TextBlock xLabel = new TextBlock();
                xLabel.Text = FormatValue(GetDataValue(i + 1), chartUnits.RobotStress);
                xLabel.Foreground = viewerSettings.chartTextBrush;
                xLabel.FontSize = 10;
                valueLabels.Add(xLabel);

                valueLabels[j].SetValue(Panel.ZIndexProperty, 100);
                valueLabels[j].SetValue(Canvas.TopProperty, GetAxisLabelTop(marks[j]) - 13);
                valueLabels[j].SetValue(Canvas.LeftProperty, GetAxisLabelLeft(marks[j]) + 8);
                j++;
            }

            TextBlock firstLabel = new TextBlock();
            firstLabel.Text = FormatValue(GetDataValue(0), chartUnits.RobotStress);
            firstLabel.Foreground = viewerSettings.chartTextBrush;
            firstLabel.FontSize = 10;
            levelLabels.Add(firstLabel);

            levelLabels[0].SetValue(Panel.ZIndexProperty, 100);
            levelLabels[0].SetValue(Canvas.TopProperty, GetLevelLabelTop(marks[0]));
            levelLabels[0].SetValue(Canvas.LeftProperty, GetLevelLabelLeft(marks[0]) + 8);

            // markIndex advances on every pair, but j advances only when a label is added, so
            // labels and marks can drift apart; levelsByMark records which mark each extra label
            // belongs to.
            j = 1;
            int markIndex = j;
            levelsByMark.Clear();

            for (int i = 2; i < resultList.Count - 1; i += 2)
            {
                double level = GetDataValue(i);

                // A label is made only when the start of this pair differs from the end of the
                // previous one. For example, if entries 1 and 2 are equal, no label is added at
                // mark 1; if entries 3 and 4 differ, a label goes to mark 2 and levelsByMark
                // receives the pair (2, entry 4).
                if (level != GetDataValue(i - 1))
                {
                    TextBlock yLabel = new TextBlock();
                    yLabel.Text = FormatValue(level, chartUnits.RobotStress);
                    yLabel.Foreground = viewerSettings.chartTextBrush;
                    yLabel.FontSize = 10;
                    levelLabels.Add(yLabel);

                    levelLabels[j].SetValue(Panel.ZIndexProperty, 100);
                    levelLabels[j].SetValue(Canvas.TopProperty, GetLevelLabelTop(marks[markIndex]));
                    levelLabels[j].SetValue(Canvas.LeftProperty, GetLevelLabelLeft(marks[markIndex]) + 8);

                    levelsByMark.Add(markIndex, level);
                    j++;
                }
                markIndex++;
            }
        }
        /// <summary>
        /// Moves the labels created by UpdateX without making new ones. The lists must already hold
        /// as many labels as these loops reach.
        /// </summary>
        private void UpdateY()
        {
            int j = 0;

            for (int i = 0; i < resultList.Count - 1; i += 2)
            {
                valueLabels[j].SetValue(Canvas.TopProperty, GetAxisLabelTop(marks[j]) - 13);
                valueLabels[j].SetValue(Canvas.LeftProperty, GetAxisLabelLeft(marks[j]) + 8);
                j++;
            }

            levelLabels[0].SetValue(Canvas.TopProperty, GetLevelLabelTop(marks[0]));
            levelLabels[0].SetValue(Canvas.LeftProperty, GetLevelLabelLeft(marks[0]) + 8);

            j = 1;
            // Level labels from index 1 on are matched to levelsByMark entries in the order they
            // are enumerated, which pairs them up as in UpdateX.
            foreach (var item in levelsByMark)
            {
                levelLabels[j].SetValue(Canvas.TopProperty, GetLevelLabelTop(marks[item.Key]));
                levelLabels[j].SetValue(Canvas.LeftProperty, GetLevelLabelLeft(marks[item.Key]) + 8);
                j++;
            }
        }

        /// <summary>
        /// Adds a level line for each mark that has no main level line at its height. dataIndex
        /// advances by 2 for every mark, including skipped ones, so mark i always reads entry 2 *
        /// i.
        /// </summary>
        private void CreateLevelLines(List<LevelLine> mainLevelLines)
        {
            int dataIndex = 0;

            for (int i = 0; i < marks.Count; i++)
            {
                if (IsNotMainLevel(i, mainLevelLines))
                {
                    string levelText;

                    if (GeoCommonUtils.ProjectProperties.GetThis.IsMetricStructureDimension)
                    {
                        levelText = resultList[dataIndex].Z.ToString("METRIC_LEVEL_FORMAT", CultureInfo.CurrentCulture.NumberFormat);
                    }
                    else
                    {
                        levelText = (resultList[dataIndex].Z / 0.30487).ToString("IMPERIAL_LEVEL_FORMAT", CultureInfo.CurrentCulture.NumberFormat);
                    }

                    levelLines.Add(new LevelLine(30, depthAxisLine.X1, marks[i].Y1, levelText, viewerSettings));
                }
                dataIndex += 2;
            }
        }

        /// <summary>
        /// Walks the marks with the same filter as CreateLevelLines, so the k-th kept mark moves
        /// the k-th created line. A different main list here would mismatch them.
        /// </summary>
        private void UpdateLevelLines(List<LevelLine> mainLevelLines)
        {
            int lineIndex = 0;

            for (int i = 0; i < marks.Count; i++)
            {
                if (IsNotMainLevel(i, mainLevelLines))
                {
                    levelLines[lineIndex].SetPosition(levelLines[lineIndex].X1, marks[i].Y1, depthAxisLine.X1, marks[i].Y1);
                    lineIndex++;
                }
            }
        }

        /// <summary>
        /// Compares heights with exact double equality. An empty main list makes every mark count
        /// as non-main.
        /// </summary>
        private bool IsNotMainLevel(int markIndex, List<LevelLine> mainLevelLines)
        {
            for (int i = 0; i < mainLevelLines.Count; i++)
            {
                if (marks[markIndex].Y1 == mainLevelLines[i].YCoord)
                {
                    return false;
                }
            }
            return true;
        }

        private void CreateNodeLabels()
        {
            int j = 0;

            // Only odd-indexed points get a label, so for six points, j runs 0 to 2 and labels
            // points 1, 3 and 5.
            for (int i = 1; i < points.Count; i += 2)
            {
                TextBlock nodeLabel = new TextBlock();
                nodeLabel.Text = FormatValue(GetNodeValue(j), GetNodeUnitFactor(chartUnits));
                nodeLabel.Foreground = viewerSettings.chartTextBrush;
                nodeLabel.FontSize = 10;
                nodeLabels.Add(nodeLabel);

                nodeLabels[j].SetValue(Panel.ZIndexProperty, 99);
                nodeLabels[j].SetValue(Canvas.TopProperty, (double)points[i].GetValue(Canvas.TopProperty) - 9.9);
                nodeLabels[j].SetValue(Canvas.LeftProperty, (double)points[i].GetValue(Canvas.LeftProperty) + 27);
                j++;
            }
        }

        /// <summary>
        /// Repositions with the same offsets as CreateNodeLabels, so labels keep their placement
        /// relative to their points.
        /// </summary>
        private void UpdateNodeLabels()
        {
            int j = 0;

            for (int i = 1; i < points.Count; i += 2)
            {
                nodeLabels[j].SetValue(Canvas.TopProperty, (double)points[i].GetValue(Canvas.TopProperty) - 9.9);
                nodeLabels[j].SetValue(Canvas.LeftProperty, (double)points[i].GetValue(Canvas.LeftProperty) + 27);
                j++;
            }
        }

        private void DrawChart()
        {
            // The Ks and Kw modes use their own value drawing plus extra labels; every other mode
            // uses DrawValues.
            if (ChartMode == GeoSoilProfile.SoilViewer.Resource.ChartMode.Ks || ChartMode == GeoSoilProfile.SoilViewer.Resource.ChartMode.Kw)
            {
                DrawKValues();
                DrawKLabels();
            }
            else
            {
                DrawValues();
            }
            FinishChart();
        }
    }

}
