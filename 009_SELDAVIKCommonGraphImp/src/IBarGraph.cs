/*
 * Bar-chart contract adding per-point labels and a Y range to the shared graph members.
 */
using SELDAVIK.Common.Types;


namespace SELDAVIK.Common.GraphImp
{
    interface IBarGraph : IBaseGraph
    {
        void SetPointLabel(uint PointIndex, string Label);
        void SetRangeY(double Min, double Max);
    }
}
