/*
 * Builds a touch keyboard control with four skin-based layouts and exposes one shared instance
 * through static methods. The constructor first calls InitializeComponent, which creates the
 * layouts and hooks the key events. It then calls LoadLayout once per layout, pairing a key array
 * with a rectangle array by index and caching the resulting descriptors in static arrays.
 * ShowKeyboard, HideKeyboard and ToggleKeyboard move that shared instance onto a form and change
 * its visibility. InputMode casts between the enum and ActiveLayoutIndex, so the order of the
 * layouts must match the order of the enum. Key-up on Shift, NumLock or Alt switches the layout;
 * CustomKeyboard sends every key, Back included, on key-up.
 */
using System;
using System.Collections.Generic;
using Renvaren.Controls.Keyboard;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace ckCF20
{
    public class InputPanel : Renvaren.Controls.Keyboard.CustomKeyboard
    {
        /// <summary>
        /// Static descriptor caches, filled by the first LoadLayout call. Later instances reuse the
        /// same KeyDescriptor objects, and Dispose(false) resets these caches to null.
        /// </summary>
        static Renvaren.Controls.Keyboard.KeyDescriptor[] AlphaKeyDescriptors;
        static Renvaren.Controls.Keyboard.KeyDescriptor[] AlphaShiftKeyDescriptors;
        static Renvaren.Controls.Keyboard.KeyDescriptor[] NumricKeyDescriptors;
        static Renvaren.Controls.Keyboard.KeyDescriptor[] SymbolsKeyDescriptors;

        /// <summary>
        /// Each entry is either a Keys value or a literal string, and entry i uses
        /// AlphaKeysBounds[i]. Both arrays hold 33 entries, in rows of 10, 9, 9 and 5. The shifted
        /// layout uses this same array.
        /// </summary>
        static object[] AlphaKeys = new object[]
			{
				Keys.Q, Keys.W, Keys.E, Keys.R, Keys.T, Keys.Y, Keys.U, Keys.I, Keys.O, Keys.P, 
                Keys.A, Keys.S, Keys.D, Keys.F, Keys.G, Keys.H, Keys.J, Keys.K, Keys.L, 
                Keys.ShiftKey, Keys.Z, Keys.X, Keys.C, Keys.V, Keys.B, Keys.N, Keys.M, Keys.Back,
                Keys.NumLock, Keys.Space, Keys.Alt, ".", Keys.Return
            };

        /// <summary>
        /// Pixel rectangles within the 240x162 control. The top row uses a 24-pixel pitch, so Q
        /// starts at x=1 and W at x=25, and the last key ends at 217+22=239.
        /// </summary>
        static Rectangle[] AlphaKeysBounds = new Rectangle[]{
				new Rectangle(  1, 8, 22, 31), new Rectangle( 25, 8, 22, 31), new Rectangle( 49,  8, 22, 31), new Rectangle( 73,  8, 22, 31), new Rectangle( 97,  8, 22, 31), 
				new Rectangle(121, 8, 22, 31), new Rectangle(145, 8, 22, 31), new Rectangle(169,  8, 22, 31), new Rectangle(193,  8, 22, 31), new Rectangle(217,  8, 22, 31), 
				new Rectangle( 13, 48, 22, 31), new Rectangle( 37, 48, 22, 31), new Rectangle( 61, 48, 22, 31), new Rectangle( 85, 48, 22, 31), new Rectangle(109, 48, 22, 31),
				new Rectangle(133, 48, 22, 31), new Rectangle(157, 48, 22, 31), new Rectangle(181, 48, 22, 31), new Rectangle(205, 48, 22, 31), 
				new Rectangle(  1, 89, 30, 31), new Rectangle( 37, 89, 22, 31), new Rectangle( 61, 89, 22, 31), new Rectangle( 85, 89, 22, 31), new Rectangle(109, 89, 22, 31), 
				new Rectangle(133, 89, 22, 31), new Rectangle(157, 89, 22, 31), new Rectangle(181, 89, 22, 31), new Rectangle(209, 89, 30, 31), 
				new Rectangle(  1,129, 58, 31), new Rectangle( 61, 129, 39, 31), new Rectangle(101,129, 39, 31), new Rectangle(141,129, 39, 31), new Rectangle(181, 129, 58, 31)
			};

        /// <summary>
        /// Holds 27 entries, matching the 27 rectangles in NumericKeysBounds.
        /// </summary>
        static object[] NumericKeys = new object[]{ 
				Keys.D1, Keys.D2, Keys.D3, Keys.D4, Keys.D5, Keys.D6, Keys.D7, Keys.D8, Keys.D9, Keys.D0, 
                "$", "!", "~", "&", "=", "#", 
                Keys.Alt, ".", "_", "-", "+", Keys.Back,
				Keys.NumLock, Keys.Space, "@", ".", Keys.Return
			};

        static Rectangle[] NumericKeysBounds = new Rectangle[]{ 
				new Rectangle(  1,   8, 22, 31), new Rectangle( 25, 8, 22, 31), new Rectangle( 49,  8, 22, 31), new Rectangle( 73,  8, 22, 31), new Rectangle( 97,  8, 22, 31), 
				new Rectangle(121, 8, 22, 31), new Rectangle(145, 8, 22, 31), new Rectangle(169,  8, 22, 31), new Rectangle(193,  8, 22, 31), new Rectangle(217,  8, 22, 31), 
				new Rectangle( 13, 48, 34, 31), new Rectangle( 49, 48, 34, 31), new Rectangle( 85, 48, 34, 31), new Rectangle(121, 48, 34, 31), new Rectangle(157, 48, 34, 31),
				new Rectangle(193, 48, 34, 31), 
				new Rectangle(  1, 89, 30, 31), new Rectangle( 39, 89, 40, 31), new Rectangle( 80, 89, 40, 31), new Rectangle(121, 89, 40, 31), new Rectangle(162, 89, 40, 31),
				new Rectangle(209, 89, 30, 31),
				new Rectangle(  1,129, 58, 31), new Rectangle( 61, 129, 39, 31), new Rectangle(101,129, 39, 31), new Rectangle(141,129, 39, 31), new Rectangle(181, 129, 58, 31)
			};

        static object[] SymbolsKeys = new object[]{ 
				"`", "|", "{", "}", "?", "%", "^", "*", "/", "'", 
                "$", "!", "~", "&", "=", "#",
				Keys.NumLock, ".", "_", "-", "+", Keys.Back,
				Keys.Alt, Keys.Space, "@", ".", Keys.Return
			};

        /// <summary>
        /// Identical to NumericKeysBounds. Because SymbolsKeys puts NumLock and Alt in each other's
        /// slots, those two keys trade places between the numeric and symbol layouts.
        /// </summary>
        static Rectangle[] SymbolsKeysBounds = new Rectangle[] { 
				new Rectangle(  1,   8, 22, 31), new Rectangle( 25, 8, 22, 31), new Rectangle( 49,  8, 22, 31), new Rectangle( 73,  8, 22, 31), new Rectangle( 97,  8, 22, 31), 
				new Rectangle(121, 8, 22, 31), new Rectangle(145, 8, 22, 31), new Rectangle(169,  8, 22, 31), new Rectangle(193,  8, 22, 31), new Rectangle(217,  8, 22, 31), 
				new Rectangle( 13, 48, 34, 31), new Rectangle( 49, 48, 34, 31), new Rectangle( 85, 48, 34, 31), new Rectangle(121, 48, 34, 31), new Rectangle(157, 48, 34, 31),
				new Rectangle(193, 48, 34, 31), 
				new Rectangle(  1, 89, 30, 31), new Rectangle( 39, 89, 40, 31), new Rectangle( 80, 89, 40, 31), new Rectangle(121, 89, 40, 31), new Rectangle(162, 89, 40, 31),
				new Rectangle(209, 89, 30, 31),
				new Rectangle(  1,129, 58, 31), new Rectangle( 61, 129, 39, 31), new Rectangle(101,129, 39, 31), new Rectangle(141,129, 39, 31), new Rectangle(181, 129, 58, 31)
			};

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// InitializeComponent must run first, because it adds the four layouts that
        /// KeyboardLayouts[0..3] index here. ActiveLayoutIndex 0 selects Alpha.
        /// </summary>
        public InputPanel()
        {
            InitializeComponent();

            LoadLayout(KeyboardLayouts[0], AlphaKeys, AlphaKeysBounds, ref AlphaKeyDescriptors, false);
            // Shares AlphaKeys and AlphaKeysBounds with the Alpha layout but keeps a separate
            // cache, because these descriptors carry the Shift modifier.
            LoadLayout(KeyboardLayouts[1], AlphaKeys, AlphaKeysBounds, ref AlphaShiftKeyDescriptors, true);
            LoadLayout(KeyboardLayouts[2], NumericKeys, NumericKeysBounds, ref NumricKeyDescriptors, false);
            LoadLayout(KeyboardLayouts[3], SymbolsKeys, SymbolsKeysBounds, ref SymbolsKeyDescriptors, false);
            ActiveLayoutIndex = 0;
            this.Dock = DockStyle.Bottom;
            StretchImage = true;
        }

        /// <summary>
        /// Sizes the cache from keys.Length on its first call. The bounds array must have at least
        /// that many entries. Each index either reuses the cached descriptor or builds a new one,
        /// and the descriptor is then added to the layout.
        /// </summary>
        private void LoadLayout(Layout layout, object[] keys, Rectangle[] bounds, ref KeyDescriptor[] keyDescriptors, bool shift)
        {

            int count = keys.Length;

            if (keyDescriptors == null)
            {
                keyDescriptors = new KeyDescriptor[count];
            }

            for (int i = 0; i < count; i++)
            {
                KeyDescriptor keyDesc;
                if (keyDescriptors[i] == null)
                {
                    keyDesc = new KeyDescriptor();
                    keyDesc.Bounds = bounds[i];
                    if (keys[i] is string)
                    {
                        // String entries become literal text keys. Keys entries are sent as key
                        // codes.
                        keyDesc.KeyText = Convert.ToString(keys[i]);
                        keyDesc.KeyValueSource = KeyDescriptor.KeyDataSource.String;
                    }
                    else
                    {
                        Keys key = (Keys)keys[i];
                        // Only A through Z receive Shift. For example, Keys.Q becomes
                        // Keys.Q|Keys.Shift, while ShiftKey, Back, NumLock and Alt stay bare, so
                        // the exact comparisons in the key handlers still match them.
                        bool shiftKey = shift && key >= Keys.A && key <= Keys.Z;
                        keyDesc.Keys = key | (shiftKey ? Keys.Shift : 0);
                        keyDesc.KeyValueSource = KeyDescriptor.KeyDataSource.Keys;
                    }
                    keyDescriptors[i] = keyDesc;
                }
                else
                {
                    keyDesc = keyDescriptors[i];
                }
                // Reused descriptors are added as well, so the layout holds the same objects that
                // the static array holds.
                layout.KeyDescriptors.Add(keyDesc);
            }
        }

        private void RemoveKeyDescriptors(Layout layout)
        {
            // Count is read once before the loop, so Remove(0) is called once for each descriptor
            // present at the start.
            int count = layout.KeyDescriptors.Count;
            for (int i = 0; i < count; i++)
            {
                layout.KeyDescriptors.Remove(0);
            }
        }

        /// <summary>
        /// Each mode key toggles between its own mode and Alpha. For example, from AlphaShift,
        /// NumLock goes to Numeric, and a second NumLock returns to Alpha rather than to
        /// AlphaShift. Alt pressed in Numeric goes to Symbols. These handlers act through the
        /// static InputMode, so they change the shared instance's layout.
        /// </summary>
        private void OnKeyboardKeyUp(object sender, KeyPressedEventArgs e)
        {
            if (e.Key.Keys == Keys.ShiftKey)
            {
                if (InputMode == InputModeType.Alpha)
                    InputMode = InputModeType.AlphaShift;
                else
                    InputMode = InputModeType.Alpha;
            }
            else if (e.Key.Keys == Keys.NumLock)
            {
                if (InputMode == InputModeType.Numeric)
                    InputMode = InputModeType.Alpha;
                else
                    InputMode = InputModeType.Numeric;
            }
            else if (e.Key.Keys == Keys.Alt)
            {
                if (InputMode == InputModeType.Symbols)
                    InputMode = InputModeType.Alpha;
                else
                    InputMode = InputModeType.Symbols;
            }
        }

        private void OnKeyboardKeyDown(object sender, KeyPressedEventArgs e)
        {
        }

        /// <summary>
        /// Created when the type initializes. The getter builds a new instance only if this field
        /// is null.
        /// </summary>
        static InputPanel _inputPanelInstance = new InputPanel();

        public static InputPanel InputPanelInstance
        {
            get
            {
                if (_inputPanelInstance == null)
                    _inputPanelInstance = new InputPanel();
                return _inputPanelInstance;
            }
        }

        /// <summary>
        /// Adds the shared instance to the form's controls, which detaches it from any form it was
        /// on before. BringToFront keeps it drawn above the form's other controls.
        /// </summary>
        public static void ShowKeyboard(Form form)
        {
            form.Controls.Add(InputPanelInstance);
            InputPanelInstance.Visible = true;
            InputPanelInstance.BringToFront();
        }
        public static void HideKeyboard()
        {
            InputPanelInstance.Visible = false;
        }
        public static void ToggleKeyboard(Form form)
        {
            // Hides the keyboard only when it is on this form and visible. In every other case it
            // is shown on this form, which can move it from another form.
            if (form.Controls.Contains(InputPanelInstance) && InputPanelInstance.Visible)
                HideKeyboard();
            else
                ShowKeyboard(form);
        }

        /// <summary>
        /// Ordinals 0 to 3 must match the order in which InitializeComponent adds the layouts.
        /// </summary>
        public enum InputModeType
        {
            Alpha,
            AlphaShift,
            Numeric,
            Symbols
        }

        public static InputModeType InputMode
        {
            get
            {
                // If ActiveLayoutIndex were outside 0 to 3, this cast would produce an enum value
                // with no name.
                return (InputModeType)InputPanelInstance.ActiveLayoutIndex;
            }
            set
            {
                InputPanelInstance.ActiveLayoutIndex = (int)value;
            }
        }

        [System.Diagnostics.DebuggerNonUserCode]
        protected override void Dispose(bool disposing)
        {
            // When disposing, the descriptors are removed from the layouts, but the static caches
            // are kept for the next instance. When called with false, the caches are cleared
            // instead, so the next LoadLayout builds new descriptors.
            if (disposing)
            {
                if (_inputPanelInstance == this)
                    _inputPanelInstance = null;
                RemoveKeyDescriptors(KeyboardLayouts[0]);
                RemoveKeyDescriptors(KeyboardLayouts[1]);
                RemoveKeyDescriptors(KeyboardLayouts[2]);
                RemoveKeyDescriptors(KeyboardLayouts[3]);
            }
            else
            {
                AlphaKeyDescriptors = null;
                AlphaShiftKeyDescriptors = null;
                NumricKeyDescriptors = null;
                SymbolsKeyDescriptors = null;
            }


            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds four 162-pixel layouts from the Layout1 to Layout4 skin bitmaps and registers
        /// both key handlers. It adds the layouts in the order Alpha, AlphaShift, Numeric, Symbols,
        /// which fixes the indices used elsewhere. The 240x162 size matches the bounds tables.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InputPanel));
            Renvaren.Controls.Keyboard.Layout Alpha = new Renvaren.Controls.Keyboard.Layout();
            Renvaren.Controls.Keyboard.Layout AlphaShift = new Renvaren.Controls.Keyboard.Layout();
            Renvaren.Controls.Keyboard.Layout Numeric = new Renvaren.Controls.Keyboard.Layout();
            Renvaren.Controls.Keyboard.Layout Symbols = new Renvaren.Controls.Keyboard.Layout();
            this.SuspendLayout();
            // 
            // Options
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.KeyboardKeyUp += new Renvaren.Controls.Keyboard.KeyPressedEventHandler(OnKeyboardKeyUp);
            this.KeyboardKeyDown += new Renvaren.Controls.Keyboard.KeyPressedEventHandler(OnKeyboardKeyDown);
            // 
            // Alpha
            // 
            Alpha.Height = 162;
            Alpha.Name = "Alpha";
            Alpha.Skin = ((System.Drawing.Bitmap)(resources.GetObject("Layout1.Skin")));
            Alpha.SkinSelected = ((System.Drawing.Bitmap)(resources.GetObject("Layout1.SkinSelected")));
            Alpha.UseSkin = Renvaren.Controls.Keyboard.SkinType.OnlyImage;
            // 
            // AlphaShift
            // 
            AlphaShift.Height = 162;
            AlphaShift.Name = "AlphaShift";
            AlphaShift.Skin = ((System.Drawing.Bitmap)(resources.GetObject("Layout2.Skin")));
            AlphaShift.SkinSelected = ((System.Drawing.Bitmap)(resources.GetObject("Layout2.SkinSelected")));
            AlphaShift.UseSkin = Renvaren.Controls.Keyboard.SkinType.OnlyImage;
            // 
            // Numeric
            // 
            Numeric.Height = 162;
            Numeric.Name = "Numeric";
            Numeric.Skin = ((System.Drawing.Bitmap)(resources.GetObject("Layout3.Skin")));
            Numeric.SkinSelected = ((System.Drawing.Bitmap)(resources.GetObject("Layout3.SkinSelected")));
            Numeric.UseSkin = Renvaren.Controls.Keyboard.SkinType.OnlyImage;
            // 
            // Symbols
            // 
            Symbols.Height = 162;
            Symbols.Name = "Symbols";
            Symbols.Skin = ((System.Drawing.Bitmap)(resources.GetObject("Layout4.Skin")));
            Symbols.SkinSelected = ((System.Drawing.Bitmap)(resources.GetObject("Layout4.SkinSelected")));
            Symbols.UseSkin = Renvaren.Controls.Keyboard.SkinType.OnlyImage;
            // 
            // InputPanel
            // 
            this.KeyboardLayouts.Add(Alpha);
            this.KeyboardLayouts.Add(AlphaShift);
            this.KeyboardLayouts.Add(Numeric);
            this.KeyboardLayouts.Add(Symbols);
            this.Name = "InputPanel";
            this.Size = new System.Drawing.Size(240, 162);
            this.ResumeLayout(false);

        }
        
    }
}
