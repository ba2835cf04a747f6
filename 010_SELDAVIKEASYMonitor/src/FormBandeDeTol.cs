/*
 * Lets the user rebuild a device's tolerance band from its last measured curve. On load, InitUI
 * reads the curve, the stored band, the range window and the point count from the connected MP85
 * and plots them. Pressing Enter in either offset box stores the offsets in OffsetX and OffsetY,
 * and the combo box sets NumberOfPoint_write. buttonBuild_Click offsets every curve segment
 * sideways into a dense closed outline, resamples it to twice the chosen count and draws the
 * result, which enables Save. buttonSave_Click then writes those points to the device and saves
 * the active parameter set, so Build must succeed before Save can run.
 */
namespace SELDAVIK.EASYMonitor {
    using System;
    using System.Text;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Globalization;

    using SELDAVIK.MP85AToolkit;
    using SELDAVIK.Common.GraphImp.ComponentOne;
    using SELDAVIK.Common.Types;
    using Microsoft.WindowsCE.Forms;
    using SELDAVIK.Communication;
    using Utility;
    using Renvaren.Controls.OutlookControls;
    using Point = SELDAVIK.Common.Types.Point;
    using Rectangle = SELDAVIK.Common.Types.Rectangle;

    public class FormBandeDeTol : Form {

        #region Member

        /// <summary>
        /// Device link shared with the parent form; InitUI, the Enter handler and Save act only
        /// while it reports IsConnected.
        /// </summary>
        private MP85 mDevice = null;
        private Diagram mDiagramImplementation2 = null;
        /// <summary>
        /// Band as stored in the device, read in InitUI and drawn until a new band is built.
        /// </summary>
        private Point[] mToleranceBand = null;
        /// <summary>
        /// Dense outline built from the curve: 2L points for a curve of L points, with the upper
        /// side at indices 0..L-2 and the lower side at L..2L-2 running backwards.
        /// </summary>
        private Point[] mToleranceband2 = null;
        /// <summary>
        /// Band written to the device: 2 × NumberOfPoint_write points forming one closed loop.
        /// </summary>
        private Point[] mToleranceband3 = null;
        private Rectangle mRangeWindow = null;

        private float[] CurveDataX;
        private float[] CurveDataY;
        private UInt16 NumberOfPoint;

        private FormMain frmParent;

        /// <summary>
        /// Offsets in the curve's X and Y units; they are stored when Enter is pressed in either
        /// box and re-parsed by Build.
        /// </summary>
        private float OffsetX, OffsetY;

        /// <summary>
        /// Range window width and height, used to pad the plotted axes.
        /// </summary>
        private double DiffX, DiffY;
        private double MinX, MaxX;
        private double MinY, MaxY;
        /// <summary>
        /// Support point count chosen in the combo box; the written band has twice this many
        /// points.
        /// </summary>
        private UInt16 NumberOfPoint_write;

        private SELDAVIK.Communication.SDO.DefinitionUInt16 SDO_DecimalPointX;
        private SELDAVIK.Communication.SDO.DefinitionUInt16 SDO_DecimalPointY;
        private UInt16 DecimalPointX, DecimalPointY;
        private string mDecimalPointX, mDecimalPointY;

        /// <summary>
        /// Scratch values for the geometry in Build: B and C are segment ends, D holds the offsets,
        /// and A is an end point of the curve.
        /// </summary>
        private float Ax, Ay, Bx, By, Cx, Cy, Dx, Dy;

        private System.ComponentModel.IContainer components;

        private bool allowSpace;

        /// <summary>
        /// Slope and intercept of the line used to extrapolate the band's end caps.
        /// </summary>
        private float CoefA;
        private float CoefB;
        /// <summary>
        /// Length of the current segment measured in offset units, used to normalise the
        /// perpendicular step.
        /// </summary>
        private float n;

        #endregion // Member

        #region Constructor

