/*
 * The keyboard's two-colour gradient is Renvaren.Drawing.GradientColor, under the names the keys
 * and layouts use: a constructor and FillDirection with the keyboard's own FillDirection, and
 * DrawGradient for Draw. GradientFill draws a Vista-style key background with the same class, from
 * the one colour it is given.
 */
using System.Drawing;

namespace Renvaren.Controls.Keyboard
{
    public class GradientColor : Renvaren.Drawing.GradientColor
    {
        public GradientColor(Color startColor, Color endColor, FillDirection fillDirection)
            : base(startColor, endColor, (Renvaren.Drawing.FillDirection)fillDirection)
        {
        }

        public new FillDirection FillDirection
        {
            get { return (FillDirection)base.FillDirection; }
        }

        public void DrawGradient(Graphics gr, Rectangle rc)
        {
            Draw(gr, rc);
        }
    }

    internal static class GradientFill
    {
        public static void DrawVistaGradient(Graphics gr, Color color, Rectangle rc, FillDirection fillDirection)
        {
            new Renvaren.Drawing.GradientColor(color, (Renvaren.Drawing.FillDirection)fillDirection).Draw(gr, rc);
        }
    }
}
