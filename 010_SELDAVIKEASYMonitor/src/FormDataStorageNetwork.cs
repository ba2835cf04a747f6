/*
 * Lets the operator edit and check the network storage settings of the parent storage form. The
 * constructor copies the share path, login name and password from that form into three text boxes,
 * and OK stays disabled until a connection test has run. The test handler maps the share through
 * OpenNETCF with the typed values, lists the share's files on the right and then turns OK back on,
 * whether the test worked or not. OK writes the three values back to the parent and flags it
 * changed, while Cancel just closes. The text boxes share key handlers that filter and edit text
 * by hand, and clicking a box opens the KeyboardPro panel.
 */
using System;

using System.Globalization;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Threading;
using System.IO;



using OpenNETCF.Net; // to manage network connection
using CompactFramework.Utilities.Localization;


namespace SELDAVIK.EASYMonitor
{
	public class FormDataStorageNetwork : System.Windows.Forms.Form
	{
		/// <summary>
		/// Set by the key handlers in this form. The OK handler sets the parent form's flag, not
		/// this one.
		/// </summary>
		public bool ValueHasChanged; // set to true whenever anything gets changed in the window.
		/// <summary>
		/// Supplies the starting values and, on OK only, receives the edited path, login name and
		/// password.
		/// </summary>
		FormDataStorage frmParent;
		/// <summary>
		/// Used here only for its wait cursor, which is shown for the length of a connection test.
		/// </summary>
		FormMain frmParent2;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label labelEnterNetworkName;
		private System.Windows.Forms.Panel panel1;
		private OpenNETCF.Windows.Forms.ListBox2 listBoxResultNetworkName;
		private ClickableTextBox.ClickableTextBox textBoxEnterNetworkName;
		private System.Windows.Forms.Label LabelExample;
		private System.Windows.Forms.Label labelEnterLoginPassword;
		private System.Windows.Forms.Label labelEnterLoginName;
		private ClickableTextBox.ClickableTextBox clickableTextBoxLoginPassword;
		private ClickableTextBox.ClickableTextBox clickableTextBoxLoginName;
		private Renvaren.Controls.KeyboardPro.KeyboardPro keyboardPro1;
		private Label label1;
		private Label label2;
		private Renvaren.Controls.OutlookControls.ImageButton buttonCancelStorageNetwork;
		private Renvaren.Controls.OutlookControls.ImageButton buttonOKStorageNetwork;
		private Renvaren.Controls.OutlookControls.ImageButton buttonTestNetworkName;

		public FormDataStorageNetwork(FormDataStorage frm, FormMain frm2)
		{
			this.frmParent = frm;
			this.frmParent2 = frm2;

			// Must run before the label and text assignments below, because the controls are
			// created here.
			InitializeComponent();

			// set labels

			this.labelEnterNetworkName.Text = ResourceManager.Instance.GetString("labelEnterNetworkName");
			this.labelEnterLoginName.Text = ResourceManager.Instance.GetString("labelEnterLoginName");
			this.labelEnterLoginPassword.Text = ResourceManager.Instance.GetString("labelEnterLoginPassword");
			this.buttonTestNetworkName.Text = ResourceManager.Instance.GetString("buttonTestNetworkName");

			// fill textboxes with current values.

			this.textBoxEnterNetworkName.Text = this.frmParent.mNetworkPath;
			this.clickableTextBoxLoginName.Text = this.frmParent.mNetworkLoginName;
			this.clickableTextBoxLoginPassword.Text = this.frmParent.mNetworkLoginPassword;

			// OK turns on again only at the end of the test handler, on either its success or its
			// failure path.
			this.buttonOKStorageNetwork.Enabled = false;
		}