        /**
        * Constructor.
        */
        public FormBandeDeTol(ref MP85 Device, Diagram DiagramImplementation, FormMain frm) {
            // InitUI later replaces this diagram with one bound to this form's own chart.
            this.mDevice = Device;
            this.mDiagramImplementation2 = DiagramImplementation;
            InitializeComponent();
            this.frmParent = frm;
        }
        #endregion // Constructor

        #region InitUI
        /**
         * initialize UI items i.e. ciclableTextBoxes, labels, buttons, curves, tolerance band etc.
         */
        public void InitUI() {
            // check connection
            if (this.mDevice.IsConnected == true) {
                // Number of support points
                for (int i = 2; i <= 16; i++) {
                    // Items run 4, 6, …, 32, so index k means k*2+4 points;
                    // comboBoxToleranceWindow_SelectedValueChanged uses the same mapping.
                    this.comboBoxToleranceBand.Items.Add(i * 2);
                }
                this.buttonSave.Enabled = false;
                this.CurveDataX = this.mDevice.Process.Curve.VectorX;
                this.CurveDataY = this.mDevice.Process.Curve.VectorY;
                this.NumberOfPoint = this.mDevice.Evaluation.ToleranceBand.PointCount;
                // Setting the index raises SelectedIndexChanged, which fills NumberOfPoint_write.
                // Integer division maps an odd count down: 9 gives 9/2-2 = 2, the item 8. A device
                // without a band (fewer than 4 points) shows the first item, 4.
                this.comboBoxToleranceBand.SelectedIndex = Math.Max(0, NumberOfPoint / 2 - 2);               
                

                //show tolerance band for current curve
                this.mDiagramImplementation2 = new Diagram(ref diagramCurve2);
                this.mRangeWindow = new Rectangle();
                this.mRangeWindow.TopLeft = this.mDevice.Evaluation.RangeWindow.TopLeft;
                this.mRangeWindow.BottomRight = this.mDevice.Evaluation.RangeWindow.BottomRight;
                this.mToleranceBand = this.mDevice.Evaluation.ClosedToleranceBand.GetPoints();
                // The stored band is drawn in black; the curve is drawn in red on plot 0 below.
                this.mDiagramImplementation2.DrawPolygon(ref this.mToleranceBand, Color.Black);
               
                // Height is TopLeft minus BottomRight because the window's top edge has the larger
                // Y.
                this.DiffX = this.mRangeWindow.BottomRight.X - this.mRangeWindow.TopLeft.X;
                this.DiffY = (this.mRangeWindow.TopLeft.Y - this.mRangeWindow.BottomRight.Y);
                
                // Each axis is widened by 10% of the window on both sides, so an X window of
                // 0..100 is shown as -10..110.
                this.MinX = this.mRangeWindow.TopLeft.X - (this.DiffX * 0.1);
                this.MaxX = this.mRangeWindow.BottomRight.X + (this.DiffX * 0.1);
                this.MinY = this.mRangeWindow.BottomRight.Y - (this.DiffY * 0.1);
                this.MaxY = this.mRangeWindow.TopLeft.Y + (this.DiffY * 0.1);
                
                this.mDiagramImplementation2.SetRangeX(this.MinX, this.MaxX);
                this.mDiagramImplementation2.SetRangeY(this.MinY, this.MaxY);
                this.mDiagramImplementation2.init(2, 4000);
                this.mDiagramImplementation2.Plots[0].LineColor = Color.Red;
                this.mDiagramImplementation2.ClearAllPlots();
                this.mDiagramImplementation2.Plots[0].SetData(ref this.CurveDataX, ref this.CurveDataY);

                this.mDiagramImplementation2.Repaint();

                this.SDO_DecimalPointX = new SELDAVIK.Communication.SDO.DefinitionUInt16(8480, 1, SELDAVIK.Communication.SDO.Access.READ);
                this.SDO_DecimalPointY = new SELDAVIK.Communication.SDO.DefinitionUInt16(8480, 2, SELDAVIK.Communication.SDO.Access.READ);
                this.DecimalPointX = this.mDevice.Connection.ReadSDO(this.SDO_DecimalPointX);
                this.DecimalPointY = this.mDevice.Connection.ReadSDO(this.SDO_DecimalPointY);
                // Values 1..5 become format strings with that many decimals; any other value
                // leaves the string empty.
                this.mDecimalPointX = "";
                this.mDecimalPointY = "";
                if (this.DecimalPointX == 1) { this.mDecimalPointX = "0.0"; }
                if (this.DecimalPointX == 2) { this.mDecimalPointX = "0.00"; }
                if (this.DecimalPointX == 3) { this.mDecimalPointX = "0.000"; }
                if (this.DecimalPointX == 4) { this.mDecimalPointX = "0.0000"; }
                if (this.DecimalPointX == 5) { this.mDecimalPointX = "0.00000"; }

                if (this.DecimalPointY == 1) { this.mDecimalPointY = "0.0"; }
                if (this.DecimalPointY == 2) { this.mDecimalPointY = "0.00"; }
                if (this.DecimalPointY == 3) { this.mDecimalPointY = "0.000"; }
                if (this.DecimalPointY == 4) { this.mDecimalPointY = "0.0000"; }
                if (this.DecimalPointY == 5) { this.mDecimalPointY = "0.00000"; }
                // Each unit label shows its channel's physical unit next to the matching offset
                // box.
                this.labelUnitX.Text = this.mDevice.ChannelX.Scaling.PhysicalUnit.ToString();
                this.labelUnitY.Text = this.mDevice.ChannelY.Scaling.PhysicalUnit.ToString();
                // Initialize the textbox   without reading the value on the display (using C# it is impossible to make the textbox uncliclkable)
                if (this.clickableTextBoxXoffset.Text == "") { this.clickableTextBoxXoffset.Text = Convert.ToString(0); }
                if (this.clickableTextBoxYoffset.Text == "") { this.clickableTextBoxYoffset.Text = Convert.ToString(0); }
            }
        }
        #endregion // InitUI

