namespace SELDAVIK.EASYMonitor
{
    partial class FormMain
    {
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Button buttonLeft;
        private System.Windows.Forms.Button buttonRight;
        private System.Windows.Forms.Button buttonUp;
        private System.Windows.Forms.Button buttonDown;
        private System.Windows.Forms.Button buttonPlus;
        private System.Windows.Forms.Button buttonMinus;
        private System.Windows.Forms.Button buttonSave;
        private System.Windows.Forms.Button buttonMoveResize;
        private System.Windows.Forms.Button buttonWindowCorner;
        private System.Windows.Forms.ComboBox comboBoxTick;
        private System.Windows.Forms.Button buttonMP85;
        private System.Windows.Forms.Button buttonHelp;
        private System.Windows.Forms.Panel panelWindow;
        private System.Windows.Forms.Panel oiçà;
        private System.Windows.Forms.Panel panelResultMain;
        private System.Windows.Forms.GroupBox groupBoxEvaluation;
        private System.Windows.Forms.Panel panelleft;
        private System.Windows.Forms.Panel panelright;
        private System.Windows.Forms.Label labelResultLeft;
        private System.Windows.Forms.Label labelResultRight;
        private System.Windows.Forms.Label labelResultLeftValue;
        private System.Windows.Forms.Label labelResultRightValue;
        private System.Windows.Forms.Panel panelChargeStatus;
        private System.Windows.Forms.Label labelChargeStatus;
        private System.Windows.Forms.ProgressBar progressBarBattery;
        public System.Windows.Forms.CheckBox imageButtonZoom2;
        private System.Windows.Forms.Button imagebuttonUnzoom;
        private System.Windows.Forms.Timer timerSplashScreenMain;
    }
}