		private void buttonSearchNetworkName_Click(object sender, System.EventArgs e)
		{
			try
			{
				this.frmParent2.mWaitCursor.Show();
				this.frmParent2.mWaitCursor.Refresh();

				// Only the labels and buttons are disabled, so a second test, OK or Cancel cannot
				// start while mapping runs. The text boxes stay enabled.
				this.labelEnterLoginName.Enabled = false;
				this.labelEnterLoginPassword.Enabled = false;
				this.labelEnterNetworkName.Enabled = false;
				this.buttonCancelStorageNetwork.Enabled = false;
				this.buttonOKStorageNetwork.Enabled = false;
				this.buttonTestNetworkName.Enabled = false;

				// The keyboard is hidden, then the UI thread blocks for 250 ms before the blocking
				// mapping call.
				this.keyboardPro1.Show(false);
				Thread.Sleep(250);

				// Passes an empty local name and no owner window. The catch block expects a
				// failure to arrive as an exception whose Message is a numeric code.
				Network.MapDrive(IntPtr.Zero, this.textBoxEnterNetworkName.Text, "", this.clickableTextBoxLoginName.Text, this.clickableTextBoxLoginPassword.Text);
				MyMessageBox.MyMessageBox.ShowBox("Network drive mapped successfully", false, Color.Green);
			    // Lists the share by its typed path, not by a drive name. If this throws, the
			    // success box has already been shown and the catch still runs.
			    string [] FilesArray = System.IO.Directory.GetFiles(this.textBoxEnterNetworkName.Text);

				// The list is cleared only when files were found. On an empty share the marker
				// line is added to whatever the list already holds.
				if (FilesArray.Length > 0) 
				{
					this.listBoxResultNetworkName.Items.Clear();
					for (int i = 0; i < FilesArray.Length; i++)
					{ 
						this.listBoxResultNetworkName.Items.Add(FilesArray[i]); 
					} 
				} 
				else 
				{
					this.listBoxResultNetworkName.Items.Add("no file found"); 
				} 

				// The same restore steps are repeated in the catch, so the controls and wait
				// cursor come back on both paths.
				this.labelEnterLoginName.Enabled = true;
				this.labelEnterLoginPassword.Enabled = true;
				this.labelEnterNetworkName.Enabled = true;
				this.buttonCancelStorageNetwork.Enabled = true;
				this.buttonOKStorageNetwork.Enabled = true;
				this.buttonTestNetworkName.Enabled = true;

				this.frmParent2.mWaitCursor.Hide();
				this.frmParent2.mWaitCursor.Refresh();
			}
			catch (Exception ex)
			{
				this.labelEnterLoginName.Enabled = true;
				this.labelEnterLoginPassword.Enabled = true;
				this.labelEnterNetworkName.Enabled = true;
				this.buttonCancelStorageNetwork.Enabled = true;
				this.buttonOKStorageNetwork.Enabled = true;
				this.buttonTestNetworkName.Enabled = true;

				this.frmParent2.mWaitCursor.Hide();
				this.frmParent2.mWaitCursor.Refresh();

				// The exception text is compared as a string against fixed numeric codes. A match
				// adds the name of the matching Network.NetworkErrors member, and any other text
				// leaves the message empty.
				string message = "";
			    
				if (ex.Message == "0")
					message = Network.NetworkErrors.ERROR_SUCCESS.ToString();
				else if (ex.Message == "5")
					message = Network.NetworkErrors.ERROR_ACCESS_DENIED.ToString();
				else if (ex.Message == "6")
					message = Network.NetworkErrors.ERROR_INVALID_HANDLE.ToString();
				else if (ex.Message == "8")
					message = Network.NetworkErrors.ERROR_NOT_ENOUGH_MEMORY.ToString();
				else if (ex.Message == "50")
					message = Network.NetworkErrors.ERROR_NOT_SUPPORTED.ToString();
				else if (ex.Message == "59")
					message = Network.NetworkErrors.ERROR_UNEXP_NET_ERR.ToString();
				else if (ex.Message == "86")
					message = Network.NetworkErrors.ERROR_INVALID_PASSWORD.ToString();
				else if (ex.Message == "87")
					message = Network.NetworkErrors.ERROR_INVALID_PARAMETER.ToString();
				else if (ex.Message == "124")
					message = Network.NetworkErrors.ERROR_INVALID_LEVEL.ToString();
				else if (ex.Message == "170")
					message = Network.NetworkErrors.ERROR_BUSY.ToString();
				else if (ex.Message == "234")
					message = Network.NetworkErrors.ERROR_MORE_DATA.ToString();
				else if (ex.Message == "487")
					message = Network.NetworkErrors.ERROR_INVALID_ADDRESS.ToString();
				else if (ex.Message == "1201")
					message = Network.NetworkErrors.ERROR_CONNECTION_UNAVAIL.ToString();
				else if (ex.Message == "1202")
					message = Network.NetworkErrors.ERROR_DEVICE_ALREADY_REMEMBERED.ToString();
				else if (ex.Message == "1208")
					message = Network.NetworkErrors.ERROR_EXTENDED_ERROR.ToString();
				else if (ex.Message == "1222")
					message = Network.NetworkErrors.ERROR_NO_NETWORK.ToString();
				else if (ex.Message == "1223")
					message = Network.NetworkErrors.ERROR_CANCELLED.ToString();
				else if (ex.Message == "1237")
					message = Network.NetworkErrors.ERROR_RETRY.ToString();
				else if (ex.Message == "2202")
					message = Network.NetworkErrors.ERROR_BAD_USERNAME.ToString(); 
				
				// The raw exception text is always shown, and the enum name follows it only when
				// one matched.
				MyMessageBox.MyMessageBox.ShowBox("Mapping failed, error = " + ex.Message + " " + message, false, Color.Maroon);
			}
		}

