/*
 * Stand-in for Renvaren.Controls.AdvancedComboBox.TouchComboBox, the toolkit's drop-down list for
 * touch screens. It is the WinForms ComboBox as a drop-down list (Items, SelectedIndex,
 * SelectedIndexChanged) whose rows are ItemHeight high and drawn by itself: the shown item in
 * Font and ForeColor, the list's items in FontDropDownList, the highlighted one in
 * SelectedBackColor and SelectedForeColor. The arrow box, border, shadow, scrollbar and cancel
 * button of the touch drop-down are drawn by WinForms here; their settings are kept.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Renvaren.Controls.AdvancedComboBox
{
    public enum ArrowBoxVisualStyle
    {
        Flat
    }

    public partial class TouchComboBox : ComboBox
    {
        public TouchComboBox()
        {
            DropDownStyle = ComboBoxStyle.DropDownList;
            DrawMode = DrawMode.OwnerDrawFixed;
            SelectedBackColor = SystemColors.Highlight;
            SelectedForeColor = SystemColors.HighlightText;
        }

        public int ArrowBoxArrowSize { get; set; }
        public Color ArrowBoxBackColor { get; set; }
        public Color ArrowBoxBackColorPressed { get; set; }
        public Color ArrowBoxForeColor { get; set; }
        public Color ArrowBoxForeColorPressed { get; set; }
        public ArrowBoxVisualStyle ArrowBoxVisualStyle { get; set; }
        public int ArrowBoxWidth { get; set; }
        public bool BorderShadow { get; set; }
        public Font CancelButtonFont { get; set; }
        public int ScrollbarWidth { get; set; }
        public Font FontDropDownList { get; set; }
        public Color SelectedBackColor { get; set; }
        public Color SelectedForeColor { get; set; }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            if (e.Index < 0 || e.Index >= Items.Count)
                return;
            bool edit = (e.State & DrawItemState.ComboBoxEdit) != 0;
            bool selected = !edit && (e.State & DrawItemState.Selected) != 0;
            Painting.Fill(e.Graphics, selected ? SelectedBackColor : BackColor, e.Bounds);
            Font f = edit || FontDropDownList == null ? Font : FontDropDownList;
            Painting.DrawText(e.Graphics, GetItemText(Items[e.Index]), f, selected ? SelectedForeColor : ForeColor, e.Bounds, ContentAlignment.MiddleLeft);
        }
    }
}
