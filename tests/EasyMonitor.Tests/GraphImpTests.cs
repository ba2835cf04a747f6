/* Tests of 009_SELDAVIKCommonGraphImp: Diagram and BarGraph over a chart of 002, drawn to a bitmap. */
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1Chart;
using SELDAVIK.Common.Types;
using SELDAVIK.Common.GraphImp.ComponentOne;
using Xunit;
using Point = SELDAVIK.Common.Types.Point;

namespace EasyMonitor.Tests
{
    public class GraphImpTests
    {
        static bool IsGreen(Color c)
        {
            return c.G > 100 && c.R < 60 && c.B < 60;
        }

        static System.Drawing.Point Pixel(C1Chart chart, double x, double y)
        {
            int px = 0, py = 0;
            chart.ChartGroups[0].DataCoordToCoord(x, y, ref px, ref py);
            return new System.Drawing.Point(px, py);
        }

        // as the program does: window and ranges first, then init, then the curve
        static Diagram NewDiagram(out C1Chart chart, out Form form)
        {
            chart = ChartTests.NewChart(out form);
            Diagram d = new Diagram(ref chart);
            d.DrawQuadrangle(new Point(40, 120), new Point(60, 120), new Point(40, 60), new Point(60, 60),
                Color.Green, "1 - W", enSides.Left, enSides.Right, 0, 0, 100, 0, 200);
            d.SetRangeX(0, 100);
            d.SetRangeY(0, 200);
            d.init(1, 4000);
            d.Plots[0].LineColor = Color.Red;
            float[] x = { 0, 100 }, y = { 20, 180 };
            d.Plots[0].SetData(ref x, ref y);
            return d;
        }

        [Fact]
        public void DiagramShowsTheCurveAndTheWindowWhereTheirValuesAre()
        {
            C1Chart chart; Form form;
            Diagram d = NewDiagram(out chart, out form);
            Bitmap bmp = ChartTests.Draw(chart);
            System.Drawing.Point curve = Pixel(chart, 50, 100), side = Pixel(chart, 40, 100), inside = Pixel(chart, 50, 70);
            Assert.True(ChartTests.IsRed(bmp.GetPixel(curve.X, curve.Y)));
            Assert.True(IsGreen(bmp.GetPixel(side.X, side.Y)));
            Assert.False(IsGreen(bmp.GetPixel(inside.X, inside.Y)));
            Assert.Equal(2, chart.ChartGroups[0].ChartData.SeriesList.Count);
            form.Dispose();
        }

        [Fact]
        public void ZoomThenUnZoomRestoresTheRanges()
        {
            C1Chart chart; Form form;
            Diagram d = NewDiagram(out chart, out form);
            d.Zoom(new Point(20, 150), new Point(30, 50));
            ChartTests.Draw(chart);
            Assert.Equal(20, chart.ChartArea.AxisX.Min);
            Assert.Equal(150, chart.ChartArea.AxisY.Max);
            Assert.Equal(0, d.XRangeMin);
            d.UnZoom();
            ChartTests.Draw(chart);
            Assert.Equal(0, chart.ChartArea.AxisX.Min);
            Assert.Equal(100, chart.ChartArea.AxisX.Max);
            Assert.Equal(0, chart.ChartArea.AxisY.Min);
            Assert.Equal(200, chart.ChartArea.AxisY.Max);
            form.Dispose();
        }

        [Fact]
        public void RemoveAllAnnotationsLeavesTheCurve()
        {
            C1Chart chart; Form form;
            Diagram d = NewDiagram(out chart, out form);
            d.RemoveAllAnnotations();
            Bitmap bmp = ChartTests.Draw(chart);
            System.Drawing.Point curve = Pixel(chart, 50, 100), side = Pixel(chart, 40, 100);
            Assert.True(ChartTests.IsRed(bmp.GetPixel(curve.X, curve.Y)));
            Assert.False(IsGreen(bmp.GetPixel(side.X, side.Y)));
            form.Dispose();
        }

        [Fact]
        public void BarGraphShowsStackedBarsAndPointLabels()
        {
            Form form;
            C1Chart chart = ChartTests.NewChart(out form);
            BarGraph g = new BarGraph(ref chart);
            g.init(2, 3);
            g.Plots[0].LineColor = Color.Red;
            g.Plots[1].LineColor = Color.Green;
            for (uint i = 0; i < 3; i++)
            {
                g.Plots[0].SetPoint(i, i + 1, 2);
                g.Plots[1].SetPoint(i, i + 1, 3);
                g.SetPointLabel(i, "P" + i);
            }
            Bitmap bmp = ChartTests.Draw(chart);
            System.Drawing.Point low = Pixel(chart, 2, 1), high = Pixel(chart, 2, 4), above = Pixel(chart, 2, 5.5);
            Assert.True(ChartTests.IsRed(bmp.GetPixel(low.X, low.Y)));
            Assert.True(IsGreen(bmp.GetPixel(high.X, high.Y)));
            Assert.False(IsGreen(bmp.GetPixel(above.X, above.Y)));
            // the label is written under the bar, below the axis
            System.Drawing.Point axis = Pixel(chart, 2, 0);
            bool text = false;
            for (int y = axis.Y + 4; y < axis.Y + 25 && y < bmp.Height; y++)
                for (int x = axis.X - 8; x <= axis.X + 8; x++)
                    text |= bmp.GetPixel(x, y).GetBrightness() < 0.3f;
            Assert.True(text);
            Assert.Equal(3, chart.ChartArea.AxisX.ValueLabels.Count);
            form.Dispose();
        }
    }
}
