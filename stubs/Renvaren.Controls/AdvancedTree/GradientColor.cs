/*
 * Stand-in for Renvaren.Controls.AdvancedTree.GradientColor and FillDirection: the background
 * gradient of a node template, which is the toolkit's Renvaren.Drawing.GradientColor (012) taking
 * this namespace's fill directions.
 */
using System.Drawing;

namespace Renvaren.Controls.AdvancedTree
{
    public enum FillDirection
    {
        Horizontal,
        Vertical
    }

    public class GradientColor : global::Renvaren.Drawing.GradientColor
    {
        public GradientColor(Color startColor, Color middleColor1, Color middleColor2, Color endColor, global::Renvaren.Controls.AdvancedTree.FillDirection fillDirection)
            : base(startColor, middleColor1, middleColor2, endColor,
                   fillDirection == global::Renvaren.Controls.AdvancedTree.FillDirection.Vertical ? global::Renvaren.Drawing.FillDirection.Vertical : global::Renvaren.Drawing.FillDirection.Horizontal)
        {
        }
    }
}