		private void buttonCancelStorageNetwork_Click(object sender, System.EventArgs e)
		{
			// Closes without writing anything back, so the parent keeps its earlier values and its
			// change flag.
			this.keyboardPro1.Show(false);
			this.Close();
		}

		private void buttonOKStorageNetwork_Click(object sender, System.EventArgs e)
		{
			this.keyboardPro1.Show(false);
			// Copies all three boxes even if no test has passed. OK can only be pressed after a
			// test has run, whatever its result.
			this.frmParent.mNetworkPath = this.textBoxEnterNetworkName.Text;
			this.frmParent.mNetworkLoginName = this.clickableTextBoxLoginName.Text;
			this.frmParent.mNetworkLoginPassword = this.clickableTextBoxLoginPassword.Text;
			frmParent.ValueHasChanged = true;
			this.Close();
		}

		private void textBoxEnterNetworkName_Clicked(object sender, EventArgs e)
		{
			// The path box gets the text layout, while both login boxes get the numeric layout.
			// The language is chosen by an exact match of the culture name, and any culture other
			// than fr-FR or de-DE gives English.
			this.keyboardPro1.SetTextLayout();
			this.keyboardPro1.PanelPlacement = Renvaren.Controls.KeyboardPro.PanelPlacementType.Align_Bottom_Right;

			this.keyboardPro1.TapNotification = "No Sound";

			if (ResourceManager.Instance.Culture.ToString() == "fr-FR")
				this.keyboardPro1.Language = "French";
			else if (ResourceManager.Instance.Culture.ToString() == "de-DE")
				this.keyboardPro1.Language = "German";
			else
				this.keyboardPro1.Language = "English"; 

			this.keyboardPro1.Show(true);
		}


		/// <summary>
		/// Edits the text by hand for Backspace, Delete and paste, and sets ValueHasChanged in each
		/// case.
		/// </summary>
		private void textBox_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			TextBox curr = (TextBox)sender;
			if (e.KeyCode == Keys.Back && curr.Text.Length > 0)
			{
				this.ValueHasChanged = true;
				// Backspace has been pressed.
				// check for textSelection.
				if (curr.SelectionLength > 0)
				{
					// Removes the selection and puts the caret at its start. For example, "abcdef"
					// with start 1 and length 3 becomes "a" plus "ef", giving "aef", with the
					// caret at 1.
					int curpos = curr.SelectionStart;
					curr.Text = curr.Text.Substring(0, curr.SelectionStart) + curr.Text.Substring(curr.SelectionStart + curr.SelectionLength);
					if (curr.Text.Length > 0)
						curr.SelectionStart=curpos;
				}
				else
				{
					// With no selection and the caret at 0, nothing is removed. For example,
					// "abcd" with the caret at 2 gives "a" plus "cd", which is "acd", with the
					// caret at 1.
					if (curr.SelectionStart > 0)
					{
						int curpos = curr.SelectionStart;
						if (curr.SelectionStart == curr.Text.Length)
							curr.Text = curr.Text.Substring(0, curr.Text.Length -1);
						else
							curr.Text = curr.Text.Substring(0, curr.SelectionStart -1) + curr.Text.Substring(curr.SelectionStart + curr.SelectionLength);
						if (curr.Text.Length > 0)
							curr.SelectionStart=(curpos-1);
					}
				}
			}

