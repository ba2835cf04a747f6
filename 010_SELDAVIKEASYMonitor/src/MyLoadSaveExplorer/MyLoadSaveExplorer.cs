/*
 * Lets the user pick a file to load, or a folder and a name to save under. A folder tree fills
 * itself on demand from m_folders. Each folder selection refreshes a list of files that match one
 * wildcard pattern. The tree footer stores the current folder plus the pattern, and the OK handler
 * reads that back in save mode. The full path is returned through SelectedFileWithPath, and
 * DialogResult tells the caller whether to use it.
 */
using CompactFramework.Utilities.Localization;
using Renvaren.Controls.AdvancedList;
using Renvaren.Controls.AdvancedTree;
using Renvaren.Controls.CommonControls;
using Renvaren.Controls.OutlookControls;
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Utility.ScreenShot;

namespace MyLoadSaveExplorer{
    /// <summary>
    /// Modal dialog that runs in load mode or save mode, with a fixed 800x480 layout: the tree on
    /// the left, the file list on the right, and the name entry and buttons along the bottom.
    /// </summary>
    public class MyLoadSaveExplorer : Form{
        private System.ComponentModel.IContainer components = null;
        private Renvaren.Controls.AdvancedTree.NodeTemplate HeaderTemplate;
        private Renvaren.Controls.AdvancedTree.TextCell textCell1;
        private Renvaren.Controls.AdvancedTree.ButtonCell buttonCell1;
        private Renvaren.Controls.AdvancedTree.NodeTemplate Folder;
        private Renvaren.Controls.AdvancedTree.TextCell textCell2;
        private Renvaren.Controls.AdvancedTree.ImageCell imageCell1;
        private Renvaren.Controls.AdvancedTree.NodeTemplate SubFolder;
        private Renvaren.Controls.AdvancedTree.TextCell textCell3;
        private Renvaren.Controls.AdvancedTree.ImageCell imageCell2;
        private Renvaren.Controls.AdvancedTree.NodeTemplate FooterTemplate;
        private Renvaren.Controls.AdvancedTree.ButtonCell buttonCell2;
        private Renvaren.Controls.AdvancedTree.ButtonCell buttonCell3;
        private Renvaren.Controls.AdvancedTree.NodeTemplate Files;
        private Renvaren.Controls.AdvancedTree.TextCell textCell4;
        private Renvaren.Controls.AdvancedTree.TextCell textCell5;
        private Renvaren.Controls.AdvancedTree.TextCell textCell6;
        private Renvaren.Controls.AdvancedTree.TextCell textCell7;
        private System.Windows.Forms.ImageList imageList1;
        private Renvaren.Controls.AdvancedTree.NodeTemplate nodeTemplate1;
        private Renvaren.Controls.AdvancedTree.TextCell textCell8;
        private Renvaren.Controls.AdvancedTree.ButtonCell buttonCell4;
        private Renvaren.Controls.AdvancedTree.NodeTemplate nodeTemplate2;
        private Renvaren.Controls.AdvancedTree.TextCell textCell9;
        private Renvaren.Controls.AdvancedTree.ImageCell imageCell3;
        private Renvaren.Controls.AdvancedTree.NodeTemplate nodeTemplate3;
        private Renvaren.Controls.AdvancedTree.TextCell textCell10;
        private Renvaren.Controls.AdvancedTree.ImageCell imageCell4;
        private Renvaren.Controls.AdvancedTree.NodeTemplate nodeTemplate4;
        private Renvaren.Controls.AdvancedTree.ButtonCell buttonCell5;
        private Renvaren.Controls.AdvancedTree.ButtonCell buttonCell6;
        private Renvaren.Controls.AdvancedTree.NodeTemplate nodeTemplate5;
        private Renvaren.Controls.AdvancedTree.TextCell textCell11;
        private Renvaren.Controls.AdvancedTree.TextCell textCell12;
        private Renvaren.Controls.AdvancedTree.TextCell textCell13;
        private Renvaren.Controls.AdvancedTree.TextCell textCell14;
        /// <summary>
        /// Folder tree whose nodes carry the display name in column 0 and the full path in column
        /// 1. Template 0 draws a normal node and template 1 a selected one.
        /// </summary>
        private Renvaren.Controls.AdvancedTree.AdvancedTree advancedTree1;
        /// <summary>
        /// File list; each row uses template 1 normally and template 2 when selected, and holds the
        /// name, size and date.
        /// </summary>
        private Renvaren.Controls.AdvancedList.AdvancedList advancedList1;
        private Renvaren.Controls.AdvancedTree.NodeTemplate nodeTemplate6;
        private Renvaren.Controls.AdvancedTree.ImageCell imageCell5;
        private Renvaren.Controls.AdvancedTree.TextCell textCell15;
        private Renvaren.Controls.AdvancedTree.NodeTemplate nodeTemplate7;
        private Renvaren.Controls.AdvancedTree.ImageCell imageCell6;
        private Renvaren.Controls.AdvancedTree.TextCell textCell16;
        private Renvaren.Controls.AdvancedTree.NodeTemplate nodeTemplate8;
        private Renvaren.Controls.AdvancedTree.TextCell textCell17;
        private Renvaren.Controls.AdvancedTree.NodeTemplate nodeTemplate9;
        private Renvaren.Controls.AdvancedTree.TextCell textCell18;
        private Renvaren.Controls.AdvancedTree.NodeTemplate nodeTemplate10;
        private Renvaren.Controls.AdvancedTree.TextCell textCell19;
        private Renvaren.Controls.AdvancedList.RowTemplate RowTemplate1;
        private Renvaren.Controls.AdvancedList.TextCell textCell20;
        private Renvaren.Controls.AdvancedList.TextCell textCell21;
        private Renvaren.Controls.AdvancedList.TextCell textCell22;
        private Renvaren.Controls.AdvancedList.RowTemplate RowTemplate2;
        private Renvaren.Controls.AdvancedList.TextCell textCell23;
        private Renvaren.Controls.AdvancedList.TextCell textCell24;
        private Renvaren.Controls.AdvancedList.TextCell textCell25;
        private Renvaren.Controls.AdvancedList.RowTemplate RowTemplate3;
        private Renvaren.Controls.AdvancedList.TextCell textCell26;
        private Renvaren.Controls.AdvancedList.TextCell textCell27;
        private Renvaren.Controls.AdvancedList.TextCell textCell28;
        /// <summary>
        /// Save-mode file name, typed without the extension that labelExtension shows beside it.
        /// </summary>
        private TouchTextBox touchTextBoxFileName;
        private Renvaren.Controls.KeyboardPro.KeyboardPro keyboardPro1;
        private Label labelExtension;
        private ImageButton buttonClose;
        private ImageButton buttonOK;