        #region Events

        /**
         * FormBandeDeTol Load
         */
        private void FormBandeDeTol_Load(object sender, EventArgs e) {
            // All device reads happen here, when the form loads, rather than in the constructor.
            InitUI();
        }

        /**
         * Click on end textbox
         */

        private void labelWindow_Clicked(object sender, EventArgs e) {
            // Shows the soft keyboard for typing an offset; Enter, Esc or Build hide it again.
            this.inputPanel1.Enabled = true;
        }

        /**
         * keyPress on end textbox
         */
        private void labelWindowName_KeyPress(object sender, KeyPressEventArgs e) {
            // filtering characters inserted whith keyboard
            TextBox box = (TextBox)sender;
            // The current culture decides which decimal separator and minus sign are accepted.
            NumberFormatInfo NumberFormat = CultureInfo.CurrentCulture.NumberFormat;
            String Separator = e.KeyChar.ToString();
            String DecimalSeparator = NumberFormat.NumberDecimalSeparator;
            String GroupSeparator = NumberFormat.NumberGroupSeparator;
            String NegativeSign = NumberFormat.NegativeSign;
            // Anything other than a digit, that separator, the minus sign or backspace (8) is
            // swallowed; a space passes only when allowSpace is true. Enter and Esc are swallowed
            // too, but they are still acted on below.
            if ((!Char.IsDigit(e.KeyChar))
            && (!Separator.Equals(DecimalSeparator))
            && (!Separator.Equals(NegativeSign))
            && ((e.KeyChar) != 8))
            {
                if ((!this.allowSpace) || (e.KeyChar != ' ')) {e.Handled = true;}
            }
            // Enter parses both boxes, Y first. If parsing throws, any value not yet parsed keeps
            // its previous value, and the error is logged and shown.
            if (e.KeyChar == 13) { // if enter key
                this.inputPanel1.Enabled = false;
                if (this.mDevice.IsConnected) {
                    try {
                        this.OffsetY = float.Parse(this.clickableTextBoxYoffset.Text);
                        this.OffsetX = float.Parse(this.clickableTextBoxXoffset.Text);
                    }
                    catch (Exception ex) {
                        MyLogging.MyLogging.LogMyState(ex, this.Name, "labelWindowName_KeyPress()");
                        MyMessageBox.MyMessageBox.ShowBox(ex.Message + " labelWindowName_KeyPress()", false, Color.Maroon);
                    }
                }
            }
            // Esc only hides the keyboard; the typed text stays and is read at the next Enter or
            // Build.
            if (e.KeyChar == 27) { // if esc key
                this.inputPanel1.Enabled = false;
            }
        }