			// At the end of the text, Delete removes the last character only while Shift is held,
			// yet ValueHasChanged is still set.
			if (e.KeyCode == Keys.Delete && curr.Text.Length > 0)
			{
				this.ValueHasChanged = true;
				//Delete in various postions. 
				if (curr.SelectionStart == curr.Text.Length)
				{
					// at the end of the text
					if (e.Shift)
						curr.Text = curr.Text.Substring(0, curr.Text.Length - 1);
				}
				else
				{
					if (curr.SelectionLength != 0)
						curr.Text = curr.Text.Substring(0, curr.SelectionStart) + curr.Text.Substring(curr.SelectionStart+curr.SelectionLength);
					else if (!e.Control)
						curr.Text = curr.Text.Substring(0, curr.SelectionStart) + curr.Text.Substring(curr.SelectionStart +1);
				}
			}

			// now handle Ctrl-V and Shift-Insert			
			if ((e.Shift && e.KeyCode == Keys.Insert) || (e.Control && e.KeyCode == Keys.V))
			{
				this.ValueHasChanged = true;
				// Clipboard text replaces the current selection at the caret.
				IDataObject ClpBrd = Clipboard.GetDataObject();
				if (ClpBrd != null)
				{
					if (ClpBrd.GetDataPresent(string.Empty.GetType()))
					{
						string strData = ClpBrd.GetData(string.Empty.GetType()).ToString();
						// Check for text data being OK for the entry field
						bool containschars = false;
						// Leading control characters are kept, and the text is cut at the first
						// control character that follows a printable one. For example, "ab\r\n" is
						// cut at index 2 to "ab".
						for (int i = 0; i < strData.Length; i++)
						{
							if (char.IsControl(strData, i))
							{
								if (containschars)
								{
									strData = strData.Substring(0,i);
									break;
								}
							}
							if (!char.IsControl(strData, i) && !containschars)
								containschars = true;
						}
						curr.Text = curr.Text.Substring(0, curr.SelectionStart) + strData + curr.Text.Substring(curr.SelectionStart + curr.SelectionLength);
						
					}
				}
			}
		}

		/// <summary>
		/// Shared KeyPress filter for all three boxes. Setting Handled drops the character, so only
		/// digits, letters, space and the five listed codes reach the box.
		/// </summary>
		private void labelWindowName_KeyPress_WithChar(object sender, KeyPressEventArgs e)
		{
			TextBox curr = (TextBox)sender;
			NumberFormatInfo format = System.Globalization.CultureInfo.CurrentCulture.NumberFormat;
			string lChar = e.KeyChar.ToString();
			if (char.IsDigit(e.KeyChar))
			{
				// Digits are OK
				this.ValueHasChanged = true;
			}
			else if (char.IsLetter(e.KeyChar))
			{
				// Letters are OK
				this.ValueHasChanged = true;
			}
			else if (e.KeyChar == 92 || e.KeyChar == 95 || e.KeyChar == 45 || e.KeyChar == 40 || e.KeyChar == 41)
			{
				// '\' . '-' is OK
			}
			else if (e.KeyChar == 32)  // Space
			{
				// Space is OK
				this.ValueHasChanged = true;
			}
			else
			{
				e.Handled = true;  // Not a Character , Letter or Digit were Flagged as OK
			}
			// Enter and Esc fall into the else branch above and are dropped, and they also close
			// the keyboard.
			if (e.KeyChar == 13)  // Enter
			{
				this.keyboardPro1.Show(false);
			}
			if (e.KeyChar == 27)  // Esc
			{
				this.keyboardPro1.Show(false);
			}
		}

