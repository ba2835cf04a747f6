/*
 * Shared keyboard types: a nine-position alignment grid, the delegates for key-press and
 * single-key redraw events, and the two gradient directions that GradientColorFromString reads by
 * name.
 */
namespace Renvaren.Controls.Keyboard
{
    public enum Alignment
    {
        TopLeft,
        TopCenter,
        TopRight,
        MiddleLeft,
        MiddleCenter,
        MiddleRight,
        BottomLeft,
        BottomCenter,
        BottomRight,
    }

    public delegate void KeyPressedEventHandler(object sender, KeyPressedEventArgs e);

    public delegate void RefreshKeyRequiredEventHandler(object sender, KeyDescriptorEventArgs e);

    public enum FillDirection
    {
        Horizontal, //linear gradient left to right 
        Vertical,  //linear gradient up to down
    }
}