        /**
         * click on buttonClose
         */
        private void buttonClose_Click(object sender, EventArgs e) {
            this.Close();
        }

        private void comboBoxToleranceWindow_SelectedValueChanged(object sender, EventArgs e){
            // Maps the index back to a point count: index 2 gives 2*2+4 = 8.
            this.NumberOfPoint_write = (UInt16) (this.comboBoxToleranceBand.SelectedIndex*2 + 4);
        }
      
        private void buttonBuild_Click(object sender, EventArgs e)
        {
            // The parent's flag is raised for the whole build and cleared at the end on every
            // path, including the message-box exits.
            this.frmParent.Process_Bit = true;
            // The offsets are taken from the boxes as they are now; text that is not a number
            // counts as 0.
            float.TryParse(this.clickableTextBoxYoffset.Text, out this.OffsetY);
            float.TryParse(this.clickableTextBoxXoffset.Text, out this.OffsetX);
            if (this.OffsetX != 0 && this.OffsetY != 0)
            {
                // The curve needs more points than the band: more than 16 for 8 support points.
                if (this.CurveDataX.Length > (this.NumberOfPoint_write * 2))
                {
                    try
                    {
                        
                        // Tolerance Band Processing
                        this.inputPanel1.Enabled = false;
                        this.OffsetY = float.Parse(this.clickableTextBoxYoffset.Text);
                        this.OffsetX = float.Parse(this.clickableTextBoxXoffset.Text);
                        // The measured point count, not the array length, scales the resampling
                        // step below.
                        UInt16 NbOfPoints = this.mDevice.Process.Curve.NumberOfMeasuredPoints;
                        
                        this.NumberOfPoint = this.NumberOfPoint_write;
                        // Building ToleranceBand from Curve
                        this.mToleranceband2 = new Point[this.CurveDataX.Length * 2];
                        int i;

                        // Each segment B→C is scaled by the offsets and its unit normal is taken.
                        // That normal, scaled back, is added to and subtracted from B, so the two
                        // points lie on an ellipse around B with half-axes OffsetX and OffsetY.
                        for (i = 0; i < this.CurveDataX.Length - 1; i++)
                        {
                            this.Bx = this.CurveDataX[i];
                            this.By = this.CurveDataY[i];
                            int j = i + 1;
                            while (j < this.CurveDataX.Length - 1 && this.CurveDataX[j] == this.Bx && this.CurveDataY[j] == this.By) { j++; }
                            this.Cx = this.CurveDataX[j];
                            this.Cy = this.CurveDataY[j];
                            this.Dx = this.OffsetX;
                            this.Dy = this.OffsetY;
                            this.mToleranceband2[i] = new Point();
                            this.mToleranceband2[this.CurveDataX.Length * 2 - i - 2] = new Point();
                                                        
                            // Example: B=(0,0), C=(1,0) and offsets 0.5 and 2 give n = 1/0.5 = 2,
                            // an upper point (0,2) and a lower point (0,-2). A vertical step to
                            // C=(0,1) gives n = 0.5 and the points (-0.5,0) and (0.5,0).
                            this.n = (float)Math.Abs(Math.Sqrt(Math.Pow((double)((this.Cy - this.By) / this.Dy), 2) + Math.Pow((double)((this.Cx - this.Bx) / this.Dx), 2)));
                            if (this.n == 0 && i > 0)
                            {
                                this.mToleranceband2[i].X = this.mToleranceband2[i - 1].X + (this.Bx - this.CurveDataX[i - 1]);
                                this.mToleranceband2[i].Y = this.mToleranceband2[i - 1].Y + (this.By - this.CurveDataY[i - 1]);
                                this.mToleranceband2[this.CurveDataX.Length * 2 - i - 2].X = this.mToleranceband2[this.CurveDataX.Length * 2 - i - 1].X + (this.Bx - this.CurveDataX[i - 1]);
                                this.mToleranceband2[this.CurveDataX.Length * 2 - i - 2].Y = this.mToleranceband2[this.CurveDataX.Length * 2 - i - 1].Y + (this.By - this.CurveDataY[i - 1]);
                                continue;
                            }
                            
                            this.mToleranceband2[i].Y = ((this.Cx - this.Bx) / this.Dx * (this.Dy / this.n)) + this.By;
                            this.mToleranceband2[i].X = -((this.Cy - this.By) / this.Dy) * (this.Dx / this.n) + this.Bx;

                            // The lower point is stored from the end backwards, so indices 0..L-2
                            // followed by L..2L-2 walk once round the curve.
                            this.mToleranceband2[this.CurveDataX.Length * 2 - i - 2].Y = -((this.Cx - this.Bx) / this.Dx * (this.Dy / this.n)) + this.By;
                            this.mToleranceband2[this.CurveDataX.Length * 2 - i - 2].X = ((this.Cy - this.By) / this.Dy * (this.Dx / this.n)) + this.Bx;
                        }
                        // Slots L-1 and 2L-1 belong to no segment and are only filled with new
                        // points.
                        this.mToleranceband2[this.CurveDataX.Length * 2 - 1] = new Point();
                        this.mToleranceband2[this.CurveDataX.Length - 1] = new Point();
                        this.mToleranceband3 = new Point[this.NumberOfPoint_write * 2];

                        // Example: 400 measured points and 8 support points give a factor of 50.
                        float factor = (float) NbOfPoints / (float) this.NumberOfPoint_write;
                        // first point
                        this.Ax = this.CurveDataX[0];
                        this.Ay = this.CurveDataY[0];
                        // Finds the first later point that differs from the start in both X and Y,
                        // which gives a slope for the left cap.
                        for (i = 1; i < this.CurveDataX.Length-1; i++){
                            this.By = this.CurveDataY[i];
                            this.Bx = this.CurveDataX[i];
                            if ((this.By != this.Ay) && (this.Bx != this.Ax)) { break; }
                        }
                        this.CoefA = (this.By - this.Ay) / (this.Bx - this.Ax);
                        this.CoefB = this.Ay - (CoefA * this.Ax);
                        this.mToleranceband3[0] = new Point();
                        // The left cap lies on that line, OffsetX to the left of the curve's first
                        // point.
                        this.mToleranceband3[0].X = this.Ax - this.OffsetX;
                        this.mToleranceband3[0].Y = (this.CoefA * (float)this.mToleranceband3[0].X) + this.CoefB;

                        for (i = 1; i < (this.NumberOfPoint_write * 2); i++)
                        {
                            // Takes every factor-th outline point. With factor 50 and a 400-point
                            // curve, i=3 takes index round(149) = 149 and i=15 takes 749 on the
                            // lower side.
                            this.mToleranceband3[i] = this.mToleranceband2[(int)Math.Round(i * factor - 1)];
                        }

                       
                        // last point
                        this.Ax = this.CurveDataX[CurveDataX.Length - 1];
                        this.Ay = this.CurveDataY[CurveDataX.Length - 1];
                        // Runs the same search backwards from the last point to get the slope for
                        // the right cap.
                        for (i = CurveDataX.Length - 1; i > 0; i--){
                            this.By = this.CurveDataY[i];
                            this.Bx = this.CurveDataX[i];
                            if ((this.By != this.Ay) && (this.Bx != this.Ax)) { break; }
                        }
                        this.CoefA = (this.By - this.Ay) / (this.Bx - this.Ax);
                        this.CoefB = this.Ay - (CoefA * this.Ax);
                        // Index NumberOfPoint_write is the right cap, OffsetX beyond the last
                        // point; it overwrites the point sampled there.
                        this.mToleranceband3[this.NumberOfPoint_write] = new Point();
                        this.mToleranceband3[this.NumberOfPoint_write].X = this.Ax + this.OffsetX;
                        this.mToleranceband3[this.NumberOfPoint_write].Y = (this.CoefA * (float)this.mToleranceband3[this.NumberOfPoint_write].X) + this.CoefB;

                        // The four points next to the caps are pinned to the outline's ends.
                        // Indices 1 and 2N-1 take the upper and lower points at the first curve
                        // point, and N-1 and N+1 take those at the start of the last segment.
                        this.mToleranceband3[1] = this.mToleranceband2[0];
                        this.mToleranceband3[this.NumberOfPoint_write - 1] = this.mToleranceband2[this.CurveDataX.Length - 2];
                        this.mToleranceband3[this.NumberOfPoint_write + 1] = this.mToleranceband2[this.CurveDataX.Length];
                        this.mToleranceband3[(this.NumberOfPoint_write * 2) - 1] = this.mToleranceband2[(this.CurveDataX.Length * 2) - 2];

                        // Only the new band is shown; the stored band drawn in InitUI is removed.
                        this.mDiagramImplementation2.RemoveAllAnnotations();
                        this.mDiagramImplementation2.DrawPolygon(ref this.mToleranceband3, Color.Black);
                        // Save is enabled only when this whole build succeeds.
                        this.buttonSave.Enabled = true;
                    }
                    catch (Exception ex)
                    {
                        MyLogging.MyLogging.LogMyState(ex, this.Name, "buttonBuild_Click()");
                        MyMessageBox.MyMessageBox.ShowBox(ex.Message + " buttonBuild_Click()", false, Color.Maroon);
                    }
                }
                else
                {
                    MessageBox.Show("Curve too short !!!");
                }
            }
            else
            {
                MessageBox.Show("Offset = 0 !!!");
            }
            this.frmParent.Process_Bit = false;
        }