		private void clickableTextBoxLoginName_Clicked(object sender, EventArgs e)
		{
			// Numeric layout with the same placement and culture rules as the path box.
			this.keyboardPro1.SetNumLayout();
			this.keyboardPro1.PanelPlacement = Renvaren.Controls.KeyboardPro.PanelPlacementType.Align_Bottom_Right;

			this.keyboardPro1.TapNotification = "No Sound";

			if (ResourceManager.Instance.Culture.ToString() == "fr-FR")
				this.keyboardPro1.Language = "French";
			else if (ResourceManager.Instance.Culture.ToString() == "de-DE")
				this.keyboardPro1.Language = "German";
			else
				this.keyboardPro1.Language = "English"; 

			this.keyboardPro1.Show(true);
		}

		/// <summary>
		/// Wired to the password box, and its steps are the same as the login name handler.
		/// </summary>
		private void clickableTextBox1_Clicked(object sender, EventArgs e)
		{
			this.keyboardPro1.SetNumLayout();
			this.keyboardPro1.PanelPlacement = Renvaren.Controls.KeyboardPro.PanelPlacementType.Align_Bottom_Right;

			this.keyboardPro1.TapNotification = "No Sound";

			if (ResourceManager.Instance.Culture.ToString() == "fr-FR")
				this.keyboardPro1.Language = "French";
			else if (ResourceManager.Instance.Culture.ToString() == "de-DE")
				this.keyboardPro1.Language = "German";
			else
				this.keyboardPro1.Language = "English"; 

			this.keyboardPro1.Show(true);
		}

		private void ScreenShot_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Ctrl+E saves a screenshot named after the form's Name, which is
			// "FormDataStorageNetwork.bmp". This handler is attached to the form's own KeyDown.
			if (e.Control && (e.KeyCode == Keys.E))
			{
				Utility.ScreenShot.ScreenShot newshot = new Utility.ScreenShot.ScreenShot();
				newshot.Snapshot(this.Name.ToString() + ".bmp");
			}

