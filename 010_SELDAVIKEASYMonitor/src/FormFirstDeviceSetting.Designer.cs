namespace SELDAVIK.EASYMonitor
{
    partial class FormFirstDeviceSetting
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormFirstDeviceSetting));
            this.uiRollerPanelControl = new Renvaren.UIElements.Controls.UIRollerPanelControl();
            this.uiRoller1 = new Renvaren.UIElements.UIRoller();
            this.imageBox = new Renvaren.Controls.ImageBox.ImageBox();
            this.uiAnimatedLabelControl = new Renvaren.UIElements.Controls.UIAnimatedLabelControl();
            this.imageButtonStop = new Renvaren.Controls.OutlookControls.ImageButton();
            this.imageListEx1 = new Renvaren.Controls.ImageListEx();
            this.imageButtonPrevious = new Renvaren.Controls.OutlookControls.ImageButton();
            this.imageButtonNext = new Renvaren.Controls.OutlookControls.ImageButton();
            this.keyboardPro1 = new Renvaren.Controls.KeyboardPro.KeyboardPro(this, this.components);
            this.uiRollerPanelControl.SuspendElementLayout();
            this.uiAnimatedLabelControl.SuspendElementLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imageButtonStop)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageListEx1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageButtonPrevious)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageButtonNext)).BeginInit();
            this.SuspendLayout();
            // 
            // uiRollerPanelControl
            // 
            this.uiRollerPanelControl.CellMinimumSize = new System.Drawing.Size(350, 1);
            this.uiRollerPanelControl.Font = new System.Drawing.Font("Tahoma", 28F, System.Drawing.FontStyle.Regular);
            this.uiRollerPanelControl.ForeColor = System.Drawing.Color.Black;
            this.uiRollerPanelControl.Location = new System.Drawing.Point(416, 128);
            this.uiRollerPanelControl.Name = "uiRollerPanelControl";
            this.uiRollerPanelControl.Rollers.Add(this.uiRoller1);
            this.uiRollerPanelControl.Size = new System.Drawing.Size(358, 133);
            this.uiRollerPanelControl.TabIndex = 2;
            this.uiRollerPanelControl.SelectionChanged += new System.EventHandler(this.uiRollerPanelControlDeviceType_SelectionChanged);
            // 
            // uiRoller1
            // 
            this.uiRoller1.CellMinimumSize = new System.Drawing.Size(350, 1);
            this.uiRoller1.Name = "uiRoller1";
            this.uiRoller1.SelectedFont = new System.Drawing.Font("Tahoma", 28F, System.Drawing.FontStyle.Regular);
            this.uiRoller1.SelectedForeColor = System.Drawing.Color.Black;
            this.uiRoller1.StringData = new string[] {
        "Item 1",
        "Item 2",
        "Item 3"};
            this.uiRoller1.TouchScrollSensitivity = 2;
            // 
            // imageBox
            // 
            this.imageBox.BackColor = System.Drawing.SystemColors.Desktop;
            this.imageBox.Location = new System.Drawing.Point(13, 60);
            this.imageBox.Name = "imageBox";
            this.imageBox.Size = new System.Drawing.Size(380, 380);
            this.imageBox.TabIndex = 3;
            // 
            // uiAnimatedLabelControl
            // 
            this.uiAnimatedLabelControl.AnimationType = (Renvaren.UIElements.AnimationType)8;
            this.uiAnimatedLabelControl.BackColor = System.Drawing.Color.Navy;
            this.uiAnimatedLabelControl.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Bold);
            this.uiAnimatedLabelControl.ForeColor = System.Drawing.Color.White;
            this.uiAnimatedLabelControl.Location = new System.Drawing.Point(198, 12);
            this.uiAnimatedLabelControl.Name = "uiAnimatedLabelControl";
            this.uiAnimatedLabelControl.RoundedCornerRadius = 15;
            this.uiAnimatedLabelControl.Size = new System.Drawing.Size(402, 33);
            this.uiAnimatedLabelControl.TabIndex = 5;
            this.uiAnimatedLabelControl.Text = "_uiAnimatedLabelControl";
            this.uiAnimatedLabelControl.TextAlignment = default(Renvaren.Drawing.Alignment);
            // 
            // imageButtonStop
            // 
            this.imageButtonStop.AutoTransparent = false;
            this.imageButtonStop.FocusedBorderColor = System.Drawing.Color.Transparent;
            this.imageButtonStop.ImageDefault = ((System.Drawing.Image)(ImageManager1.GetImage("MyIcons.1336307157_button_grey_stop")));
            this.imageButtonStop.ImageList = ((System.Windows.Forms.ImageList)(this.imageListEx1));
            this.imageButtonStop.ImagePressed = ((System.Drawing.Image)(ImageManager1.GetImage("MyIcons.1336307143_button_blue_stop")));
            this.imageButtonStop.Location = new System.Drawing.Point(667, 324);
            this.imageButtonStop.Name = "imageButtonStop";
            this.imageButtonStop.PressedBackColor = System.Drawing.Color.Transparent;
            this.imageButtonStop.PressedBorderColor = System.Drawing.Color.Transparent;
            this.imageButtonStop.PressedForeColor = System.Drawing.Color.Transparent;
            this.imageButtonStop.Size = new System.Drawing.Size(128, 128);
            this.imageButtonStop.TabIndex = 6;
            this.imageButtonStop.Click += new System.EventHandler(this.imageButtonStop_Click);
            // 
            // imageListEx1
            // 
            this.imageListEx1.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.imageListEx1.Images.Add(((System.Drawing.Image)(resources.GetObject("imageListEx1.Images"))));
            this.imageListEx1.Images.Add(((System.Drawing.Image)(resources.GetObject("imageListEx1.Images1"))));
            this.imageListEx1.ImageSize = new System.Drawing.Size(128, 128);
            // 
            // imageButtonPrevious
            // 
            this.imageButtonPrevious.AutoTransparent = false;
            this.imageButtonPrevious.FocusedBorderColor = System.Drawing.Color.Transparent;
            this.imageButtonPrevious.ImageDefault = ((System.Drawing.Image)(ImageManager1.GetImage("MyIcons.1336301555_button_grey_rew")));
            this.imageButtonPrevious.ImageList = ((System.Windows.Forms.ImageList)(this.imageListEx1));
            this.imageButtonPrevious.ImagePressed = ((System.Drawing.Image)(ImageManager1.GetImage("MyIcons.1336301564_button_blue_rew")));
            this.imageButtonPrevious.Location = new System.Drawing.Point(399, 324);
            this.imageButtonPrevious.Name = "imageButtonPrevious";
            this.imageButtonPrevious.PressedBackColor = System.Drawing.Color.Transparent;
            this.imageButtonPrevious.PressedBorderColor = System.Drawing.Color.Transparent;
            this.imageButtonPrevious.PressedForeColor = System.Drawing.Color.Transparent;
            this.imageButtonPrevious.Size = new System.Drawing.Size(128, 128);
            this.imageButtonPrevious.TabIndex = 4;
            this.imageButtonPrevious.Click += new System.EventHandler(this.imageButtonPrevious_Click);
            // 
            // imageButtonNext
            // 
            this.imageButtonNext.AutoTransparent = false;
            this.imageButtonNext.FocusedBorderColor = System.Drawing.Color.Transparent;
            this.imageButtonNext.ImageDefault = ((System.Drawing.Image)(ImageManager1.GetImage("MyIcons.1336301584_button_grey_play")));
            this.imageButtonNext.ImageList = ((System.Windows.Forms.ImageList)(this.imageListEx1));
            this.imageButtonNext.ImagePressed = ((System.Drawing.Image)(ImageManager1.GetImage("MyIcons.1336301492_button_blue_play")));
            this.imageButtonNext.Location = new System.Drawing.Point(533, 324);
            this.imageButtonNext.Name = "imageButtonNext";
            this.imageButtonNext.PressedBackColor = System.Drawing.Color.Transparent;
            this.imageButtonNext.PressedBorderColor = System.Drawing.Color.Transparent;
            this.imageButtonNext.PressedForeColor = System.Drawing.Color.Transparent;
            this.imageButtonNext.Size = new System.Drawing.Size(128, 128);
            this.imageButtonNext.TabIndex = 1;
            this.imageButtonNext.Click += new System.EventHandler(this.imageButtonNext_Click);
            // 
            // FormFirstDeviceSetting
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.Desktop;
            this.ClientSize = new System.Drawing.Size(798, 455);
            this.ControlBox = false;
            this.Controls.Add(this.imageButtonStop);
            this.Controls.Add(this.uiAnimatedLabelControl);
            this.Controls.Add(this.imageButtonPrevious);
            this.Controls.Add(this.imageBox);
            this.Controls.Add(this.imageButtonNext);
            this.Controls.Add(this.uiRollerPanelControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.Name = "FormFirstDeviceSetting";
            this.Text = "FormFirstDeviceSetting";
            this.uiRollerPanelControl.ResumeElementLayout(false);
            this.uiAnimatedLabelControl.ResumeElementLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.imageButtonStop)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageListEx1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageButtonPrevious)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageButtonNext)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Renvaren.UIElements.Controls.UIRollerPanelControl uiRollerPanelControl;
        private Renvaren.UIElements.UIRoller uiRoller1;
        private Renvaren.Controls.OutlookControls.ImageButton imageButtonNext;
        private Renvaren.Controls.ImageListEx imageListEx1;
        private Renvaren.Controls.ImageBox.ImageBox imageBox;
        private Renvaren.Controls.OutlookControls.ImageButton imageButtonPrevious;
        private Renvaren.UIElements.Controls.UIAnimatedLabelControl uiAnimatedLabelControl;
        private Renvaren.Controls.OutlookControls.ImageButton imageButtonStop;
        private Renvaren.Controls.KeyboardPro.KeyboardPro keyboardPro1;
    }
}