        /**
         * Click on save button
         */

        private void buttonSave_Click(object sender, EventArgs e)
        {
            // Prenvet useless repeating writings
            this.frmParent.Process_Bit = true;
            if (this.mDevice.IsConnected)
            {
                try
                {
                    // The count is written before the points. The 2N points go to 1-based indices,
                    // at most 64 for 32 support points, which fits in a byte.
                    this.mDevice.Evaluation.ToleranceBand.PointCount = (UInt16)(this.mToleranceband3.Length / 2);

                    for (int i = 0; i < mToleranceband3.Length; i++)
                    {
                        this.mDevice.Evaluation.ClosedToleranceBand.SetPoint((byte)(i + 1), this.mToleranceband3[i]);
                    }
                    
                     uint ReadTimeout = this.mDevice.Connection.ReadTimeout;
                     uint WriteTimeout = this.mDevice.Connection.WriteTimeout;
                     // Both timeouts are set to 10000 for the save, then the previous values are
                     // put back.
                     this.mDevice.Connection.ReadTimeout = 10000;
                     this.mDevice.Connection.WriteTimeout = 10000;
                     try
                     {
                         // The band goes into whichever parameter set is active now.
                         UInt16 loadedPset = this.mDevice.CurrentParameterset;
                         mDevice.SaveParameterSet(loadedPset);
                     }
                     finally
                     {
                         this.mDevice.Connection.ReadTimeout = ReadTimeout;
                         this.mDevice.Connection.WriteTimeout= WriteTimeout;
                     }
                   
                    // Tells the parent form that the device data changed; Save stays disabled
                    // until the next build.
                    this.frmParent.updateBit = true;
                    this.buttonSave.Enabled = false;
                } catch (Exception ex) {
                    MyLogging.MyLogging.LogMyState(ex, this.Name, "buttonSave_Click()");
                    MyMessageBox.MyMessageBox.ShowBox(ex.Message + " buttonSave_Click()", false, Color.Maroon);
                }
            }
            this.frmParent.Process_Bit = false;
        }
        #endregion

