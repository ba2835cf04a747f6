/*
 * Members shared by the bar and diagram graph contracts: titles, axis labels, bold flags,
 * background color, and whole-graph operations for scaling, clearing, removal and repainting.
 */
using SELDAVIK.Common.Types;
using System.Drawing;


namespace SELDAVIK.Common.GraphImp
{
    interface IBaseGraph
    {
         Color BackColor { get;set;}
         bool LabelBold { get;set;}
         string MainTitle { get;set;}
         bool MainTitleBold { get;set;}
         string SubTitle { get;set;}
         bool SubTitleBold { get;set;}
        string XAxisLabel { get;set;}
         string YAxisLabel { get;set;}
    
        void AutoScale();
        /// <summary>
        /// Takes the number of plots and the number of points per plot.
        /// </summary>
        void init(uint NumberOfPlots, uint NumberOfPointsPerPlot);
        void ClearAllPlots();
        void RemoveAll();
        void RemoveAllAnnotations();
        void Repaint();
    }
}