			if (e.KeyValue == 13)
			{
				this.keyboardPro1.Show(false);
			}
		}

		private void buttonClose_Click(object sender, System.EventArgs e)
		{
		}

		private void buttonApply_Click(object sender, System.EventArgs e)
		{
		}

		private void btnConnect_Click(object sender, System.EventArgs e)
		{}

		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// When disposing is false, only the base disposal runs and the container is left
			// alone.
			if(disposing)
			{
				if(components != null) 
				{
					components.Dispose();
				}
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for the Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormDataStorageNetwork));
			Renvaren.Controls.OutlookControls.ImageMargin imageMargin10 = new Renvaren.Controls.OutlookControls.ImageMargin(0, 0, 0, 0);
			Renvaren.Controls.OutlookControls.ImageMargin imageMargin11 = new Renvaren.Controls.OutlookControls.ImageMargin(0, 0, 0, 0);
			this.labelEnterNetworkName = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this.label1 = new System.Windows.Forms.Label();
			this.clickableTextBoxLoginPassword = new ClickableTextBox.ClickableTextBox();
			this.labelEnterLoginPassword = new System.Windows.Forms.Label();
			this.labelEnterLoginName = new System.Windows.Forms.Label();
			this.clickableTextBoxLoginName = new ClickableTextBox.ClickableTextBox();
			this.LabelExample = new System.Windows.Forms.Label();
			this.textBoxEnterNetworkName = new ClickableTextBox.ClickableTextBox();
			this.listBoxResultNetworkName = new OpenNETCF.Windows.Forms.ListBox2();
			this.keyboardPro1 = new Renvaren.Controls.KeyboardPro.KeyboardPro(this, this.components);
			this.label2 = new System.Windows.Forms.Label();
			this.buttonCancelStorageNetwork = new Renvaren.Controls.OutlookControls.ImageButton();
			this.buttonOKStorageNetwork = new Renvaren.Controls.OutlookControls.ImageButton();
			this.buttonTestNetworkName = new Renvaren.Controls.OutlookControls.ImageButton();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.buttonCancelStorageNetwork)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.buttonOKStorageNetwork)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.buttonTestNetworkName)).BeginInit();
			this.SuspendLayout();
			// 
			// labelEnterNetworkName
			// 
			this.labelEnterNetworkName.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
			this.labelEnterNetworkName.ForeColor = System.Drawing.Color.White;
			this.labelEnterNetworkName.Location = new System.Drawing.Point(3, 0);
			this.labelEnterNetworkName.Name = "labelEnterNetworkName";
			this.labelEnterNetworkName.Size = new System.Drawing.Size(273, 26);
			this.labelEnterNetworkName.Text = "_labelEnterNetworkName";
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.Color.Navy;
			this.panel1.Controls.Add(this.label1);
			this.panel1.Controls.Add(this.clickableTextBoxLoginPassword);
			this.panel1.Controls.Add(this.labelEnterLoginPassword);
			this.panel1.Controls.Add(this.labelEnterLoginName);
			this.panel1.Controls.Add(this.clickableTextBoxLoginName);
			this.panel1.Controls.Add(this.LabelExample);
			this.panel1.Controls.Add(this.textBoxEnterNetworkName);
			this.panel1.Controls.Add(this.labelEnterNetworkName);
			this.panel1.Location = new System.Drawing.Point(3, 3);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(362, 334);
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Italic);
			this.label1.ForeColor = System.Drawing.Color.White;
			this.label1.Location = new System.Drawing.Point(3, 173);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(356, 20);
			this.label1.Text = "Example : \"Domain\\ProfileName or ProfileName\"";
			// 
			// clickableTextBoxLoginPassword
			// 
			this.clickableTextBoxLoginPassword.Font = new System.Drawing.Font("Tahoma", 22F, System.Drawing.FontStyle.Regular);
			this.clickableTextBoxLoginPassword.Location = new System.Drawing.Point(3, 232);
			this.clickableTextBoxLoginPassword.Name = "clickableTextBoxLoginPassword";
			this.clickableTextBoxLoginPassword.PasswordChar = '*';
			this.clickableTextBoxLoginPassword.Size = new System.Drawing.Size(356, 20);
			this.clickableTextBoxLoginPassword.TabIndex = 117;
			this.clickableTextBoxLoginPassword.Clicked += new ClickableTextBox.ClickableTextBox.onClick(this.clickableTextBox1_Clicked);
			this.clickableTextBoxLoginPassword.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_KeyDown);
			this.clickableTextBoxLoginPassword.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.labelWindowName_KeyPress_WithChar);
			// 
			// labelEnterLoginPassword
			// 
			this.labelEnterLoginPassword.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
			this.labelEnterLoginPassword.ForeColor = System.Drawing.Color.White;
			this.labelEnterLoginPassword.Location = new System.Drawing.Point(3, 203);
			this.labelEnterLoginPassword.Name = "labelEnterLoginPassword";
			this.labelEnterLoginPassword.Size = new System.Drawing.Size(273, 26);
			this.labelEnterLoginPassword.Text = "_labelEnterLoginPassword";
			// 
			// labelEnterLoginName
			// 
			this.labelEnterLoginName.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
			this.labelEnterLoginName.ForeColor = System.Drawing.Color.White;
			this.labelEnterLoginName.Location = new System.Drawing.Point(3, 98);
			this.labelEnterLoginName.Name = "labelEnterLoginName";
			this.labelEnterLoginName.Size = new System.Drawing.Size(273, 26);
			this.labelEnterLoginName.Text = "_labelEnterLoginName";
			// 
			// clickableTextBoxLoginName
			// 
			this.clickableTextBoxLoginName.Font = new System.Drawing.Font("Tahoma", 22F, System.Drawing.FontStyle.Regular);
			this.clickableTextBoxLoginName.Location = new System.Drawing.Point(3, 127);
			this.clickableTextBoxLoginName.Name = "clickableTextBoxLoginName";
			this.clickableTextBoxLoginName.Size = new System.Drawing.Size(356, 20);
			this.clickableTextBoxLoginName.TabIndex = 112;
			this.clickableTextBoxLoginName.Clicked += new ClickableTextBox.ClickableTextBox.onClick(this.clickableTextBoxLoginName_Clicked);
			this.clickableTextBoxLoginName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_KeyDown);
			this.clickableTextBoxLoginName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.labelWindowName_KeyPress_WithChar);
			// 
			// LabelExample
			// 
			this.LabelExample.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Italic);
			this.LabelExample.ForeColor = System.Drawing.Color.White;
			this.LabelExample.Location = new System.Drawing.Point(3, 68);
			this.LabelExample.Name = "LabelExample";
			this.LabelExample.Size = new System.Drawing.Size(356, 20);
			this.LabelExample.Text = "Example : \"\\\\Computer\\Drive\"";
			// 
			// textBoxEnterNetworkName
			// 
			this.textBoxEnterNetworkName.Font = new System.Drawing.Font("Tahoma", 22F, System.Drawing.FontStyle.Regular);
			this.textBoxEnterNetworkName.Location = new System.Drawing.Point(3, 29);
			this.textBoxEnterNetworkName.Name = "textBoxEnterNetworkName";
			this.textBoxEnterNetworkName.Size = new System.Drawing.Size(356, 20);
			this.textBoxEnterNetworkName.TabIndex = 110;
			this.textBoxEnterNetworkName.Clicked += new ClickableTextBox.ClickableTextBox.onClick(this.textBoxEnterNetworkName_Clicked);
			this.textBoxEnterNetworkName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_KeyDown);
			this.textBoxEnterNetworkName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.labelWindowName_KeyPress_WithChar);
			// 
			// listBoxResultNetworkName
			// 
			this.listBoxResultNetworkName.BackColor = System.Drawing.SystemColors.Window;
			this.listBoxResultNetworkName.DataSource = null;
			this.listBoxResultNetworkName.DisplayMember = null;
			this.listBoxResultNetworkName.DrawMode = OpenNETCF.Windows.Forms.DrawMode.Normal;
			this.listBoxResultNetworkName.EvenItemColor = System.Drawing.SystemColors.Control;
			this.listBoxResultNetworkName.Font = new System.Drawing.Font("Arial", 21.75F, System.Drawing.FontStyle.Regular);
			this.listBoxResultNetworkName.ForeColor = System.Drawing.SystemColors.ControlText;
			this.listBoxResultNetworkName.ImageList = null;
			this.listBoxResultNetworkName.ItemHeight = 36;
			this.listBoxResultNetworkName.LineColor = System.Drawing.SystemColors.ControlText;
			this.listBoxResultNetworkName.Location = new System.Drawing.Point(371, 3);
			this.listBoxResultNetworkName.Name = "listBoxResultNetworkName";
			this.listBoxResultNetworkName.SelectedIndex = -1;
			this.listBoxResultNetworkName.ShowLines = true;
			this.listBoxResultNetworkName.Size = new System.Drawing.Size(426, 468);
			this.listBoxResultNetworkName.TabIndex = 109;
			this.listBoxResultNetworkName.WrapText = false;
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Italic);
			this.label2.ForeColor = System.Drawing.Color.Red;
			this.label2.Location = new System.Drawing.Point(3, 347);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(362, 73);
			this.label2.Text = "CLOSE THE WINDOWS LOGIN IF DISPLAYED AND RETRY WITH THE CORRECT PARAMETER !!!";
			this.label2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// buttonCancelStorageNetwork
			// 
			this.buttonCancelStorageNetwork.AutoTransparent = false;
			this.buttonCancelStorageNetwork.BorderColor = System.Drawing.Color.DimGray;
			this.buttonCancelStorageNetwork.BorderCornerSize = 0;
			this.buttonCancelStorageNetwork.ImageDefault = ((System.Drawing.Image)(resources.GetObject("buttonCancelStorageNetwork.ImageDefault")));
			this.buttonCancelStorageNetwork.ImageDisabled = ((System.Drawing.Image)(resources.GetObject("buttonCancelStorageNetwork.ImageDisabled")));
			this.buttonCancelStorageNetwork.ImageMargin = imageMargin10;
			this.buttonCancelStorageNetwork.ImagePressed = ((System.Drawing.Image)(resources.GetObject("buttonCancelStorageNetwork.ImagePressed")));
			this.buttonCancelStorageNetwork.Location = new System.Drawing.Point(65, 421);
			this.buttonCancelStorageNetwork.Name = "buttonCancelStorageNetwork";
			this.buttonCancelStorageNetwork.PressedBackColor = System.Drawing.Color.DimGray;
			this.buttonCancelStorageNetwork.Size = new System.Drawing.Size(59, 59);
			this.buttonCancelStorageNetwork.StretchImage = true;
			this.buttonCancelStorageNetwork.TabIndex = 218;
			this.buttonCancelStorageNetwork.Click += new System.EventHandler(this.buttonCancelStorageNetwork_Click);
			// 
			// buttonOKStorageNetwork
			// 
			this.buttonOKStorageNetwork.AutoTransparent = false;
			this.buttonOKStorageNetwork.BorderColor = System.Drawing.Color.DimGray;
			this.buttonOKStorageNetwork.BorderCornerSize = 0;
			this.buttonOKStorageNetwork.ImageDefault = ((System.Drawing.Image)(resources.GetObject("buttonOKStorageNetwork.ImageDefault")));
			this.buttonOKStorageNetwork.ImageDisabled = ((System.Drawing.Image)(resources.GetObject("buttonOKStorageNetwork.ImageDisabled")));
			this.buttonOKStorageNetwork.ImageMargin = imageMargin11;
			this.buttonOKStorageNetwork.ImagePressed = ((System.Drawing.Image)(resources.GetObject("buttonOKStorageNetwork.ImagePressed")));
			this.buttonOKStorageNetwork.Location = new System.Drawing.Point(0, 421);
			this.buttonOKStorageNetwork.Name = "buttonOKStorageNetwork";
			this.buttonOKStorageNetwork.PressedBackColor = System.Drawing.Color.DimGray;
			this.buttonOKStorageNetwork.Size = new System.Drawing.Size(59, 59);
			this.buttonOKStorageNetwork.StretchImage = true;
			this.buttonOKStorageNetwork.TabIndex = 217;
			this.buttonOKStorageNetwork.Click += new System.EventHandler(this.buttonOKStorageNetwork_Click);
			// 
			// buttonTestNetworkName
			// 
			this.buttonTestNetworkName.AutoTransparent = false;
			this.buttonTestNetworkName.BackColor = System.Drawing.Color.White;
			this.buttonTestNetworkName.BorderCornerSize = 1;
			this.buttonTestNetworkName.ButtonStyle = Renvaren.Controls.OutlookControls.ImageButton.ButtonType.BorderShadow;
			this.buttonTestNetworkName.FocusedBackColor = System.Drawing.Color.Navy;
			this.buttonTestNetworkName.FocusedBorderColor = System.Drawing.Color.DarkGray;
			this.buttonTestNetworkName.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
			this.buttonTestNetworkName.GradientColors = new Renvaren.Controls.OutlookControls.GradientColor(System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, 50, 50, Renvaren.Controls.OutlookControls.FillDirection.ToRight);
			this.buttonTestNetworkName.Location = new System.Drawing.Point(163, 280);
			this.buttonTestNetworkName.Name = "buttonTestNetworkName";
			this.buttonTestNetworkName.PressedBackColor = System.Drawing.Color.DimGray;
			this.buttonTestNetworkName.PressedBorderColor = System.Drawing.Color.LightGray;
			this.buttonTestNetworkName.PressedForeColor = System.Drawing.Color.White;
			this.buttonTestNetworkName.Size = new System.Drawing.Size(190, 50);
			this.buttonTestNetworkName.TabIndex = 248;
			this.buttonTestNetworkName.Text = "_buttonTestNetworkName";
			this.buttonTestNetworkName.Click += new System.EventHandler(this.buttonSearchNetworkName_Click);
			// 
			// FormDataStorageNetwork
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.BackColor = System.Drawing.SystemColors.Desktop;
			this.ClientSize = new System.Drawing.Size(800, 480);
			this.ControlBox = false;
			this.Controls.Add(this.buttonTestNetworkName);
			this.Controls.Add(this.buttonCancelStorageNetwork);
			this.Controls.Add(this.buttonOKStorageNetwork);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.listBoxResultNetworkName);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "FormDataStorageNetwork";
			this.Text = "FormDataStorageNetwork";
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ScreenShot_KeyDown);
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.buttonCancelStorageNetwork)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.buttonOKStorageNetwork)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.buttonTestNetworkName)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