        // Snapshot ctrl + E
        private void FormBandeDeTol_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is set, so Ctrl+E reaches the form whichever control has focus. The file
            // is named after the form, FormBandeDeTol.bmp.
            if (e.Control && e.KeyCode == Keys.E) // save snapshot
            {
                Utility.ScreenShot.ScreenShot SS = new Utility.ScreenShot.ScreenShot();
                SS.Snapshot(this.Name.ToString() + ".bmp");
            }
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Clean allocated ressources
        /// </summary>
        protected override void Dispose(bool disposing){
            if (disposing && (this.components != null)){
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormBandeDeTol));
            this.inputPanel1 = new Microsoft.WindowsCE.Forms.InputPanel();
            this.buttonClose = new System.Windows.Forms.Button();
            this.comboBoxToleranceBand = new System.Windows.Forms.ComboBox();
            this.buttonBuild = new System.Windows.Forms.Button();
            this.clickableTextBoxYoffset = new ClickableTextBox.ClickableTextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.clickableTextBoxXoffset = new ClickableTextBox.ClickableTextBox();
            this.diagramCurve2 = new C1.Win.C1Chart.C1Chart();
            this.buttonSave = new System.Windows.Forms.Button();
            this.labelUnitX = new System.Windows.Forms.Label();
            this.labelUnitY = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonClose.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.buttonClose.Location = new System.Drawing.Point(38, 409);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(76, 32);
            this.buttonClose.TabIndex = 50;
            this.buttonClose.Text = "Close";
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // comboBoxToleranceBand
            // 
            this.comboBoxToleranceBand.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.comboBoxToleranceBand.Location = new System.Drawing.Point(8, 67);
            this.comboBoxToleranceBand.Name = "comboBoxToleranceBand";
            this.comboBoxToleranceBand.Size = new System.Drawing.Size(76, 29);
            this.comboBoxToleranceBand.TabIndex = 59;
            this.comboBoxToleranceBand.SelectedIndexChanged += new System.EventHandler(this.comboBoxToleranceWindow_SelectedValueChanged);
            // 
            // buttonBuild
            // 
            this.buttonBuild.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonBuild.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonBuild.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.buttonBuild.Location = new System.Drawing.Point(38, 333);
            this.buttonBuild.Name = "buttonBuild";
            this.buttonBuild.Size = new System.Drawing.Size(76, 32);
            this.buttonBuild.TabIndex = 64;
            this.buttonBuild.Text = "Build";
            this.buttonBuild.Click += new System.EventHandler(this.buttonBuild_Click);
            // 
            // clickableTextBoxYoffset
            // 
            this.clickableTextBoxYoffset.Location = new System.Drawing.Point(8, 208);
            this.clickableTextBoxYoffset.Name = "clickableTextBoxYoffset";
            this.clickableTextBoxYoffset.Size = new System.Drawing.Size(80, 21);
            this.clickableTextBoxYoffset.TabIndex = 65;
            this.clickableTextBoxYoffset.Clicked += new ClickableTextBox.ClickableTextBox.onClick(this.labelWindow_Clicked);
            this.clickableTextBoxYoffset.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.labelWindowName_KeyPress);
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.SystemColors.Desktop;
            this.label1.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.label1.ForeColor = System.Drawing.Color.Black;
            this.label1.Location = new System.Drawing.Point(8, 185);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(80, 20);
            this.label1.Text = "Y offset";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.SystemColors.Desktop;
            this.label2.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.label2.ForeColor = System.Drawing.Color.Black;
            this.label2.Location = new System.Drawing.Point(8, 44);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(83, 20);
            this.label2.Text = "Section NB";
            // 
            // label5
            // 
            this.label5.BackColor = System.Drawing.SystemColors.Desktop;
            this.label5.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.label5.ForeColor = System.Drawing.Color.Black;
            this.label5.Location = new System.Drawing.Point(8, 114);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(80, 20);
            this.label5.Text = "X offset";
            this.label5.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // clickableTextBoxXoffset
            // 
            this.clickableTextBoxXoffset.Location = new System.Drawing.Point(8, 137);
            this.clickableTextBoxXoffset.Name = "clickableTextBoxXoffset";
            this.clickableTextBoxXoffset.Size = new System.Drawing.Size(80, 21);
            this.clickableTextBoxXoffset.TabIndex = 80;
            this.clickableTextBoxXoffset.Clicked += new ClickableTextBox.ClickableTextBox.onClick(this.labelWindow_Clicked);
            this.clickableTextBoxXoffset.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.labelWindowName_KeyPress);
            // 
            // diagramCurve2
            // 
            this.diagramCurve2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.diagramCurve2.LicensingInformation.LicenseToken = "<license-token>";
            this.diagramCurve2.Location = new System.Drawing.Point(173, 13);
            this.diagramCurve2.Name = "diagramCurve2";
            this.diagramCurve2.PropBag = resources.GetString("diagramCurve2.PropBag");
            this.diagramCurve2.Size = new System.Drawing.Size(612, 400);
            this.diagramCurve2.TabIndex = 86;
            // 
            // buttonSave
            // 
            this.buttonSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSave.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonSave.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.buttonSave.Location = new System.Drawing.Point(38, 371);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(76, 32);
            this.buttonSave.TabIndex = 98;
            this.buttonSave.Text = "Save";
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // labelUnitX
            // 
            this.labelUnitX.BackColor = System.Drawing.SystemColors.Desktop;
            this.labelUnitX.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.labelUnitX.Location = new System.Drawing.Point(90, 137);
            this.labelUnitX.Name = "labelUnitX";
            this.labelUnitX.Size = new System.Drawing.Size(80, 37);
            this.labelUnitX.Text = "UnitX";
            // 
            // labelUnitY
            // 
            this.labelUnitY.BackColor = System.Drawing.SystemColors.Desktop;
            this.labelUnitY.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.labelUnitY.Location = new System.Drawing.Point(90, 208);
            this.labelUnitY.Name = "labelUnitY";
            this.labelUnitY.Size = new System.Drawing.Size(80, 37);
            this.labelUnitY.Text = "UnitY";
            // 
            // FormBandeDeTol
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.Desktop;
            this.ClientSize = new System.Drawing.Size(800, 480);
            this.ControlBox = false;
            this.Controls.Add(this.labelUnitY);
            this.Controls.Add(this.labelUnitX);
            this.Controls.Add(this.buttonSave);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonBuild);
            this.Controls.Add(this.clickableTextBoxYoffset);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.clickableTextBoxXoffset);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.comboBoxToleranceBand);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.diagramCurve2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormBandeDeTol";
            this.Text = "ToleranceBand Editor";
            this.Load += new System.EventHandler(this.FormBandeDeTol_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormBandeDeTol_KeyDown);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Soft keyboard: enabled when an offset box is clicked, and disabled by Enter, Esc or
        /// Build.
        /// </summary>
        private Microsoft.WindowsCE.Forms.InputPanel inputPanel1;
        private System.Windows.Forms.Button buttonClose;
        /// <summary>
        /// Its SelectedIndexChanged handler sets NumberOfPoint_write from the chosen index.
        /// </summary>
        private System.Windows.Forms.ComboBox comboBoxToleranceBand;
        private Button buttonBuild;
        private ClickableTextBox.ClickableTextBox clickableTextBoxYoffset;
        private Label label1;
        private Label label2;
        private Label label5;
        private ClickableTextBox.ClickableTextBox clickableTextBoxXoffset;
        /// <summary>
        /// Enabled only after a successful build, and disabled again after a save.
        /// </summary>
        private Button buttonSave;
        private C1.Win.C1Chart.C1Chart diagramCurve2;
        private Label labelUnitX;
        private Label labelUnitY;
        #endregion
    }
}
