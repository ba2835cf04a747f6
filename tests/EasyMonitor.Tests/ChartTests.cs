/* Tests of 002_C1Win: an XY chart on a form, drawn to a bitmap the way the form paints it. */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1Chart;
using Xunit;

namespace EasyMonitor.Tests
{
    public class ChartTests
    {
        internal static C1Chart NewChart(out Form form)
        {
            form = new Form();
            C1Chart chart = new C1Chart();
            chart.Font = new Font("Tahoma", 9F);
            chart.Size = new Size(400, 300);
            form.Controls.Add(chart);
            return chart;
        }

        internal static Bitmap Draw(Control c)
        {
            Bitmap bmp = new Bitmap(c.Width, c.Height);
            c.DrawToBitmap(bmp, new Rectangle(0, 0, c.Width, c.Height));
            return bmp;
        }

        internal static bool IsRed(Color c)
        {
            return c.R > 200 && c.G < 80 && c.B < 80;
        }

        static ChartDataSeries Line(C1Chart chart, double[] x, double[] y)
        {
            ChartDataSeries s = chart.ChartGroups[0].ChartData.SeriesList.AddNewSeries();
            s.LineStyle.Color = Color.Red;
            s.LineStyle.Thickness = 2;
            s.X.CopyDataIn(x);
            s.Y.CopyDataIn(y);
            return s;
        }

        // first red pixel met going down the column x
        static int RedRow(Bitmap bmp, int x)
        {
            for (int y = 0; y < bmp.Height; y++)
                if (IsRed(bmp.GetPixel(x, y)))
                    return y;
            return -1;
        }

        [Fact]
        public void LineIsDrawnWhereTheAxesPutItAndPixelsMapBackToData()
        {
            Form form;
            C1Chart chart = NewChart(out form);
            Line(chart, new double[] { 2, 8 }, new double[] { 5, 5 });
            chart.ChartArea.AxisX.Min = 0; chart.ChartArea.AxisX.Max = 10;
            chart.ChartArea.AxisY.Min = 0; chart.ChartArea.AxisY.Max = 10;
            Bitmap bmp = Draw(chart);

            int row = RedRow(bmp, 200);
            Assert.True(row > 0);
            double x = 0, y = 0;
            Assert.True(chart.ChartGroups[0].CoordToDataCoord(200, row, ref x, ref y));
            Assert.InRange(y, 4.8, 5.2);
            int left = 0;
            while (!IsRed(bmp.GetPixel(left, row + 1)))
                left++;
            chart.ChartGroups[0].CoordToDataCoord(left, row, ref x, ref y);
            Assert.InRange(x, 1.8, 2.2);
            Assert.False(chart.ChartGroups[0].CoordToDataCoord(1, 1, ref x, ref y));
            form.Dispose();
        }

        [Fact]
        public void AutoScaledAxesGetNiceLimitsAroundTheData()
        {
            Form form;
            C1Chart chart = NewChart(out form);
            Line(chart, new double[] { 0.3, 4, 9.3 }, new double[] { 3, 47, 12 });
            Draw(chart);
            Assert.Equal(0, chart.ChartArea.AxisX.Min);
            Assert.Equal(10, chart.ChartArea.AxisX.Max);
            Assert.Equal(0, chart.ChartArea.AxisY.Min);
            Assert.Equal(50, chart.ChartArea.AxisY.Max);
            form.Dispose();
        }

        [Fact]
        public void LimitsSetByHandHoldWhenTheDataChanges()
        {
            Form form;
            C1Chart chart = NewChart(out form);
            chart.ChartArea.AxisY.Min = -20;
            chart.ChartArea.AxisY.Max = 80;
            ChartDataSeries s = Line(chart, new double[] { 0, 1, 2 }, new double[] { 3, 140, 12 });
            Draw(chart);
            s.Y.CopyDataIn(new double[] { -300, 4, 5 });
            Draw(chart);
            Assert.Equal(-20, chart.ChartArea.AxisY.Min);
            Assert.Equal(80, chart.ChartArea.AxisY.Max);
            form.Dispose();
        }

        [Fact]
        public void ZoomedAxisLabelsDoNotRunTogether()
        {
            Form form;
            C1Chart chart = NewChart(out form);
            chart.Font = new Font("Tahoma", 6F);
            chart.Size = new Size(540, 300);
            Line(chart, new double[] { 0, 50 }, new double[] { 0, 5 });
            Draw(chart);
            chart.ChartArea.AxisX.Min = 18; chart.ChartArea.AxisX.Max = 32;
            Bitmap bmp = Draw(chart);
            float box = Graphics.FromImage(bmp).MeasureString("88.8", chart.Font).Width;
            // the X labels are the dark rows at the bottom; a label is a run of dark columns whose
            // glyphs stand less than 4 pixels apart, and the boxes of two labels must not overlap
            Func<int, int, bool> dark = (x, y) => bmp.GetPixel(x, y).GetBrightness() < 0.3;
            int bottom = bmp.Height - 1, top, blank = 4, start = 0;
            while (!Enumerable.Range(0, bmp.Width).Any(x => dark(x, bottom)))
                bottom--;
            for (top = bottom; Enumerable.Range(0, bmp.Width).Any(x => dark(x, top - 1)); top--) ;
            var centres = new System.Collections.Generic.List<float>();
            for (int x = 0; x < bmp.Width; x++)
            {
                if (!Enumerable.Range(top, bottom - top + 1).Any(y => dark(x, y)))
                {
                    blank++;
                    continue;
                }
                if (blank >= 4)
                    centres.Add(start = x);
                centres[centres.Count - 1] = (start + x) / 2f;
                blank = 0;
            }
            Assert.True(centres.Count >= 5);
            for (int i = 1; i < centres.Count; i++)
                Assert.True(centres[i] - centres[i - 1] >= box, "labels overlap at x " + centres[i]);
            form.Dispose();
        }

        [Fact]
        public void AHoleBreaksTheLine()
        {
            Form form;
            C1Chart chart = NewChart(out form);
            double hole = chart.ChartGroups[0].ChartData.Hole;
            Line(chart, new double[] { 0, 2, 4, 6, 8, 10 }, new double[] { 5, 5, 5, hole, 5, 5 });
            chart.ChartArea.AxisY.Min = 0; chart.ChartArea.AxisY.Max = 10;
            Bitmap bmp = Draw(chart);
            int row = RedRow(bmp, 200), x0 = 0, y0 = 0, xHole = 0, x3 = 0;
            chart.ChartGroups[0].DataCoordToCoord(1, 5, ref x0, ref y0);
            chart.ChartGroups[0].DataCoordToCoord(5, 5, ref xHole, ref y0);
            chart.ChartGroups[0].DataCoordToCoord(9, 5, ref x3, ref y0);
            Assert.True(IsRed(bmp.GetPixel(x0, y0)) && IsRed(bmp.GetPixel(x3, y0)));
            Assert.False(IsRed(bmp.GetPixel(xHole, y0)));
            form.Dispose();
        }
    }
}
