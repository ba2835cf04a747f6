/*
 * Stand-in for Renvaren.Controls.OutlookControls.GradientColor and FillDirection: the background
 * gradient of an ImageButton, which is the toolkit's Renvaren.Drawing.GradientColor (012) taking
 * this namespace's fill directions. Horizontal and ToRight run from the start colour on the left
 * to the end colour on the right, ToLeft the other way round, Vertical from top to bottom.
 */
using System.Drawing;

namespace Renvaren.Controls.OutlookControls
{
    public enum FillDirection
    {
        Horizontal,
        Vertical,
        ToLeft,
        ToRight
    }

    public class GradientColor : global::Renvaren.Drawing.GradientColor
    {
        public GradientColor(Color startColor, Color middleColor1, Color middleColor2, Color endColor, int middleColor1Offset, int middleColor2Offset, global::Renvaren.Controls.OutlookControls.FillDirection fillDirection)
            : base(fillDirection == global::Renvaren.Controls.OutlookControls.FillDirection.ToLeft ? endColor : startColor,
                   fillDirection == global::Renvaren.Controls.OutlookControls.FillDirection.ToLeft ? middleColor2 : middleColor1,
                   fillDirection == global::Renvaren.Controls.OutlookControls.FillDirection.ToLeft ? middleColor1 : middleColor2,
                   fillDirection == global::Renvaren.Controls.OutlookControls.FillDirection.ToLeft ? startColor : endColor,
                   fillDirection == global::Renvaren.Controls.OutlookControls.FillDirection.ToLeft ? 100 - middleColor2Offset : middleColor1Offset,
                   fillDirection == global::Renvaren.Controls.OutlookControls.FillDirection.ToLeft ? 100 - middleColor1Offset : middleColor2Offset,
                   fillDirection == global::Renvaren.Controls.OutlookControls.FillDirection.Vertical ? global::Renvaren.Drawing.FillDirection.Vertical : global::Renvaren.Drawing.FillDirection.Horizontal)
        {
        }
    }
}