        /// <summary>
        /// Releases the components container, which also holds keyboardPro1 because it was
        /// constructed with that container.
        /// </summary>
        protected override void Dispose(bool disposing){
            if (disposing && (components != null)){
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout and event wiring. The tree's Templates collection receives only
        /// nodeTemplate6 to nodeTemplate10, so node template indices 0 and 1 mean nodeTemplate6 and
        /// nodeTemplate7. The list's indices 0 to 2 mean RowTemplate1 to RowTemplate3.
        /// </summary>
        private void InitializeComponent(){
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MyLoadSaveExplorer));
            Renvaren.Controls.AdvancedTree.Node node1 = new Renvaren.Controls.AdvancedTree.Node();
            Renvaren.Controls.OutlookControls.ImageMargin imageMargin1 = new Renvaren.Controls.OutlookControls.ImageMargin(0, 0, 0, 0);
            Renvaren.Controls.OutlookControls.ImageMargin imageMargin2 = new Renvaren.Controls.OutlookControls.ImageMargin(0, 0, 0, 0);
            this.HeaderTemplate = new Renvaren.Controls.AdvancedTree.NodeTemplate();
            this.textCell1 = new Renvaren.Controls.AdvancedTree.TextCell();
            this.buttonCell1 = new Renvaren.Controls.AdvancedTree.ButtonCell();
            this.Folder = new Renvaren.Controls.AdvancedTree.NodeTemplate();
            this.textCell2 = new Renvaren.Controls.AdvancedTree.TextCell();
            this.imageCell1 = new Renvaren.Controls.AdvancedTree.ImageCell();
            this.SubFolder = new Renvaren.Controls.AdvancedTree.NodeTemplate();
            this.textCell3 = new Renvaren.Controls.AdvancedTree.TextCell();
            this.imageCell2 = new Renvaren.Controls.AdvancedTree.ImageCell();
            this.FooterTemplate = new Renvaren.Controls.AdvancedTree.NodeTemplate();
            this.buttonCell2 = new Renvaren.Controls.AdvancedTree.ButtonCell();
            this.buttonCell3 = new Renvaren.Controls.AdvancedTree.ButtonCell();
            this.Files = new Renvaren.Controls.AdvancedTree.NodeTemplate();
            this.textCell4 = new Renvaren.Controls.AdvancedTree.TextCell();
            this.textCell5 = new Renvaren.Controls.AdvancedTree.TextCell();
            this.textCell6 = new Renvaren.Controls.AdvancedTree.TextCell();
            this.textCell7 = new Renvaren.Controls.AdvancedTree.TextCell();
            this.nodeTemplate1 = new Renvaren.Controls.AdvancedTree.NodeTemplate();
            this.textCell8 = new Renvaren.Controls.AdvancedTree.TextCell();
            this.buttonCell4 = new Renvaren.Controls.AdvancedTree.ButtonCell();
            this.nodeTemplate2 = new Renvaren.Controls.AdvancedTree.NodeTemplate();
            this.textCell9 = new Renvaren.Controls.AdvancedTree.TextCell();
            this.imageCell3 = new Renvaren.Controls.AdvancedTree.ImageCell();
            this.imageList1 = new System.Windows.Forms.ImageList();
            this.nodeTemplate3 = new Renvaren.Controls.AdvancedTree.NodeTemplate();
            this.textCell10 = new Renvaren.Controls.AdvancedTree.TextCell();
            this.imageCell4 = new Renvaren.Controls.AdvancedTree.ImageCell();
            this.nodeTemplate4 = new Renvaren.Controls.AdvancedTree.NodeTemplate();
            this.buttonCell5 = new Renvaren.Controls.AdvancedTree.ButtonCell();
            this.buttonCell6 = new Renvaren.Controls.AdvancedTree.ButtonCell();
            this.nodeTemplate5 = new Renvaren.Controls.AdvancedTree.NodeTemplate();
            this.textCell11 = new Renvaren.Controls.AdvancedTree.TextCell();
            this.textCell12 = new Renvaren.Controls.AdvancedTree.TextCell();
            this.textCell13 = new Renvaren.Controls.AdvancedTree.TextCell();
            this.textCell14 = new Renvaren.Controls.AdvancedTree.TextCell();
            this.advancedTree1 = new Renvaren.Controls.AdvancedTree.AdvancedTree();
            this.nodeTemplate6 = new Renvaren.Controls.AdvancedTree.NodeTemplate();
            this.imageCell5 = new Renvaren.Controls.AdvancedTree.ImageCell();
            this.textCell15 = new Renvaren.Controls.AdvancedTree.TextCell();
            this.nodeTemplate7 = new Renvaren.Controls.AdvancedTree.NodeTemplate();
            this.imageCell6 = new Renvaren.Controls.AdvancedTree.ImageCell();
            this.textCell16 = new Renvaren.Controls.AdvancedTree.TextCell();
            this.nodeTemplate8 = new Renvaren.Controls.AdvancedTree.NodeTemplate();
            this.textCell17 = new Renvaren.Controls.AdvancedTree.TextCell();
            this.nodeTemplate9 = new Renvaren.Controls.AdvancedTree.NodeTemplate();
            this.textCell18 = new Renvaren.Controls.AdvancedTree.TextCell();
            this.nodeTemplate10 = new Renvaren.Controls.AdvancedTree.NodeTemplate();
            this.textCell19 = new Renvaren.Controls.AdvancedTree.TextCell();
            this.advancedList1 = new Renvaren.Controls.AdvancedList.AdvancedList();
            this.RowTemplate1 = new Renvaren.Controls.AdvancedList.RowTemplate();
            this.textCell20 = new Renvaren.Controls.AdvancedList.TextCell();
            this.textCell21 = new Renvaren.Controls.AdvancedList.TextCell();
            this.textCell22 = new Renvaren.Controls.AdvancedList.TextCell();
            this.RowTemplate2 = new Renvaren.Controls.AdvancedList.RowTemplate();
            this.textCell23 = new Renvaren.Controls.AdvancedList.TextCell();
            this.textCell24 = new Renvaren.Controls.AdvancedList.TextCell();
            this.textCell25 = new Renvaren.Controls.AdvancedList.TextCell();
            this.RowTemplate3 = new Renvaren.Controls.AdvancedList.RowTemplate();
            this.textCell26 = new Renvaren.Controls.AdvancedList.TextCell();
            this.textCell27 = new Renvaren.Controls.AdvancedList.TextCell();
            this.textCell28 = new Renvaren.Controls.AdvancedList.TextCell();
            this.touchTextBoxFileName = new Renvaren.Controls.CommonControls.TouchTextBox();
            this.keyboardPro1 = new Renvaren.Controls.KeyboardPro.KeyboardPro(this, this.components);
            this.labelExtension = new System.Windows.Forms.Label();
            this.buttonClose = new Renvaren.Controls.OutlookControls.ImageButton();
            this.buttonOK = new Renvaren.Controls.OutlookControls.ImageButton();
            ((System.ComponentModel.ISupportInitialize)(this.buttonClose)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonOK)).BeginInit();
            this.SuspendLayout();
            // 
            // HeaderTemplate
            // 
            this.HeaderTemplate.BackColor = System.Drawing.Color.DarkSlateGray;
            this.HeaderTemplate.CellTemplates.Add(this.textCell1);
            this.HeaderTemplate.CellTemplates.Add(this.buttonCell1);
            this.HeaderTemplate.GradientBackColor = new Renvaren.Controls.AdvancedTree.GradientColor(System.Drawing.SystemColors.ControlLightLight, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.SystemColors.ControlLightLight, Renvaren.Controls.AdvancedTree.FillDirection.Horizontal);
            this.HeaderTemplate.Height = 27;
            this.HeaderTemplate.Name = "HeaderTemplate";
            this.textCell1.Alignment = Renvaren.Controls.AdvancedTree.Alignment.cMiddleLeft;
            this.textCell1.CellSource.ConstantData = "File Explorer";
            this.textCell1.DesignName = "textCell1";
            this.textCell1.ForeColor = System.Drawing.Color.White;
            this.textCell1.Location = new System.Drawing.Point(0, 0);
            this.textCell1.Name = "ProgramName";
            this.textCell1.Size = new System.Drawing.Size(180, 27);
            this.textCell1.TextFont = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.buttonCell1.BorderColor = System.Drawing.Color.Transparent;
            this.buttonCell1.DesignName = "buttonCell1";
            this.buttonCell1.ImageDefault = ((System.Drawing.Image)(resources.GetObject("buttonCell1.ImageDefault")));
            this.buttonCell1.ImagePressed = ((System.Drawing.Image)(resources.GetObject("buttonCell1.ImagePressed")));
            this.buttonCell1.Location = new System.Drawing.Point(200, 0);
            this.buttonCell1.Name = "BtnHome";
            this.buttonCell1.Size = new System.Drawing.Size(40, 27);
            // 
            // Folder
            // 
            this.Folder.BackColor = System.Drawing.Color.Transparent;
            this.Folder.CellTemplates.Add(this.textCell2);
            this.Folder.CellTemplates.Add(this.imageCell1);
            this.Folder.GradientBackColor = new Renvaren.Controls.AdvancedTree.GradientColor(System.Drawing.Color.LightGray, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.DarkGray, Renvaren.Controls.AdvancedTree.FillDirection.Horizontal);
            this.Folder.Height = 24;
            this.Folder.Name = "Folder";
            this.Folder.UseGradient = true;
            this.Folder.UseTemplateBackground = true;
            this.textCell2.Alignment = Renvaren.Controls.AdvancedTree.Alignment.cMiddleLeft;
            this.textCell2.CellSource.ConstantData = "My Documents";
            this.textCell2.DesignName = "textCell2";
            this.textCell2.Location = new System.Drawing.Point(24, 0);
            this.textCell2.Name = "FolderName";
            this.textCell2.Size = new System.Drawing.Size(-1, 24);
            this.textCell2.TextFont = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.imageCell1.Alignment = Renvaren.Controls.AdvancedTree.Alignment.cMiddleCenter;
            this.imageCell1.AutoTransparent = true;
            this.imageCell1.DesignName = "imageCell1";
            this.imageCell1.Location = new System.Drawing.Point(0, 0);
            this.imageCell1.Size = new System.Drawing.Size(24, 24);
            // 
            // SubFolder
            // 
            this.SubFolder.BackColor = System.Drawing.Color.LightGray;
            this.SubFolder.CellTemplates.Add(this.textCell3);
            this.SubFolder.CellTemplates.Add(this.imageCell2);
            this.SubFolder.GradientBackColor = new Renvaren.Controls.AdvancedTree.GradientColor(System.Drawing.SystemColors.ControlLightLight, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.SystemColors.ControlLightLight, Renvaren.Controls.AdvancedTree.FillDirection.Horizontal);
            this.SubFolder.Height = 24;
            this.SubFolder.Name = "SubFolder";
            this.SubFolder.UseTemplateBackground = true;
            this.textCell3.Alignment = Renvaren.Controls.AdvancedTree.Alignment.cMiddleLeft;
            this.textCell3.CellSource.ConstantData = "Images";
            this.textCell3.DesignName = "textCell3";
            this.textCell3.Location = new System.Drawing.Point(24, 0);
            this.textCell3.Name = "FolderName";
            this.textCell3.Size = new System.Drawing.Size(-1, 24);
            this.textCell3.TextFont = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
            this.imageCell2.Alignment = Renvaren.Controls.AdvancedTree.Alignment.cMiddleCenter;
            this.imageCell2.AutoTransparent = true;
            this.imageCell2.DesignName = "imageCell2";
            this.imageCell2.Location = new System.Drawing.Point(0, 0);
            this.imageCell2.Size = new System.Drawing.Size(24, 24);
            // 
            // FooterTemplate
            // 
            this.FooterTemplate.BackColor = System.Drawing.Color.DarkSlateGray;
            this.FooterTemplate.CellTemplates.Add(this.buttonCell2);
            this.FooterTemplate.CellTemplates.Add(this.buttonCell3);
            this.FooterTemplate.GradientBackColor = new Renvaren.Controls.AdvancedTree.GradientColor(System.Drawing.SystemColors.ControlLightLight, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.SystemColors.ControlLightLight, Renvaren.Controls.AdvancedTree.FillDirection.Horizontal);
            this.FooterTemplate.Height = 27;
            this.FooterTemplate.Name = "FooterTemplate";
            this.buttonCell2.BorderColor = System.Drawing.Color.Transparent;
            this.buttonCell2.DesignName = "buttonCell2";
            this.buttonCell2.ForeColor = System.Drawing.Color.White;
            this.buttonCell2.Location = new System.Drawing.Point(0, 0);
            this.buttonCell2.Name = "BtnUp";
            this.buttonCell2.Size = new System.Drawing.Size(120, 27);
            this.buttonCell2.Text = "Up";
            this.buttonCell2.TextFont = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.buttonCell3.BorderColor = System.Drawing.Color.Transparent;
            this.buttonCell3.DesignName = "buttonCell3";
            this.buttonCell3.ForeColor = System.Drawing.Color.White;
            this.buttonCell3.Location = new System.Drawing.Point(120, 0);
            this.buttonCell3.Name = "BtnHome";
            this.buttonCell3.Size = new System.Drawing.Size(-1, 27);
            this.buttonCell3.Text = "Menu";
            this.buttonCell3.TextFont = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            // 
            // Files
            // 
            this.Files.BackColor = System.Drawing.Color.NavajoWhite;
            this.Files.CellTemplates.Add(this.textCell4);
            this.Files.CellTemplates.Add(this.textCell5);
            this.Files.CellTemplates.Add(this.textCell6);
            this.Files.CellTemplates.Add(this.textCell7);
            this.Files.GradientBackColor = new Renvaren.Controls.AdvancedTree.GradientColor(System.Drawing.SystemColors.ControlLightLight, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.SystemColors.ControlLightLight, Renvaren.Controls.AdvancedTree.FillDirection.Horizontal);
            this.Files.Height = 40;
            this.Files.Name = "Files";
            this.Files.UseTemplateBackground = true;
            this.textCell4.Alignment = Renvaren.Controls.AdvancedTree.Alignment.cMiddleLeft;
            this.textCell4.CellSource.ConstantData = "Calendar.jpg";
            this.textCell4.DesignName = "textCell4";
            this.textCell4.ForeColor = System.Drawing.Color.Black;
            this.textCell4.Location = new System.Drawing.Point(0, 0);
            this.textCell4.Name = "FileName";
            this.textCell4.Size = new System.Drawing.Size(110, 20);
            this.textCell4.TextFont = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.textCell5.Alignment = Renvaren.Controls.AdvancedTree.Alignment.cMiddleLeft;
            this.textCell5.CellSource.ConstantData = "File size:";
            this.textCell5.DesignName = "textCell5";
            this.textCell5.ForeColor = System.Drawing.Color.Black;
            this.textCell5.Location = new System.Drawing.Point(0, 20);
            this.textCell5.Name = "SizeCell";
            this.textCell5.Size = new System.Drawing.Size(55, 20);
            this.textCell5.TextFont = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.textCell6.Alignment = Renvaren.Controls.AdvancedTree.Alignment.cMiddleLeft;
            this.textCell6.CellSource.ConstantData = "34kB";
            this.textCell6.DesignName = "textCell6";
            this.textCell6.ForeColor = System.Drawing.Color.Black;
            this.textCell6.Location = new System.Drawing.Point(55, 20);
            this.textCell6.Name = "Size";
            this.textCell6.Size = new System.Drawing.Size(50, 20);
            this.textCell6.TextFont = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.textCell7.Alignment = Renvaren.Controls.AdvancedTree.Alignment.cMiddleRight;
            this.textCell7.CellSource.ConstantData = "7/10/08";
            this.textCell7.DesignName = "textCell7";
            this.textCell7.Location = new System.Drawing.Point(120, 20);
            this.textCell7.Name = "Date";
            this.textCell7.Size = new System.Drawing.Size(60, 20);
            this.textCell7.TextFont = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            // 
            // nodeTemplate1
            // 
            this.nodeTemplate1.BackColor = System.Drawing.Color.DarkSlateGray;
            this.nodeTemplate1.CellTemplates.Add(this.textCell8);
            this.nodeTemplate1.CellTemplates.Add(this.buttonCell4);
            this.nodeTemplate1.GradientBackColor = new Renvaren.Controls.AdvancedTree.GradientColor(System.Drawing.SystemColors.ControlLightLight, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.SystemColors.ControlLightLight, Renvaren.Controls.AdvancedTree.FillDirection.Horizontal);
            this.nodeTemplate1.Height = 27;
            this.nodeTemplate1.Name = "nodeTemplate1";
            this.textCell8.Alignment = Renvaren.Controls.AdvancedTree.Alignment.cMiddleLeft;
            this.textCell8.CellSource.ConstantData = "File Explorer";
            this.textCell8.DesignName = "textCell8";
            this.textCell8.ForeColor = System.Drawing.Color.White;
            this.textCell8.Location = new System.Drawing.Point(0, 0);
            this.textCell8.Name = "ProgramName";
            this.textCell8.Size = new System.Drawing.Size(180, 27);
            this.textCell8.TextFont = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.buttonCell4.BorderColor = System.Drawing.Color.Transparent;
            this.buttonCell4.DesignName = "buttonCell4";
            this.buttonCell4.ImageDefault = ((System.Drawing.Image)(resources.GetObject("buttonCell4.ImageDefault")));
            this.buttonCell4.ImagePressed = ((System.Drawing.Image)(resources.GetObject("buttonCell4.ImagePressed")));
            this.buttonCell4.Location = new System.Drawing.Point(200, 0);
            this.buttonCell4.Name = "BtnHome";
            this.buttonCell4.Size = new System.Drawing.Size(40, 27);
            // 
            // nodeTemplate2
            // 
            this.nodeTemplate2.BackColor = System.Drawing.Color.Transparent;
            this.nodeTemplate2.CellTemplates.Add(this.textCell9);
            this.nodeTemplate2.CellTemplates.Add(this.imageCell3);
            this.nodeTemplate2.GradientBackColor = new Renvaren.Controls.AdvancedTree.GradientColor(System.Drawing.Color.LightGray, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.DarkGray, Renvaren.Controls.AdvancedTree.FillDirection.Horizontal);
            this.nodeTemplate2.Height = 24;
            this.nodeTemplate2.Name = "nodeTemplate2";
            this.nodeTemplate2.UseGradient = true;
            this.nodeTemplate2.UseTemplateBackground = true;
            this.textCell9.Alignment = Renvaren.Controls.AdvancedTree.Alignment.cMiddleLeft;
            this.textCell9.CellSource.ConstantData = "0";
            this.textCell9.DesignName = "textCell9";
            this.textCell9.Location = new System.Drawing.Point(24, 0);
            this.textCell9.Name = "FolderName";
            this.textCell9.Size = new System.Drawing.Size(-1, 24);
            this.textCell9.TextFont = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.imageCell3.Alignment = Renvaren.Controls.AdvancedTree.Alignment.cMiddleCenter;
            this.imageCell3.AutoTransparent = true;
            this.imageCell3.DesignName = "imageCell3";
            this.imageCell3.ImageList = this.imageList1;
            this.imageCell3.Location = new System.Drawing.Point(0, 0);
            this.imageCell3.Size = new System.Drawing.Size(24, 24);
            // 
            // imageList1
            // 
            this.imageList1.ImageSize = new System.Drawing.Size(30, 24);
            this.imageList1.Images.Clear();
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource"))));
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource1"))));
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource2"))));
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource3"))));
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource4"))));
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource5"))));
            // 
            // nodeTemplate3
            // 
            this.nodeTemplate3.BackColor = System.Drawing.Color.LightGray;
            this.nodeTemplate3.CellTemplates.Add(this.textCell10);
            this.nodeTemplate3.CellTemplates.Add(this.imageCell4);
            this.nodeTemplate3.GradientBackColor = new Renvaren.Controls.AdvancedTree.GradientColor(System.Drawing.SystemColors.ControlLightLight, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.SystemColors.ControlLightLight, Renvaren.Controls.AdvancedTree.FillDirection.Horizontal);
            this.nodeTemplate3.Height = 24;
            this.nodeTemplate3.Name = "nodeTemplate3";
            this.nodeTemplate3.UseTemplateBackground = true;
            this.textCell10.Alignment = Renvaren.Controls.AdvancedTree.Alignment.cMiddleLeft;
            this.textCell10.CellSource.ConstantData = "Images";
            this.textCell10.DesignName = "textCell10";
            this.textCell10.Location = new System.Drawing.Point(24, 0);
            this.textCell10.Name = "FolderName";
            this.textCell10.Size = new System.Drawing.Size(-1, 24);
            this.textCell10.TextFont = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
            this.imageCell4.Alignment = Renvaren.Controls.AdvancedTree.Alignment.cMiddleCenter;
            this.imageCell4.AutoTransparent = true;
            this.imageCell4.DesignName = "imageCell4";
            this.imageCell4.ImageList = this.imageList1;
            this.imageCell4.Location = new System.Drawing.Point(0, 0);
            this.imageCell4.Size = new System.Drawing.Size(24, 24);
            // 
            // nodeTemplate4
            // 
            this.nodeTemplate4.BackColor = System.Drawing.Color.DarkSlateGray;
            this.nodeTemplate4.CellTemplates.Add(this.buttonCell5);
            this.nodeTemplate4.CellTemplates.Add(this.buttonCell6);
            this.nodeTemplate4.GradientBackColor = new Renvaren.Controls.AdvancedTree.GradientColor(System.Drawing.SystemColors.ControlLightLight, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.SystemColors.ControlLightLight, Renvaren.Controls.AdvancedTree.FillDirection.Horizontal);
            this.nodeTemplate4.Height = 27;
            this.nodeTemplate4.Name = "nodeTemplate4";
            this.buttonCell5.BorderColor = System.Drawing.Color.Transparent;
            this.buttonCell5.DesignName = "buttonCell5";
            this.buttonCell5.ForeColor = System.Drawing.Color.White;
            this.buttonCell5.Location = new System.Drawing.Point(0, 0);
            this.buttonCell5.Name = "BtnUp";
            this.buttonCell5.Size = new System.Drawing.Size(120, 27);
            this.buttonCell5.Text = "Up";
            this.buttonCell5.TextFont = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.buttonCell6.BorderColor = System.Drawing.Color.Transparent;
            this.buttonCell6.DesignName = "buttonCell6";
            this.buttonCell6.ForeColor = System.Drawing.Color.White;
            this.buttonCell6.Location = new System.Drawing.Point(120, 0);
            this.buttonCell6.Name = "BtnHome";
            this.buttonCell6.Size = new System.Drawing.Size(-1, 27);
            this.buttonCell6.Text = "Menu";
            this.buttonCell6.TextFont = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            // 
            // nodeTemplate5
            // 
            this.nodeTemplate5.BackColor = System.Drawing.Color.NavajoWhite;
            this.nodeTemplate5.CellTemplates.Add(this.textCell11);
            this.nodeTemplate5.CellTemplates.Add(this.textCell12);
            this.nodeTemplate5.CellTemplates.Add(this.textCell13);
            this.nodeTemplate5.CellTemplates.Add(this.textCell14);
            this.nodeTemplate5.GradientBackColor = new Renvaren.Controls.AdvancedTree.GradientColor(System.Drawing.SystemColors.ControlLightLight, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.SystemColors.ControlLightLight, Renvaren.Controls.AdvancedTree.FillDirection.Horizontal);
            this.nodeTemplate5.Height = 40;
            this.nodeTemplate5.Name = "nodeTemplate5";
            this.nodeTemplate5.UseTemplateBackground = true;
            this.textCell11.Alignment = Renvaren.Controls.AdvancedTree.Alignment.cMiddleLeft;
            this.textCell11.CellSource.ConstantData = "Calendar.jpg";
            this.textCell11.DesignName = "textCell11";
            this.textCell11.ForeColor = System.Drawing.Color.Black;
            this.textCell11.Location = new System.Drawing.Point(0, 0);
            this.textCell11.Name = "FileName";
            this.textCell11.Size = new System.Drawing.Size(110, 20);
            this.textCell11.TextFont = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.textCell12.Alignment = Renvaren.Controls.AdvancedTree.Alignment.cMiddleLeft;
            this.textCell12.CellSource.ConstantData = "File size:";
            this.textCell12.DesignName = "textCell12";
            this.textCell12.ForeColor = System.Drawing.Color.Black;
            this.textCell12.Location = new System.Drawing.Point(0, 20);
            this.textCell12.Name = "SizeCell";
            this.textCell12.Size = new System.Drawing.Size(55, 20);
            this.textCell12.TextFont = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.textCell13.Alignment = Renvaren.Controls.AdvancedTree.Alignment.cMiddleLeft;
            this.textCell13.CellSource.ConstantData = "34kB";
            this.textCell13.DesignName = "textCell13";
            this.textCell13.ForeColor = System.Drawing.Color.Black;
            this.textCell13.Location = new System.Drawing.Point(55, 20);
            this.textCell13.Name = "Size";
            this.textCell13.Size = new System.Drawing.Size(50, 20);
            this.textCell13.TextFont = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.textCell14.Alignment = Renvaren.Controls.AdvancedTree.Alignment.cMiddleRight;
            this.textCell14.CellSource.ConstantData = "7/10/08";
            this.textCell14.DesignName = "textCell14";
            this.textCell14.Location = new System.Drawing.Point(120, 20);
            this.textCell14.Name = "Date";
            this.textCell14.Size = new System.Drawing.Size(60, 20);
            this.textCell14.TextFont = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            // 
            // advancedTree1
            // 
            this.advancedTree1.BackColor = System.Drawing.SystemColors.Window;
            this.advancedTree1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.advancedTree1.DelayLoad = true;
            this.advancedTree1.Footer = new Renvaren.Controls.AdvancedTree.Header(2, new string[] {
            "Footer:"});
            this.advancedTree1.GridLines = false;
            this.advancedTree1.Header = new Renvaren.Controls.AdvancedTree.Header(2, new string[] {
            "Path:"});
            this.advancedTree1.KeyNavigation = true;
            this.advancedTree1.Location = new System.Drawing.Point(0, 0);
            this.advancedTree1.Name = "advancedTree1";
            node1.StringData = new string[] {
        "Folder"};
            this.advancedTree1.Nodes.Add(node1);
            this.advancedTree1.ScrollbarWidth = 26;
            this.advancedTree1.ShowFooter = true;
            this.advancedTree1.ShowHeader = true;
            this.advancedTree1.ShowScrollbar = false;
            this.advancedTree1.Size = new System.Drawing.Size(260, 404);
            this.advancedTree1.TabIndex = 73;
            this.advancedTree1.Templates.Add(this.nodeTemplate6);
            this.advancedTree1.Templates.Add(this.nodeTemplate7);
            this.advancedTree1.Templates.Add(this.nodeTemplate8);
            this.advancedTree1.Templates.Add(this.nodeTemplate9);
            this.advancedTree1.Templates.Add(this.nodeTemplate10);
            this.advancedTree1.TouchScrolling = true;
            this.advancedTree1.NodeAdding += new Renvaren.Controls.AdvancedTree.NodeAddingEventHandler(this.advancedTree1_NodeAdding);
            this.advancedTree1.AfterNodeSelect += new Renvaren.Controls.AdvancedTree.NodeEventHandler(this.advancedTree1_AfterNodeSelect);
            // 
            // nodeTemplate6
            // 
            this.nodeTemplate6.CellTemplates.Add(this.imageCell5);
            this.nodeTemplate6.CellTemplates.Add(this.textCell15);
            this.nodeTemplate6.GradientBackColor = new Renvaren.Controls.AdvancedTree.GradientColor(System.Drawing.SystemColors.ControlLightLight, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.SystemColors.ControlLightLight, Renvaren.Controls.AdvancedTree.FillDirection.Horizontal);
            this.nodeTemplate6.Height = 28;
            this.nodeTemplate6.Name = "nodeTemplate6";
            this.imageCell5.AutoHeight = true;
            this.imageCell5.CellSource.ConstantData = "0";
            this.imageCell5.DesignName = "imageCell5";
            this.imageCell5.ImageIndex = 0;
            this.imageCell5.ImageList = this.imageList1;
            this.imageCell5.Location = new System.Drawing.Point(0, 0);
            this.imageCell5.Size = new System.Drawing.Size(32, 28);
            this.textCell15.CellSource.ColumnIndex = 0;
            this.textCell15.DesignName = "textCell15";
            this.textCell15.Location = new System.Drawing.Point(32, 0);
            this.textCell15.Name = "text";
            this.textCell15.Size = new System.Drawing.Size(-1, 28);
            this.textCell15.TextFont = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Regular);
            // 
            // nodeTemplate7
            // 
            this.nodeTemplate7.CellTemplates.Add(this.imageCell6);
            this.nodeTemplate7.CellTemplates.Add(this.textCell16);
            this.nodeTemplate7.GradientBackColor = new Renvaren.Controls.AdvancedTree.GradientColor(System.Drawing.SystemColors.ControlLightLight, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.SystemColors.ControlLightLight, Renvaren.Controls.AdvancedTree.FillDirection.Horizontal);
            this.nodeTemplate7.Height = 28;
            this.nodeTemplate7.Name = "nodeTemplate7";
            this.imageCell6.AutoHeight = true;
            this.imageCell6.CellSource.ConstantData = "0";
            this.imageCell6.DesignName = "imageCell6";
            this.imageCell6.ImageIndex = 0;
            this.imageCell6.ImageList = this.imageList1;
            this.imageCell6.Location = new System.Drawing.Point(0, 0);
            this.imageCell6.Size = new System.Drawing.Size(32, 28);
            this.textCell16.BackColor = System.Drawing.Color.Navy;
            this.textCell16.Border = Renvaren.Controls.AdvancedTree.BorderType.cFlat;
            this.textCell16.CellSource.ColumnIndex = 0;
            this.textCell16.DesignName = "textCell16";
            this.textCell16.ForeColor = System.Drawing.Color.White;
            this.textCell16.Location = new System.Drawing.Point(32, 0);
            this.textCell16.Name = "text";
            this.textCell16.SelectedBackColor = System.Drawing.Color.Navy;
            this.textCell16.SelectedForeColor = System.Drawing.Color.White;
            this.textCell16.Size = new System.Drawing.Size(-1, 28);
            this.textCell16.TextFont = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Regular);
            // 
            // nodeTemplate8
            // 
            this.nodeTemplate8.BackColor = System.Drawing.SystemColors.InactiveBorder;
            this.nodeTemplate8.CellTemplates.Add(this.textCell17);
            this.nodeTemplate8.GradientBackColor = new Renvaren.Controls.AdvancedTree.GradientColor(System.Drawing.SystemColors.ControlLightLight, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.SystemColors.ControlLightLight, Renvaren.Controls.AdvancedTree.FillDirection.Horizontal);
            this.nodeTemplate8.Name = "nodeTemplate8";
            this.textCell17.AutoHeight = true;
            this.textCell17.BackColor = System.Drawing.Color.Silver;
            this.textCell17.Border = Renvaren.Controls.AdvancedTree.BorderType.cCurved;
            this.textCell17.DesignName = "textCell17";
            this.textCell17.ForeColor = System.Drawing.Color.Black;
            this.textCell17.Location = new System.Drawing.Point(0, 0);
            this.textCell17.SelectedBackColor = System.Drawing.Color.Transparent;
            this.textCell17.SelectedForeColor = System.Drawing.Color.Transparent;
            this.textCell17.Size = new System.Drawing.Size(-1, 28);
            this.textCell17.TextFont = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Regular);
            // 
            // nodeTemplate9
            // 
            this.nodeTemplate9.CellTemplates.Add(this.textCell18);
            this.nodeTemplate9.GradientBackColor = new Renvaren.Controls.AdvancedTree.GradientColor(System.Drawing.SystemColors.ControlLightLight, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.SystemColors.ControlLightLight, Renvaren.Controls.AdvancedTree.FillDirection.Horizontal);
            this.nodeTemplate9.Name = "nodeTemplate9";
            this.textCell18.DesignName = "textCell18";
            this.textCell18.Location = new System.Drawing.Point(0, 0);
            this.textCell18.Size = new System.Drawing.Size(-1, 16);
            // 
            // nodeTemplate10
            // 
            this.nodeTemplate10.CellTemplates.Add(this.textCell19);
            this.nodeTemplate10.GradientBackColor = new Renvaren.Controls.AdvancedTree.GradientColor(System.Drawing.SystemColors.ControlLightLight, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.SystemColors.ControlLightLight, Renvaren.Controls.AdvancedTree.FillDirection.Horizontal);
            this.nodeTemplate10.Name = "nodeTemplate10";
            this.textCell19.BackColor = System.Drawing.Color.Navy;
            this.textCell19.DesignName = "textCell19";
            this.textCell19.ForeColor = System.Drawing.Color.White;
            this.textCell19.Location = new System.Drawing.Point(0, 0);
            this.textCell19.SelectedBackColor = System.Drawing.Color.Navy;
            this.textCell19.SelectedForeColor = System.Drawing.Color.White;
            this.textCell19.Size = new System.Drawing.Size(-1, 16);
            // 
            // advancedList1
            // 
            this.advancedList1.BackColor = System.Drawing.Color.White;
            this.advancedList1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.advancedList1.DataRows.Clear();
            this.advancedList1.FooterRow = new Renvaren.Controls.AdvancedList.HeaderRow(0, new string[] {
            resources.GetString("advancedList1.FooterRow")});
            this.advancedList1.GridColor = System.Drawing.Color.White;
            this.advancedList1.HeaderRow = new Renvaren.Controls.AdvancedList.HeaderRow(0, new string[] {
            resources.GetString("advancedList1.HeaderRow")});
            this.advancedList1.Location = new System.Drawing.Point(259, 0);
            this.advancedList1.Name = "advancedList1";
            this.advancedList1.ScrollbarWidth = 26;
            this.advancedList1.ShowFooter = true;
            this.advancedList1.ShowHeader = true;
            this.advancedList1.ShowScrollbar = false;
            this.advancedList1.Size = new System.Drawing.Size(540, 404);
            this.advancedList1.TabIndex = 74;
            this.advancedList1.Templates.Add(this.RowTemplate1);
            this.advancedList1.Templates.Add(this.RowTemplate2);
            this.advancedList1.Templates.Add(this.RowTemplate3);
            this.advancedList1.TouchScrolling = true;
            this.advancedList1.CellClick += new Renvaren.Controls.AdvancedList.CellEventHandler(this.advancedList1_CellClick);
            // 
            // RowTemplate1
            // 
            this.RowTemplate1.CellTemplates.Add(this.textCell20);
            this.RowTemplate1.CellTemplates.Add(this.textCell21);
            this.RowTemplate1.CellTemplates.Add(this.textCell22);
            this.RowTemplate1.Height = 25;
            this.RowTemplate1.Name = "RowTemplate1";
            this.textCell20.BackColor = System.Drawing.Color.Silver;
            this.textCell20.Border = Renvaren.Controls.AdvancedList.BorderType.cCurved;
            this.textCell20.DesignName = "textCell20";
            this.textCell20.ForeColor = System.Drawing.Color.Black;
            this.textCell20.Location = new System.Drawing.Point(0, 0);
            this.textCell20.SelectedBackColor = System.Drawing.Color.Silver;
            this.textCell20.SelectedForeColor = System.Drawing.Color.Black;
            this.textCell20.Size = new System.Drawing.Size(250, 28);
            this.textCell20.TextFont = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Regular);
            this.textCell21.BackColor = System.Drawing.Color.Silver;
            this.textCell21.Border = Renvaren.Controls.AdvancedList.BorderType.cCurved;
            this.textCell21.DesignName = "textCell21";
            this.textCell21.ForeColor = System.Drawing.Color.Black;
            this.textCell21.Location = new System.Drawing.Point(250, 0);
            this.textCell21.SelectedBackColor = System.Drawing.Color.Silver;
            this.textCell21.SelectedForeColor = System.Drawing.Color.Black;
            this.textCell21.Size = new System.Drawing.Size(80, 28);
            this.textCell21.TextFont = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Regular);
            this.textCell22.BackColor = System.Drawing.Color.Silver;
            this.textCell22.Border = Renvaren.Controls.AdvancedList.BorderType.cCurved;
            this.textCell22.DesignName = "textCell22";
            this.textCell22.ForeColor = System.Drawing.Color.Black;
            this.textCell22.Location = new System.Drawing.Point(330, 0);
            this.textCell22.SelectedBackColor = System.Drawing.Color.Silver;
            this.textCell22.SelectedForeColor = System.Drawing.Color.Black;
            this.textCell22.Size = new System.Drawing.Size(-1, 28);
            this.textCell22.TextFont = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Regular);
            // 
            // RowTemplate2
            // 
            this.RowTemplate2.CellTemplates.Add(this.textCell23);
            this.RowTemplate2.CellTemplates.Add(this.textCell24);
            this.RowTemplate2.CellTemplates.Add(this.textCell25);
            this.RowTemplate2.Height = 28;
            this.RowTemplate2.Name = "RowTemplate2";
            this.textCell23.BackColor = System.Drawing.Color.White;
            this.textCell23.DesignName = "textCell23";
            this.textCell23.ForeColor = System.Drawing.Color.Black;
            this.textCell23.Location = new System.Drawing.Point(0, 0);
            this.textCell23.SelectedBackColor = System.Drawing.Color.Transparent;
            this.textCell23.SelectedForeColor = System.Drawing.Color.Transparent;
            this.textCell23.Size = new System.Drawing.Size(250, 28);
            this.textCell23.TextFont = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Regular);
            this.textCell24.DesignName = "textCell24";
            this.textCell24.Location = new System.Drawing.Point(250, 0);
            this.textCell24.Size = new System.Drawing.Size(80, 28);
            this.textCell24.TextFont = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Regular);
            this.textCell25.DesignName = "textCell25";
            this.textCell25.Location = new System.Drawing.Point(330, 0);
            this.textCell25.Size = new System.Drawing.Size(-1, 28);
            this.textCell25.TextFont = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Regular);
            // 
            // RowTemplate3
            // 
            this.RowTemplate3.CellTemplates.Add(this.textCell26);
            this.RowTemplate3.CellTemplates.Add(this.textCell27);
            this.RowTemplate3.CellTemplates.Add(this.textCell28);
            this.RowTemplate3.Height = 28;
            this.RowTemplate3.Name = "RowTemplate3";
            this.textCell26.BackColor = System.Drawing.Color.Navy;
            this.textCell26.DesignName = "textCell26";
            this.textCell26.ForeColor = System.Drawing.Color.White;
            this.textCell26.Location = new System.Drawing.Point(0, 0);
            this.textCell26.SelectedBackColor = System.Drawing.Color.Navy;
            this.textCell26.SelectedForeColor = System.Drawing.Color.White;
            this.textCell26.Size = new System.Drawing.Size(250, 28);
            this.textCell26.TextFont = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Regular);
            this.textCell27.BackColor = System.Drawing.Color.Navy;
            this.textCell27.DesignName = "textCell27";
            this.textCell27.ForeColor = System.Drawing.Color.White;
            this.textCell27.Location = new System.Drawing.Point(250, 0);
            this.textCell27.SelectedBackColor = System.Drawing.Color.Navy;
            this.textCell27.SelectedForeColor = System.Drawing.Color.White;
            this.textCell27.Size = new System.Drawing.Size(80, 28);
            this.textCell27.TextFont = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Regular);
            this.textCell28.BackColor = System.Drawing.Color.Navy;
            this.textCell28.DesignName = "textCell28";
            this.textCell28.ForeColor = System.Drawing.Color.White;
            this.textCell28.Location = new System.Drawing.Point(330, 0);
            this.textCell28.SelectedBackColor = System.Drawing.Color.Navy;
            this.textCell28.SelectedForeColor = System.Drawing.Color.White;
            this.textCell28.Size = new System.Drawing.Size(-1, 28);
            this.textCell28.TextFont = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Regular);
            // 
            // touchTextBoxFileName
            // 
            this.touchTextBoxFileName.BackColor = System.Drawing.Color.White;
            this.touchTextBoxFileName.BorderShadow = false;
            this.touchTextBoxFileName.DefaultTextFont = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Italic);
            this.touchTextBoxFileName.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.touchTextBoxFileName.Location = new System.Drawing.Point(13, 427);
            this.touchTextBoxFileName.Name = "touchTextBoxFileName";
            this.touchTextBoxFileName.Size = new System.Drawing.Size(413, 41);
            this.touchTextBoxFileName.TabIndex = 76;
            this.touchTextBoxFileName.Text = "Filename";
            this.touchTextBoxFileName.Click += new System.EventHandler(this.touchTextBoxFileName_Click);
            this.touchTextBoxFileName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.labelWindowName_KeyPress);
            this.touchTextBoxFileName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_KeyDown);
            // 
            // labelExtension
            // 
            this.labelExtension.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.labelExtension.Location = new System.Drawing.Point(432, 436);
            this.labelExtension.Name = "labelExtension";
            this.labelExtension.Size = new System.Drawing.Size(100, 32);
            this.labelExtension.Text = ".ext";
            // 
            // buttonClose
            // 
            this.buttonClose.AutoTransparent = false;
            this.buttonClose.BorderColor = System.Drawing.Color.DimGray;
            this.buttonClose.BorderCornerSize = 0;
            this.buttonClose.ImageDefault = ((System.Drawing.Image)(resources.GetObject("buttonClose.ImageDefault")));
            this.buttonClose.ImageDisabled = ((System.Drawing.Image)(resources.GetObject("buttonClose.ImageDisabled")));
            this.buttonClose.ImageMargin = imageMargin1;
            this.buttonClose.ImagePressed = ((System.Drawing.Image)(resources.GetObject("buttonClose.ImagePressed")));
            this.buttonClose.Location = new System.Drawing.Point(738, 418);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.PressedBackColor = System.Drawing.Color.DimGray;
            this.buttonClose.Size = new System.Drawing.Size(59, 59);
            this.buttonClose.StretchImage = true;
            this.buttonClose.TabIndex = 218;
            this.buttonClose.Click += new System.EventHandler(this.buttonCloseC_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.AutoTransparent = false;
            this.buttonOK.BorderColor = System.Drawing.Color.DimGray;
            this.buttonOK.BorderCornerSize = 0;
            this.buttonOK.ImageDefault = ((System.Drawing.Image)(resources.GetObject("buttonOK.ImageDefault")));
            this.buttonOK.ImageDisabled = ((System.Drawing.Image)(resources.GetObject("buttonOK.ImageDisabled")));
            this.buttonOK.ImageMargin = imageMargin2;
            this.buttonOK.ImagePressed = ((System.Drawing.Image)(resources.GetObject("buttonOK.ImagePressed")));
            this.buttonOK.Location = new System.Drawing.Point(673, 418);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.PressedBackColor = System.Drawing.Color.DimGray;
            this.buttonOK.Size = new System.Drawing.Size(59, 59);
            this.buttonOK.StretchImage = true;
            this.buttonOK.TabIndex = 217;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // MyLoadSaveExplorer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.Desktop;
            this.ClientSize = new System.Drawing.Size(800, 480);
            this.ControlBox = false;
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.labelExtension);
            this.Controls.Add(this.touchTextBoxFileName);
            this.Controls.Add(this.advancedList1);
            this.Controls.Add(this.advancedTree1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "MyLoadSaveExplorer";
            this.Text = "FormLoadSaveExplorer";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MyLoadSaveExplorer_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.buttonClose)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonOK)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Indexed by a folder path, it yields an array of full subfolder paths; it is also asked
        /// whether a path has subfolders.
        /// </summary>
        Folders m_folders;
        /// <summary>
        /// Localized column names, used both as the list header and as the Mapping for every data
        /// row.
        /// </summary>
        string[] Names;
        /// <summary>
        /// True for load mode; decides whether OK reads the selected row or the typed name.
        /// </summary>
        bool LoadFunction;
        string FileNameWithPath;
        /// <summary>
        /// Wildcard passed to Directory.GetFiles; for example an Extension of "csv" gives "*.csv",
        /// and null gives "*.*".
        /// </summary>
        string FileExtension;
        /// <summary>
        /// Result for the caller; it is set only by buttonOK_Click.
        /// </summary>
        public string SelectedFileWithPath;
        /// <summary>
        /// Folder whose files are currently listed, always starting at its first backslash.
        /// </summary>
        public string ActualPath;
        SELDAVIK.EASYMonitor.FormMain frmParent;
        /// <summary>
        /// Path whose subfolders NodeAdding is currently producing. Nodes without a parent reuse
        /// its last value, which starts as the root "\\".
        /// </summary>
        string mpath;

        /// <summary>
        /// Any exception during setup is logged and shown, and the form still opens with whatever
        /// was built before the failure.
        /// </summary>
        public MyLoadSaveExplorer(bool Load, string FileName, string Extension, string Path){
            try{
                InitializeComponent();
                LoadFunction = Load;
                FileNameWithPath = FileName;
                mpath = "\\";
                if (Extension != null){
                    FileExtension = "*." + Extension;
                    labelExtension.Text = FileExtension;
                }else{
                    FileExtension = "*.*";
                }
                m_folders = new Folders();
                // Removes the designer's placeholder node. LoadDataManually then raises NodeAdding
                // for the root level, so mpath must already hold "\\" here.
                advancedTree1.Nodes.Clear();
                advancedTree1.LoadDataManually();
                Names = new string[] { ResourceManager.Instance.GetString("Name"), ResourceManager.Instance.GetString("Size"), ResourceManager.Instance.GetString("Date") };
                advancedList1.HeaderRow = new Renvaren.Controls.AdvancedList.HeaderRow(0, Names);
                advancedTree1.Header[0] = ResourceManager.Instance.GetString("Path");
                // The footer is state as well as display: buttonOK_Click later strips the pattern
                // off it to recover the folder in save mode.
                advancedTree1.Footer[0] = "\\" + FileExtension;
                // Load mode hides the name entry. In save mode a given FileName pre-fills the box;
                // otherwise the designer text stays.
                if (LoadFunction){
                    touchTextBoxFileName.Visible = false;
                    labelExtension.Visible = false;
                }else if (FileName != null){
                    touchTextBoxFileName.Text = FileName;
                }
                // Shows the root folder's files before any folder is chosen.
                RefreshFileList("\\");
            }catch (Exception ex){
                MyLogging.MyLogging.LogMyState(ex, Name, "MyLoadSaveExplorer()");
                MyMessageBox.MyMessageBox.ShowBox(ex.Message, "MyLoadSaveExplorer()", false, Color.Maroon);
            }
        }

        /// <summary>
        /// Called once per child index while the tree fills. It supplies a node for each folder
        /// path that m_folders lists under mpath. When the index reaches the end of that array, no
        /// node is supplied.
        /// </summary>
        private void advancedTree1_NodeAdding(object sender, Renvaren.Controls.AdvancedTree.NodeAddingEventArgs e){
            try{
                // Folders already known to have no subfolders get their expansion cancelled, so
                // m_folders is never queried for them.
                if ((e.ParentNode != null) && e.ParentNode.HidePlusMinus){
                    e.Cancel = true;
                    return;
                }
                if (e.ParentNode != null){
                    // Column 1 of the parent holds its full path, so its children are looked up by
                    // that path.
                    mpath = Convert.ToString(e.ParentNode[1]);
                }
                if (e.NodeIndex < m_folders[mpath].Length){
                    Node node = new Node();
                    // Column 0 shows only the last segment, e.g. "\\Data\\Logs" shows "Logs",
                    // while column 1 keeps the full path for lookups and file listing.
                    node.StringData = new string[] { Path.GetFileName(m_folders[mpath][e.NodeIndex]), m_folders[mpath][e.NodeIndex] };
                    node.TemplateIndex = 0;
                    node.SelectedTemplateIndex = 1;
                    // Hiding the plus/minus marker on leaf folders is also what makes the check at
                    // the top of this handler cancel their expansion.
                    node.HidePlusMinus = m_folders.HasSubfolders(m_folders[mpath][e.NodeIndex]) ? false : true;
                    e.Node = node;
                }
            }catch (Exception ex){
                MyLogging.MyLogging.LogMyState(ex, Name, "advancedTree1_NodeAdding()");
                MyMessageBox.MyMessageBox.ShowBox(ex.Message, "advancedTree1_NodeAdding()", false, Color.Maroon);
            }
        }

        private void advancedTree1_AfterNodeSelect(object sender, Renvaren.Controls.AdvancedTree.NodeEventArgs e){
            try{
                // For a node whose path is "\\Data" and a pattern of "*.csv", the footer becomes
                // "\\Data\\*.csv".
                advancedTree1.Footer[0] = e.Node[1].ToString() + "\\" + FileExtension;
                RefreshFileList(e.Node[1].ToString());
            }catch (Exception ex){
                MyLogging.MyLogging.LogMyState(ex, Name, "advancedTree1_AfterNodeSelect()");
                MyMessageBox.MyMessageBox.ShowBox(ex.Message, "advancedTree1_AfterNodeSelect()", false, Color.Maroon);
            }
        }

        /// <summary>
        /// Cancel tells the caller to ignore SelectedFileWithPath.
        /// </summary>
        private void buttonCloseC_Click(object sender, EventArgs e){
            this.DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Rebuilds the file list for one folder. Any failure, such as a missing folder, leaves the
        /// list cleared and is logged and shown.
        /// </summary>
        private void RefreshFileList(string Path){
            try{
                advancedList1.DataRows.Clear();
                ActualPath = Path;
                // Drops anything before the first backslash, e.g. "X\\Data" becomes "\\Data". A
                // path with no backslash makes Substring throw, which ends in the catch.
                int ab = ActualPath.IndexOf("\\");
                ActualPath = ActualPath.Substring(ab);
                string[] filearray = Directory.GetFiles(ActualPath, FileExtension);
                // Sorting the full paths of a single folder orders the rows by file name.
                Array.Sort(filearray);
                Renvaren.Controls.AdvancedList.Mapping map = new Renvaren.Controls.AdvancedList.Mapping(Names);
                Renvaren.Controls.AdvancedList.Row row = new Renvaren.Controls.AdvancedList.Row();
                for (int i = 0; i < filearray.Length; i++){
                    // in the folder's own form: Mono lists the root's files as \/name
                    FileInfo fi = new FileInfo(ActualPath.TrimEnd('\\') + "\\" + System.IO.Path.GetFileName(filearray[i]));
                    string name = System.IO.Path.GetFileName(filearray[i]);
                    // Integer division truncates to whole kilobytes: 1500 bytes shows as 1, and
                    // any file under 1024 bytes shows as 0.
                    long size = fi.Length / 1024;
                    string creationtime = fi.CreationTime.ToString();
                    string[] list = new string[] { name, size.ToString() + " " + ResourceManager.Instance.GetString("Kb"), creationtime };
                    // Template indices 1 and 2 select RowTemplate2 for normal rows and
                    // RowTemplate3 for selected rows.
                    row = new Renvaren.Controls.AdvancedList.Row(1, 2, list, map);
                    advancedList1.DataRows.Add(row);
                }
                advancedList1.EndUpdate();
            }catch (Exception ex){
                MyLogging.MyLogging.LogMyState(ex, Name, "RefreshFileList()");
                MyMessageBox.MyMessageBox.ShowBox(ex.Message, "RefreshFileList()", false, Color.Maroon);
            }
        }

        /// <summary>
        /// Setting DialogResult to OK closes the modal form. If an exception occurs first, the form
        /// stays open.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e){
            try{
                if (LoadFunction){
                    Renvaren.Controls.AdvancedList.Row row = new Renvaren.Controls.AdvancedList.Row();
                    row = advancedList1.SelectedRow;
                    // In load mode with no row selected, no file is chosen (only the folder,
                    // ActualPath); a file of the root folder \ is \name.
                    if (row != null){
                        SelectedFileWithPath = ActualPath.TrimEnd('\\') + "\\" + row[0];
                    }else{
                        SelectedFileWithPath = null;
                    }
                }else{
                    ActualPath = advancedTree1.Footer[0].ToString();
                    // Cuts the pattern off the footer: "\\Data\\*.csv" gives "\\Data", and
                    // "\\*.csv" gives an empty string, so the result becomes "\\name".
                    ActualPath = ActualPath.Substring(0, ActualPath.LastIndexOf("\\"));
                    SelectedFileWithPath = ActualPath + '\\' + touchTextBoxFileName.Text;
                }
                this.DialogResult = DialogResult.OK;
            }catch (Exception ex){
                MyLogging.MyLogging.LogMyState(ex, Name, "buttonOK_Click()");
                MyMessageBox.MyMessageBox.ShowBox(ex.Message, "buttonOK_Click()", false, Color.Maroon);
            }
        }

        /// <summary>
        /// Applies Backspace, Delete and paste to the touch box's text itself and places the caret
        /// afterwards.
        /// </summary>
        private void textBox_KeyDown(object sender, KeyEventArgs e){
            Renvaren.Controls.CommonControls.TouchTextBox tb = (Renvaren.Controls.CommonControls.TouchTextBox)sender;
            if (e.KeyCode == Keys.Back && tb.Text.Length > 0){
                // With a selection, Backspace removes only the selected text, and the caret
                // returns to where the selection started.
                if (tb.SelectionLength > 0){
                    int i = tb.SelectionStart;
                    tb.Text = tb.Text.Substring(0, tb.SelectionStart) + tb.Text.Substring(tb.SelectionStart + tb.SelectionLength);
                    if (tb.Text.Length > 0)
                        tb.SelectionStart = i;
                }else if (tb.SelectionStart > 0){
                    // Without a selection, one character before the caret is removed: "abcd" with
                    // the caret at 2 becomes "acd" with the caret at 1.
                    int i = tb.SelectionStart;
                    if (tb.SelectionStart == tb.Text.Length)
                        tb.Text = tb.Text.Substring(0, tb.Text.Length - 1);
                    else
                        tb.Text = tb.Text.Substring(0, tb.SelectionStart - 1) + tb.Text.Substring(tb.SelectionStart + tb.SelectionLength);
                    if (tb.Text.Length > 0)
                        tb.SelectionStart = i - 1;
                }
            }else if (e.KeyCode == Keys.Delete && tb.Text.Length > 0){
                // With the caret at the end, Delete removes the last character only while Shift is
                // held.
                if (tb.SelectionStart == tb.Text.Length){
                    if (e.Shift)
                        tb.Text = tb.Text.Substring(0, tb.Text.Length - 1);
                }else{
                    if (tb.SelectionLength != 0)
                        tb.Text = tb.Text.Substring(0, tb.SelectionStart) + tb.Text.Substring(tb.SelectionStart + tb.SelectionLength);
                    else if (!e.Control) //wg. Keyboard ctrl v
                        tb.Text = tb.Text.Substring(0, tb.SelectionStart) + tb.Text.Substring(tb.SelectionStart + 1);
                }
            }else if ((e.Shift && e.KeyCode == Keys.Insert) || (e.Control && e.KeyCode == Keys.V)){
                // Paste inserts the clipboard text in place of the selection, keeping text on both
                // sides.
                IDataObject iData = Clipboard.GetDataObject();
                if (iData != null && iData.GetDataPresent(String.Empty.GetType())){
                    string str = iData.GetData(String.Empty.GetType()).ToString();
                    bool blockfound = false;
                    // Cuts the text at the first control character that follows printable text:
                    // "ab\r\ncd" pastes as "ab". Control characters before any text are kept.
                    for (int i = 0; i < str.Length; i++){
                        if (Char.IsControl(str, i)){
                            if (blockfound){
                                str = str.Substring(0, i);
                                break;
                            }
                        }
                        if (!Char.IsControl(str, i) && !blockfound)
                            blockfound = true;
                    }
                    tb.Text = tb.Text.Substring(0, tb.SelectionStart) + str + tb.Text.Substring(tb.SelectionStart + tb.SelectionLength);
                }
            }
        }

        /// <summary>
        /// Marks every key press that is not a letter or a digit as handled. Enter (13) and Escape
        /// (27) also hide the on-screen keyboard.
        /// </summary>
        private void labelWindowName_KeyPress(object sender, KeyPressEventArgs e){
            if (!char.IsDigit(e.KeyChar) && !char.IsLetter(e.KeyChar)){
                e.Handled = true;
            }
            if (e.KeyChar == (char)13){
                keyboardPro1.Show(false);
            }
            if (e.KeyChar == (char)27){
                keyboardPro1.Show(false);
            }
        }

        /// <summary>
        /// Ctrl+E saves a screenshot named after the form, "MyLoadSaveExplorer.bmp". Enter anywhere
        /// on the form hides the keyboard.
        /// </summary>
        private void MyLoadSaveExplorer_KeyDown(object sender, KeyEventArgs e){
            if (e.Control && (e.KeyCode == Keys.E)){
                ScreenShot ScreenShot = new ScreenShot();
                ScreenShot.Snapshot(Name.ToString() + ".bmp");
            }else if (e.KeyValue == 13){
                keyboardPro1.Show(false);
            }
        }

        /// <summary>
        /// Sets up the keyboard again on every tap, choosing French or German only for the exact
        /// cultures "fr-FR" or "de-DE" and English for all others, then shows it at the bottom.
        /// </summary>
        private void touchTextBoxFileName_Click(object sender, EventArgs e){
            keyboardPro1.SetTextLayout();
            keyboardPro1.PanelPlacement = Renvaren.Controls.KeyboardPro.PanelPlacementType.cBottom;
            keyboardPro1.TapNotification = "No Sound";
            if (ResourceManager.Instance.Culture.ToString() == "fr-FR"){
                keyboardPro1.Language = "French";
            }else if (ResourceManager.Instance.Culture.ToString() == "de-DE"){
                keyboardPro1.Language = "German";
            }else{
                keyboardPro1.Language = "English";
            }
            keyboardPro1.Show(true);
        }

        /// <summary>
        /// In save mode, tapping a file copies its name without the last extension into the name
        /// box, e.g. "run.old.csv" gives "run.old". In load mode, taps only select.
        /// </summary>
        private void advancedList1_CellClick(object sender, Renvaren.Controls.AdvancedList.CellEventArgs e){
            if (!LoadFunction){
                if (e.DataRow != null){
                    String strFile = e.DataRow[0].ToString();
                    int dot = strFile.LastIndexOf(".");
                    touchTextBoxFileName.Text = dot >= 0 ? strFile.Substring(0, dot) : strFile;
                }
            }
        }
    }
}
