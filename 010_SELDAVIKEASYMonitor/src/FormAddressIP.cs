/*
 * Lists the device's network adapters in a touch combo box. For the chosen adapter it reads the IP
 * address, subnet mask, gateway and DHCP flag as dotted strings from a registry key that depends
 * on the configured panel type, and splits each string across four one-octet text boxes. Apply
 * joins the boxes back together and writes them through the same registry helper, then either
 * rebinds a wireless adapter or asks before rebooting. The selection handler sets the shared state
 * that later handlers depend on: Myreg.SubKey for writing, and m_currentAdapter2, which the
 * wireless list, connect and disconnect code cast.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

using OpenNETCF.Net.NetworkInformation;
using OpenNETCF.WindowsCE;

using Renvaren.Controls.AdvancedList;

namespace SELDAVIK.EASYMonitor
{
	public class FormAddressIP : Form
	{
		#region dll import functions

		/// <summary>
		/// The cb argument is in/out: it carries the size of the buffer offered and returns the
		/// size needed, so GetActualEthernetInfo calls it once with a null buffer to learn the
		/// size.
		/// </summary>
		[DllImport("iphlpapi", CharSet = CharSet.Unicode, EntryPoint="GetAdaptersInfo", SetLastError = false)]
		public static extern int GetAdaptersInfo(IntPtr p,ref int cb);

		/// <summary>
		/// Paired with LocalFree in GetActualEthernetInfo; every buffer taken here has to be handed
		/// back there.
		/// </summary>
		[DllImport("coredll", CharSet = CharSet.Unicode, EntryPoint="LocalAlloc", SetLastError = false)]
		public static extern IntPtr LocalAlloc(int flags, int cb);

		[DllImport("coredll", CharSet = CharSet.Unicode, EntryPoint="LocalFree", SetLastError = false)]
			public static extern IntPtr LocalFree(IntPtr p); 

		/// <summary>
		/// Called directly before the reboot request in buttonApplyIP_Click.
		/// </summary>
		[DllImport("coredll.dll")] 
		private static extern void SetCleanRebootFlag();

		/// <summary>
		/// Used in the apply path with IOCTL_HAL_REBOOT and no buffers. Its return value is
		/// ignored, and PowerManagement.SoftReset runs after it.
		/// </summary>
		[DllImport("coredll.dll", SetLastError=true)] 
		private static extern bool KernelIoControl(int dwIoControlCode, 
			IntPtr lpInBuf, int nInBufSize, byte[] lpOutBuf, int nOutBufSize, ref int lpBytesReturned);

		/// <summary>
		/// Control code that buttonApplyIP_Click passes to KernelIoControl to request the reboot.
		/// </summary>
		private static int IOCTL_HAL_REBOOT = 0x101003C;

		#endregion
		#region private attributes

		/// <summary>
		/// Created once in the constructor and shown while the adapters are enumerated.
		/// </summary>
		private MyWaitCursor mWaitCursor;

		/// <summary>
		/// Assigned only in GetActualEthernetInfo, from the first adapter record.
		/// </summary>
		IP_ADDR_STRING st = new IP_ADDR_STRING();
		IP_ADDR_STRING st2 = new IP_ADDR_STRING();
		/// <summary>
		/// These three hold dotted strings; the selection handler fills them from the registry, and
		/// apply rebuilds them from the text boxes.
		/// </summary>
		string IpAddress;
		string DefaultGateway;
		string Subnetmask;
		/// <summary>
		/// Follows checkBoxDHCP and lets apply go ahead even when every octet box is empty.
		/// </summary>
		bool EnabledDHCP;

		/// <summary>
		/// Scratch position of the last '.' while the selection handler splits addresses from the
		/// right.
		/// </summary>
		int index;
		/// <summary>
		/// Registry helper shared by read and write. The selection handler sets its SubKey, so
		/// apply writes to the key of the adapter chosen last.
		/// </summary>
		Utility.ModifyRegistry.ModifyRegistry Myreg;
		/// <summary>
		/// Parsed from settings: 0, 3 and 4 use a per-adapter key, 2 uses one fixed key, and 1
		/// skips loading.
		/// </summary>
		int mPanelType;
		/// <summary>
		/// Text of the box before the latest key-down; textBoxMax255 puts it back when a value goes
		/// over 255 or is no number.
		/// </summary>
		string OriginalText;
		string TextTemp;
		/// <summary>
		/// Any of the three parent forms may be null. Close and apply check frmParent and
		/// frmParent2, and help receives frmParent3.
		/// </summary>
		FormConnection frmParent;
		FormOption frmParent2;
		FormMain frmParent3;
		IP_ADAPTER_INFO info;
		string DHCPenabled;
		/// <summary>
		/// Set to the selected interface's Name and used to build the per-adapter registry key.
		/// </summary>
		string AdapterName;

		INetworkInterface m_currentAdapter2;
		/// <summary>
		/// Same order as the combo items, so SelectedIndex can index this array directly.
		/// </summary>
		INetworkInterface[] m_adapters2;

		/// <summary>
		/// Settings object that the constructor fills; PanelType is read from it.
		/// </summary>
		clControlFunction obj;

		AccessPointCollection AccessPoints;
		AccessPointCollection PreferedAP;
		/// <summary>
		/// Set by advancedListAccessPoint_RowSelect and null until a row is picked;
		/// buttonConnect_Click dereferences it.
		/// </summary>
		AccessPoint SelectedAP;

		/// <summary>
		/// The current adapter cast to the Wireless Zero Config type, reassigned by the connect and
		/// row-select handlers.
		/// </summary>
		WirelessZeroConfigNetworkInterface Interface;

		private FormHelp		mDlgHelp;

		#endregion
		#region constructor
		/// <summary>
		/// The order matters. The controls are built and localised first, then settings and the
		/// registry helper are created, and only then is the combo filled. Selecting index 0 fires
		/// the selection handler, which already needs Myreg, obj and mPanelType.
		/// </summary>
		public FormAddressIP(FormConnection frm, FormOption frm2, FormMain frm3)
		{
			try
			{
				this.frmParent = frm;
				this.frmParent2 = frm2;
				this.frmParent3 = frm3;
				if (mWaitCursor == null)
				{
					mWaitCursor = new MyWaitCursor();
				}
				
				mWaitCursor.Show();
				mWaitCursor.Refresh();

				// Creates the labels and buttons that the localisation lines below write to.
				InitializeComponent();


				this.labelIPAddressTitle.Text = CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("labelIPAddressTitle");
				this.labelIPAddress.Text = CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("labelIPAddress");
				this.labelSubnetmask.Text = CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("labelSubnetmask");
				this.labelDefaultGateway.Text = CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("labelDefaultGateway");
				this.checkBoxDHCP.Text = CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("checkBoxDHCP");
				this.labeAddress.Text = CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("labeAddress");
				this.labelInterface.Text  = CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("labelInterface");
				this.checkBoxIsWireless.Text = CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("checkBoxIsWireless");
				
				this.buttonConnect.Text = CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("btnConnect3");
				this.buttonDisconnect.Text = CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("buttonDisconnect");
				this.buttonRefresh.Text = CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("buttonRefresh");
				
				clControlXML myxml = new clControlXML();
				obj = new clControlFunction();
				// Fills obj by reference; PanelType has to be numeric, otherwise the parse below
				// throws and the combo stays empty.
				myxml.LoadSetting("", ref obj);

				mPanelType = int.Parse(obj.PanelType);
				Myreg = new Utility.ModifyRegistry.ModifyRegistry();
				m_adapters2 = NetworkInterface.GetAllNetworkInterfaces();
				
				for (int i = 0; i < m_adapters2.Length; i++)
				{
					touchComboBoxInterface.Items.Add(m_adapters2[i].Name);
				}

				if (touchComboBoxInterface.Items.Count > 0)
				{
					// Fires touchComboBoxInterface_SelectedIndexChanged, so the first adapter's
					// values load here. With no adapters nothing loads and every box keeps its
					// designer text.
					touchComboBoxInterface.SelectedIndex = 0;
				}

				mWaitCursor.Hide();
				mWaitCursor.Refresh();
			}
			catch(Exception ex)
			{
				MyLogging.MyLogging.LogMyState(ex,Name,"FormAddressIP()");
				MyMessageBox.MyMessageBox.ShowBox(ex.Message, "FormAddressIP()", false, Color.Maroon);
			}
			finally
			{
				mWaitCursor.Hide();
				mWaitCursor.Refresh();
			}

		}
		#endregion
		#region public functions and event handlers

		/// <summary>
		/// Hides the floating keyboard before closing so it does not stay on screen, then brings
		/// whichever parent is set back to the front.
		/// </summary>
		private void buttonCloseIP_Click_1(object sender, EventArgs e)
		{
			keyboardPro1.Show(false);
			this.Close();
			if (frmParent!=null)
			{
				frmParent.BringToFront();
				frmParent.Activate();
			}
			if (frmParent2!=null)
			{
				frmParent2.BringToFront();
				frmParent2.Activate();
			}
		}

		/// <summary>
		/// KeyPress filter for all twelve octet boxes. Every non-digit is marked handled, so dots
		/// cannot be typed and each octet stays in its own box. Enter (13) and Escape (27) also
		/// close the keyboard.
		/// </summary>
		private void labelWindowName_KeyPress(object sender, KeyPressEventArgs e)
		{
			TextBox mybox=(TextBox)sender;
				
			NumberFormatInfo ni  = System.Globalization.CultureInfo.CurrentCulture.NumberFormat;
				
			string mychar = e.KeyChar.ToString();
			string decchar = ni.NumberDecimalSeparator;
			string thoudec = ni.NumberGroupSeparator;
			string negchar = ni.NegativeSign;
			if(!Char.IsDigit(e.KeyChar))
			{
				e.Handled = true;
			}
			if (e.KeyChar=='\r')
			{
				keyboardPro1.Show(false);
			}
			if (e.KeyChar==27)
			{
				keyboardPro1.Show(false);
			}
		}

		/// <summary>
		/// Handles Backspace, Delete and paste by rewriting Text directly (Delete is marked handled,
		/// so the box does not delete again). The first step records OriginalText before any edit so
		/// that textBoxMax255 can undo it.
		/// </summary>
		private void textBox_KeyDown(object sender, KeyEventArgs e) 
		{
			TextBox textBox1 = (TextBox)sender;
			OriginalText = textBox1.Text;
			if (e.KeyCode == Keys.Back  && textBox1.Text.Length>0)
			{
				if ( textBox1.SelectionLength > 0) 
				{
					int nStart = textBox1.SelectionStart;
					textBox1.Text =
						textBox1.Text.Substring(0, textBox1.SelectionStart) + 
						textBox1.Text.Substring(textBox1.SelectionStart + 
						textBox1.SelectionLength);
					if (textBox1.Text.Length>0)
					{
						textBox1.SelectionStart = nStart;
					}
				} 
				else 
				{ 
					// Backspace without a selection removes the character left of the caret. For
					// "123" with the caret at 2 the result is "1"+"3" = "13", with the caret at 1.
					if ( textBox1.SelectionStart > 0) 
					{
						int nStart = textBox1.SelectionStart;
						// At the end of the text the last character is dropped; there is no
						// right-hand part to join.
						if (textBox1.SelectionStart==textBox1.Text.Length) 
						{
							textBox1.Text = textBox1.Text.Substring(0, textBox1.Text.Length-1);	
						}
						else
						{
							textBox1.Text =
								textBox1.Text.Substring(0, textBox1.SelectionStart - 1) + 
								textBox1.Text.Substring(textBox1.SelectionStart + 
								textBox1.SelectionLength);
						}
						if (textBox1.Text.Length>0)
						{
							textBox1.SelectionStart = nStart-1;
						}
					}
				}
			}
			else if (e.KeyCode == Keys.Delete && textBox1.Text.Length>0) 
			{
				e.Handled = true;
				if (textBox1.SelectionStart==textBox1.Text.Length) 
				{
					if (e.Shift==true) 
					{
						textBox1.Text = textBox1.Text.Substring(0, textBox1.Text.Length-1);
					}
				}
				else
				{
					if (textBox1.SelectionLength!=0) 
					{
						textBox1.Text = textBox1.Text.Substring(0, textBox1.SelectionStart) + textBox1.Text.Substring(textBox1.SelectionStart + textBox1.SelectionLength);
					}
					else
					{
						if (e.Control!=true) 
						{
							textBox1.Text = textBox1.Text.Substring(0, textBox1.SelectionStart) + textBox1.Text.Substring(textBox1.SelectionStart+1);
						}
					}
				}
			}
			else if ((e.Shift == true  && e.KeyCode == Keys.Insert) || (e.Control == true && e.KeyCode == Keys.V))
			{
				// Paste keeps clipboard text only up to the first control character that follows a
				// non-control one. For "12\r\n" that cut happens at i=2 and gives "12", which then
				// replaces the current selection.
				IDataObject iData = Clipboard.GetDataObject();
				// Determines whether the data is in a format you can use.
				if (iData != null && iData.GetDataPresent(typeof(System.String)))
				{
					string s = (string) (iData.GetData(typeof(System.String)));
					bool push=false;
					for (int i=0; i<s.Length; i++)
					{
						if (Char.IsControl(s, i) == true)
						{
							if (push == true) 
							{
								s = s.Substring(0,i);
								break;
							}
						}
						if (Char.IsControl(s, i) == false && push == false)
						{
							push = true;
						}
					}
					textBox1.Text = textBox1.Text.Substring(0, textBox1.SelectionStart) + 
						s + textBox1.Text.Substring(textBox1.SelectionStart + 
						textBox1.SelectionLength);
				}
			}
		}

		/// <summary>
		/// Shared Clicked handler for every octet box. It shows a floating numeric keyboard whose
		/// language is French for fr-FR, German for de-DE and English for any other culture.
		/// </summary>
		void textBoxIPAddr_click(object sender, EventArgs e)
		{
			keyboardPro1.SetNumLayout();
			keyboardPro1.PanelPlacement = Renvaren.Controls.KeyboardPro.PanelPlacementType.Floating;
			keyboardPro1.TapNotification = "No Sound";
			
			if (CompactFramework.Utilities.Localization.ResourceManager.Instance.Culture.ToString() == "fr-FR")
			{
				keyboardPro1.Language = "French";
			}
			else if (CompactFramework.Utilities.Localization.ResourceManager.Instance.Culture.ToString() == "de-DE")
			{
				keyboardPro1.Language = "German";
			}
			else 
			{
				keyboardPro1.Language = "English";
			}
			keyboardPro1.Show(true);

		}

		private void buttonApplyIP_Click(object sender, EventArgs e)
		{
			try
			{
				if (EnabledDHCP == true || (textBoxIPAddr1.Text != "" && textBoxIPAddr2.Text != "" && textBoxIPAddr3.Text != "" && textBoxIPAddr4.Text != "" && textBoxSubnet1.Text != "" && textBoxSubnet2.Text != "" && textBoxSubnet3.Text != "" && textBoxSubnet4.Text != ""
					&& (textBoxGateway1.Text + textBoxGateway2.Text + textBoxGateway3.Text + textBoxGateway4.Text == "" || (textBoxGateway1.Text != "" && textBoxGateway2.Text != "" && textBoxGateway3.Text != "" && textBoxGateway4.Text != ""))))
				{
					this.IpAddress = textBoxIPAddr1.Text + "." + textBoxIPAddr2.Text + "." + textBoxIPAddr3.Text + "." + textBoxIPAddr4.Text;
					Myreg.Write("IpAddress", this.IpAddress);
					this.Subnetmask = textBoxSubnet1.Text + "." + textBoxSubnet2.Text + "." + textBoxSubnet3.Text + "." + textBoxSubnet4.Text;
					Myreg.Write("Subnetmask", this.Subnetmask);
					this.DefaultGateway = textBoxGateway1.Text + "." + textBoxGateway2.Text + "." + textBoxGateway3.Text + "." + textBoxGateway4.Text;
					Myreg.Write("DefaultGateway", this.DefaultGateway);

					// Written as an integer 1 or 0; the selection handler reads it back and
					// compares it with the strings "0" and "1".
					if (EnabledDHCP == true) 
					{
						Myreg.Write("EnableDHCP", 1);
					}
					else
					{
						Myreg.Write("EnableDHCP", 0);
					}
					int lpBytesReturned;

					// A wireless adapter is rebound and no reboot is offered. Other adapters get a
					// confirmation box, and the answer "1" starts the reboot.
					if (m_currentAdapter2 is WirelessNetworkInterface)
					{
						m_currentAdapter2.Rebind();
					}
					else if (MyMessageBox.MyMessageBox.ShowBox(CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("MSGResetMonitorText"), CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("MSGResetMonitorTitle")) == "1")
					{
						if (frmParent!=null)
						{
							frmParent.UpdateDataGridHostAfterChangeIP();
						}
						lpBytesReturned = 0;
						// Sets the clean-reboot flag, asks the kernel to reboot and then calls
						// SoftReset as a second route to a reset.
						SetCleanRebootFlag();
						KernelIoControl(IOCTL_HAL_REBOOT,IntPtr.Zero,0,null,0, ref lpBytesReturned );
						OpenNETCF.WindowsCE.PowerManagement.SoftReset();
						
					}
					else
					{
						// If the reboot is declined the dialog closes without restarting, and the
						// new values remain in the registry.
						this.Close();
					}
						
					if (frmParent!=null)
					{
						frmParent.UpdateDataGridHostAfterChangeIP();
					}
				}
				
			}
			catch(Exception ex)
			{
				MyLogging.MyLogging.LogMyState(ex,Name,"buttonApplyIP_Click()");
				MyMessageBox.MyMessageBox.ShowBox(ex.Message, "buttonApplyIP_Click()", false, Color.Maroon);
			}
		}

		/// <summary>
		/// Checked disables all twelve octet boxes; unchecked enables them. Setting Checked from
		/// code, as the selection handler does, also runs this when the state changes.
		/// </summary>
		private void checkBoxDHCP_CheckStateChanged(object sender, EventArgs e)
		{
			if (checkBoxDHCP.Checked == true) 
			{
				textBoxIPAddr1.Enabled=false;
				textBoxIPAddr2.Enabled=false;
				textBoxIPAddr3.Enabled=false;
				textBoxIPAddr4.Enabled=false;
				textBoxSubnet1.Enabled=false;
				textBoxSubnet2.Enabled=false;
				textBoxSubnet3.Enabled=false;
				textBoxSubnet4.Enabled=false;
				textBoxGateway1.Enabled=false;
				textBoxGateway2.Enabled=false;
				textBoxGateway3.Enabled=false;
				textBoxGateway4.Enabled=false;
				EnabledDHCP = true;
			}
			else
			{
				textBoxIPAddr1.Enabled=true;
				textBoxIPAddr2.Enabled=true;
				textBoxIPAddr3.Enabled=true;
				textBoxIPAddr4.Enabled=true;
				textBoxSubnet1.Enabled=true;
				textBoxSubnet2.Enabled=true;
				textBoxSubnet3.Enabled=true;
				textBoxSubnet4.Enabled=true;
				textBoxGateway1.Enabled=true;
				textBoxGateway2.Enabled=true;
				textBoxGateway3.Enabled=true;
				textBoxGateway4.Enabled=true;
				EnabledDHCP = false;
			}
		}

		/// <summary>
		/// TextChanged check for each octet. An empty box is allowed. Over 255 or no number (pasted
		/// letters, or digits too many for an int) reverts: typing "6" after "25" gives "256", which
		/// goes back to OriginalText "25" with the caret moved to the end.
		/// </summary>
		private void textBoxMax255(object sender, EventArgs e)
		{
			TextBox mybox=(TextBox)sender;
			if (mybox.Text!="") 
			{
				int NewValue;
				if (!int.TryParse(mybox.Text, out NewValue) || NewValue>255)
				{
					mybox.Text=OriginalText;
					mybox.SelectionStart=mybox.Text.Length+1;
				}
			}
		}
			
		#endregion
		#region private functions and event handlers

		/// <summary>
		/// Calls GetAdaptersInfo twice, first with a null buffer so that size receives the required
		/// byte count, then with a LocalAlloc buffer of that size. A status of 0 means success, and
		/// only the record at offset 0 is read.
		/// </summary>
		private void GetActualEthernetInfo() 
		{
			try
			{
			
				DHCPenabled = "0";
				AdapterName = "";
				int size = 0;

				int status = GetAdaptersInfo(IntPtr.Zero,ref size);     
				IntPtr ptr = LocalAlloc(0x0040,size);
				status = GetAdaptersInfo(ptr,ref size);          
				if ( status == 0 )
				{
					info  = new IP_ADAPTER_INFO(ptr,0);
					st = info.IpAddressList;
					st2 = info.GatewayList;
					DHCPenabled = info.DhcpEnabled.ToString();
					AdapterName = info.AdapterName;
				}
				
				// The buffer is freed whether or not the second call succeeded.
				LocalFree(ptr);
    
			}
			catch(Exception ex)
			{
				MyLogging.MyLogging.LogMyState(ex,Name,"GetActualEthernetInfo()");
				MyMessageBox.MyMessageBox.ShowBox(ex.Message, "GetActualEthernetInfo()", false, Color.Maroon);
			}

		}

		/// <summary>
		/// The form has KeyPreview set, so this sees keys before the focused box. Ctrl+E saves a
		/// screenshot named after the form, and Enter (0x0D) hides the keyboard.
		/// </summary>
		private void FormAddressIP_KeyDown(object sender, KeyEventArgs e)
		{
			if(e.Control==true && e.KeyCode == Keys.E) 
			{
				Utility.ScreenShot.ScreenShot ss=new Utility.ScreenShot.ScreenShot();
				ss.Snapshot(this.Name.ToString()+".bmp");
			}
			else if (e.KeyValue == 0x0D )
			{
				keyboardPro1.Show(false);
			}
		}

		/// <summary>
		/// Loads the selected adapter. It sets the wireless checkbox and buttons, chooses the
		/// registry key from the panel type, reads the four values and splits them into the boxes.
		/// </summary>
		private void touchComboBoxInterface_SelectedIndexChanged(object sender, EventArgs e)
		{
			try
			{
				this.AdapterName = m_adapters2[this.touchComboBoxInterface.SelectedIndex].Name;

				this.m_currentAdapter2 = m_adapters2[this.touchComboBoxInterface.SelectedIndex];
				
				// Setting checkBoxIsWireless fires its handler, which for a wireless adapter fills
				// the access point list.
				if (m_currentAdapter2 is WirelessNetworkInterface)
				{
					checkBoxIsWireless.Checked = true;
					this.buttonConnect.Enabled = true;
					this.buttonRefresh.Enabled = true;
					this.buttonDisconnect.Enabled = true;
				}
				else
				{
					checkBoxIsWireless.Checked = false;
					this.buttonConnect.Enabled = false;
					this.buttonRefresh.Enabled = false;
					this.buttonDisconnect.Enabled = false;
				}

				if (mPanelType == 0 || mPanelType == 3 || mPanelType ==4)
				{
					Myreg.SubKey = "Comm\\" + AdapterName + "\\Parms\\TcpIp";
				}
				else if (mPanelType == 1)
				{
					// Panel type 1 returns before any read, so the boxes keep whatever they showed
					// before.
					return;
				}
				else if (mPanelType == 2)
				{
					// Every adapter shares this one fixed key. For panel types outside 0 to 4,
					// SubKey stays at its previous value.
					Myreg.SubKey = "Comm\\DC211401\\Parms\\TcpIp";
				}
				Myreg.ShowError = true;
				Myreg.BaseRegistryKey = Microsoft.Win32.Registry.LocalMachine;
				Myreg.ValueCount();
				mPanelType = int.Parse(obj.PanelType);
				IpAddress=Myreg.Read("IpAddress");
				Subnetmask=Myreg.Read("Subnetmask");
				DefaultGateway=Myreg.Read("DefaultGateway");
				string aEnabledDHCP=Myreg.Read("EnableDHCP");
				
				// Any value other than "0" or "1", including a missing one, returns without
				// filling the boxes.
				if (aEnabledDHCP=="0") 
				{
					EnabledDHCP = false;
				}
				else  if (aEnabledDHCP=="1")
				{
					EnabledDHCP = true;
					textBoxIPAddr1.Enabled=false;
					textBoxIPAddr2.Enabled=false;
					textBoxIPAddr3.Enabled=false;
					textBoxIPAddr4.Enabled=false;
					textBoxSubnet1.Enabled=false;
					textBoxSubnet2.Enabled=false;
					textBoxSubnet3.Enabled=false;
					textBoxSubnet4.Enabled=false;
					textBoxGateway1.Enabled=false;
					textBoxGateway2.Enabled=false;
					textBoxGateway3.Enabled=false;
					textBoxGateway4.Enabled=false;
				}
				else 
				{
					return;
				}

				if (IpAddress!="") 
				{
					TextTemp=IpAddress;
					index = TextTemp.LastIndexOf(".");
					textBoxIPAddr4.Text = TextTemp.Substring(index + 1);
					TextTemp = TextTemp.Substring(0, index);
					index = TextTemp.LastIndexOf(".");
					textBoxIPAddr3.Text = TextTemp.Substring(index + 1);
					TextTemp = TextTemp.Substring(0, index);
					index = TextTemp.LastIndexOf(".");
					textBoxIPAddr2.Text = TextTemp.Substring(index + 1);
					TextTemp = TextTemp.Substring(0, index);
					index = TextTemp.LastIndexOf(".");
					textBoxIPAddr1.Text = TextTemp.Substring(index + 1);
				}
				else 
				{
					textBoxIPAddr1.Text = "";
					textBoxIPAddr2.Text = "";
					textBoxIPAddr3.Text = "";
					textBoxIPAddr4.Text = "";
				}
			
				if (Subnetmask!="") 
				{
					TextTemp=Subnetmask;
					index = TextTemp.LastIndexOf(".");
					textBoxSubnet4.Text = TextTemp.Substring(index + 1);
					TextTemp = TextTemp.Substring(0, index);
					index = TextTemp.LastIndexOf(".");
					textBoxSubnet3.Text = TextTemp.Substring(index + 1);
					TextTemp = TextTemp.Substring (0, index);
					index = TextTemp.LastIndexOf(".");
					textBoxSubnet2.Text = TextTemp.Substring(index + 1);
					TextTemp = TextTemp.Substring(0, index);
					index = TextTemp.LastIndexOf(".");
					textBoxSubnet1.Text = TextTemp.Substring(index + 1);

				}
				else 
				{
					textBoxSubnet1.Text = "";
					textBoxSubnet2.Text = "";
					textBoxSubnet3.Text = "";
					textBoxSubnet4.Text = "";
				}
			
				if (DefaultGateway!="") 
				{
					TextTemp=DefaultGateway;
					index = TextTemp.LastIndexOf(".");
					textBoxGateway4.Text = TextTemp.Substring(index + 1);
					TextTemp = TextTemp.Substring(0, index);
					index = TextTemp.LastIndexOf(".");
					textBoxGateway3.Text = TextTemp.Substring(index + 1);
					TextTemp = TextTemp.Substring(0, index);
					index = TextTemp.LastIndexOf(".");
					textBoxGateway2.Text = TextTemp.Substring(index + 1);
					TextTemp = TextTemp.Substring(0, index);
					index = TextTemp.LastIndexOf(".");
					textBoxGateway1.Text = TextTemp.Substring(index + 1);
				}
				else 
				{
					textBoxGateway1.Text = "";
					textBoxGateway2.Text = "";
					textBoxGateway3.Text = "";
					textBoxGateway4.Text = "";
				}
				// Brings the checkbox into line with the value read; a change of state runs
				// checkBoxDHCP_CheckStateChanged, which sets the boxes' Enabled state.
				checkBoxDHCP.Checked=EnabledDHCP;
			}
			catch(Exception ex)
			{
				MyLogging.MyLogging.LogMyState(ex,Name,"touchComboBoxInterface_SelectedIndexChanged()");
				MyMessageBox.MyMessageBox.ShowBox(ex.Message, "touchComboBoxInterface_SelectedIndexChanged()", false, Color.Maroon);
			}

		}

		/// <summary>
		/// AutoCheck is off for this checkbox, so only the selection handler changes it. Checked
		/// rebuilds the list; unchecked clears and disables it.
		/// </summary>
		private void checkBoxIsWireless_CheckStateChanged(object sender, EventArgs e)
		{
			if (checkBoxIsWireless.Checked == true)
			{
				this.UpdateGridInterface();
				this.buttonConnect.Enabled = true;
				this.buttonRefresh.Enabled = true;
				this.buttonDisconnect.Enabled = true;
			}
			else
			{
				this.advancedListAccessPoint.DataRows.Clear();
				this.advancedListAccessPoint.Enabled = false;
				this.buttonConnect.Enabled = false;
				this.buttonRefresh.Enabled = false;
				this.buttonDisconnect.Enabled = false;
			}

		}

		/// <summary>
		/// Rebuilds the access point list. Row 0 is a header that uses template 0. A nearby access
		/// point whose name also appears among the nearby preferred ones uses templates 3 and 4,
		/// drawn bold; any other uses templates 1 and 2. A wireless adapter that is not the Zero
		/// Config type fails the cast, and the catch reports it.
		/// </summary>
		private void UpdateGridInterface()
		{
			try
			{
				WirelessZeroConfigNetworkInterface ifInterface = (WirelessZeroConfigNetworkInterface)m_currentAdapter2;
				
				AccessPoints = ifInterface.NearbyAccessPoints;
				PreferedAP = ifInterface.PreferredAccessPoints;

				advancedListAccessPoint.BeginUpdate();
				advancedListAccessPoint.DataRows.Clear();
				advancedListAccessPoint.Enabled = true;
				
				string[] rowColumnsTitle;
				rowColumnsTitle = new string[] { CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("dataGridMP85_Name"), CompactFramework.Utilities.Localization.ResourceManager.Instance.GetString("dataGridMP85_Strength"),"Authentification"};
				advancedListAccessPoint.DataRows.Add( new Renvaren.Controls.AdvancedList.Row(0,0,rowColumnsTitle));

				foreach (AccessPoint accessPoint in ifInterface.NearbyAccessPoints)
				{
					// Names are compared pairwise, so the check takes nearby count times preferred
					// count comparisons.
					bool status = false;
					foreach (AccessPoint preferedPoint in ifInterface.NearbyPreferredAccessPoints)
					{
						if (preferedPoint.Name == accessPoint.Name)
						{
							status = true;
						}
					}

					if (status == true)
					{
						string[] rowColumns;
						rowColumns = new string[]{accessPoint.Name, accessPoint.SignalStrength.ToString(), accessPoint.AuthenticationMode.ToString()};
						advancedListAccessPoint.DataRows.Add(new Row(3,4, rowColumns));
					}
					else
					{
						string[] rowColumns;
						rowColumns = new string[]{accessPoint.Name, accessPoint.SignalStrength.ToString(), accessPoint.AuthenticationMode.ToString()};
						advancedListAccessPoint.DataRows.Add(new Row(1,2, rowColumns));
					}

				}

				advancedListAccessPoint.EndUpdate();
			}
			catch(Exception ex)
			{
				MyLogging.MyLogging.LogMyState(ex,Name,"UpdateGridInterface()");
				MyMessageBox.MyMessageBox.ShowBox(ex.Message, "UpdateGridInterface()", false, Color.Maroon);
			}
		
		}

		/// <summary>
		/// Needs SelectedAP from a row selection. It looks up the access point of that name among
		/// the current nearby ones; if none is selected or the network is gone, the null
		/// dereference ends in the catch.
		/// </summary>
		private void buttonConnect_Click(object sender, EventArgs e)
		{
			try
			{
				this.Interface = (WirelessZeroConfigNetworkInterface)this.m_currentAdapter2;

				AccessPoint accessPoint = null;

				EAPParameters eapParams = new EAPParameters();

				foreach (AccessPoint rescode in this.Interface.NearbyAccessPoints)
				{
					
					if (this.SelectedAP.Name == rescode.Name)
					{
						accessPoint = rescode;
					}
				}

				// An open network without WEP is added with no key; any other is added with the
				// fixed key string.
				if (accessPoint.AuthenticationMode == AuthenticationMode.Open && accessPoint.Privacy == WEPStatus.WEPDisabled)
				{
					this.Interface.AddPreferredNetwork(accessPoint.Name, true, null, 1, accessPoint.AuthenticationMode, accessPoint.Privacy, null);
				}
				else
				{
					this.Interface.AddPreferredNetwork(accessPoint.Name, true, "xxxx", 1, accessPoint.AuthenticationMode, accessPoint.Privacy, null);
				}
			    // The two 2-second sleeps run on the UI thread, so the dialog freezes for about
			    // four seconds before the list refreshes.
			    Thread.Sleep(2000);
				this.Interface.ConnectToPreferredNetwork(accessPoint.Name);
				Thread.Sleep(2000);

				UpdateGridInterface();
				

			}
			catch(Exception ex)
			{
				MyLogging.MyLogging.LogMyState(ex,Name,"button1_Click()");
				MyMessageBox.MyMessageBox.ShowBox(ex.Message, "button1_Click()", false, Color.Maroon);
			}

		}

		/// <summary>
		/// Row 0 is the header and is ignored. Other rows are matched to a nearby access point by
		/// the text of their first cell, the name.
		/// </summary>
		private void advancedListAccessPoint_RowSelect(object sender, RowEventArgs e)
		{
			try
			{
				this.Interface = (WirelessZeroConfigNetworkInterface)this.m_currentAdapter2;
				
				if (e.RowIndex > 0)
				{
					foreach (AccessPoint rescode in this.Interface.NearbyAccessPoints)
					{
						if (e.DataRow[0].ToString() == rescode.Name)
						{
							this.SelectedAP = rescode;		

						}
					}
				}
			}
			catch(Exception ex)
			{
				MyLogging.MyLogging.LogMyState(ex,Name,"advancedListAccessPoint_RowSelect()");
				MyMessageBox.MyMessageBox.ShowBox(ex.Message, "advancedListAccessPoint_RowSelect()", false, Color.Maroon);
			}

		}

		/// <summary>
		/// Removes every preferred network, not only the one in use, then waits 2 seconds and
		/// refreshes the list.
		/// </summary>
		private void buttonDisconnect_Click(object sender, EventArgs e)
		{
			try
			{
				WirelessZeroConfigNetworkInterface ifInterface = (WirelessZeroConfigNetworkInterface)m_currentAdapter2;
				
				PreferedAP = ifInterface.PreferredAccessPoints;
				foreach (AccessPoint ap in PreferedAP)
				{
					ifInterface.RemovePreferredNetwork(ap.Name);
				}

				Thread.Sleep(2000);
				
				UpdateGridInterface();
			}
			catch(Exception ex)
			{
				MyLogging.MyLogging.LogMyState(ex,Name,"buttonDisconnect_Click()");
				MyMessageBox.MyMessageBox.ShowBox(ex.Message, "buttonDisconnect_Click()", false, Color.Maroon);
			}
		}

		private void buttonRefresh_Click(object sender, EventArgs e)
		{
			UpdateGridInterface();
		}

		/// <summary>
		/// Disables the form while the help dialog is created. Show does not block, so Enabled
		/// comes back at once, and the finally block restores it even if creation fails.
		/// </summary>
		private void buttonHelp_Click(object sender, EventArgs e)
		{
			try
			{
				try
				{
					this.Enabled	=	false;
					keyboardPro1.Show(false);
					this.mDlgHelp	=	new FormHelp(this.Name, this, frmParent3);
					this.mDlgHelp.Show();
					this.Enabled	=	true;
				}
				catch(Exception ex)
				{
					MyLogging.MyLogging.LogMyState(ex,Name,"buttonHelp_Click()");
					MyMessageBox.MyMessageBox.ShowBox(ex.Message, "buttonHelp_Click()", false, Color.Maroon);
				}
			}
			finally
			{
				this.Enabled	=	true;
			}
		}

			#endregion	

		#region Windows Form Designer generated code

		/// <summary>
		/// Container that owns keyboardPro1 and is disposed in Dispose.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label labelIPAddressTitle;
		private ClickableTextBox.ClickableTextBox textBoxIPAddr4;
		private ClickableTextBox.ClickableTextBox textBoxIPAddr3;
		private ClickableTextBox.ClickableTextBox textBoxIPAddr2;
		private ClickableTextBox.ClickableTextBox textBoxIPAddr1;
		private System.Windows.Forms.Label labelIPAddress;
		private ClickableTextBox.ClickableTextBox textBoxSubnet4;
		private ClickableTextBox.ClickableTextBox textBoxSubnet3;
		private ClickableTextBox.ClickableTextBox textBoxSubnet2;
		private ClickableTextBox.ClickableTextBox textBoxSubnet1;
		private System.Windows.Forms.Label labelSubnetmask;
		private ClickableTextBox.ClickableTextBox textBoxGateway4;
		private ClickableTextBox.ClickableTextBox textBoxGateway3;
		private ClickableTextBox.ClickableTextBox textBoxGateway2;
		private ClickableTextBox.ClickableTextBox textBoxGateway1;
		private System.Windows.Forms.Label labelDefaultGateway;
		private System.Windows.Forms.CheckBox checkBoxDHCP;
		private Renvaren.Controls.KeyboardPro.KeyboardPro keyboardPro1;
		private Renvaren.Controls.AdvancedComboBox.TouchComboBox touchComboBoxInterface;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label labeAddress;
		private System.Windows.Forms.Label labelInterface;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.CheckBox checkBoxIsWireless;
		private Renvaren.Controls.AdvancedList.AdvancedList advancedListAccessPoint;
		private Renvaren.Controls.AdvancedList.RowTemplate RowTemplate1;
		private Renvaren.Controls.AdvancedList.TextCell TextCell1;
		private Renvaren.Controls.AdvancedList.TextCell TextCell2;
		private Renvaren.Controls.AdvancedList.TextCell TextCell11;
		private Renvaren.Controls.AdvancedList.RowTemplate RowTemplate2;
		private Renvaren.Controls.AdvancedList.TextCell TextCell3;
		private Renvaren.Controls.AdvancedList.TextCell TextCell4;
		private Renvaren.Controls.AdvancedList.TextCell TextCell12;
		private Renvaren.Controls.AdvancedList.RowTemplate RowTemplate3;
		private Renvaren.Controls.AdvancedList.TextCell TextCell5;
		private Renvaren.Controls.AdvancedList.TextCell TextCell6;
		private Renvaren.Controls.AdvancedList.TextCell TextCell13;
		private Renvaren.Controls.AdvancedList.RowTemplate RowTemplate4;
		private Renvaren.Controls.AdvancedList.TextCell TextCell7;
		private Renvaren.Controls.AdvancedList.TextCell TextCell8;
		private Renvaren.Controls.AdvancedList.TextCell TextCell14;
		private Renvaren.Controls.AdvancedList.RowTemplate RowTemplate5;
		private Renvaren.Controls.AdvancedList.TextCell TextCell9;
		private Renvaren.Controls.AdvancedList.TextCell TextCell10;
		private Renvaren.Controls.AdvancedList.TextCell TextCell15;
		private Renvaren.Controls.OutlookControls.ImageButton buttonCloseIP;
		private Renvaren.Controls.OutlookControls.ImageButton buttonApplyIP;
		private Renvaren.Controls.OutlookControls.ImageButton ButtonHelp;
		private Renvaren.Controls.OutlookControls.ImageButton buttonConnect;
		private Renvaren.Controls.OutlookControls.ImageButton buttonRefresh;
		private Renvaren.Controls.OutlookControls.ImageButton buttonDisconnect;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Each octet box gets its Text before TextChanged is attached, so the placeholder text
		/// never reaches textBoxMax255. The order in which the row templates are added sets the
		/// indices 0 to 4 used by UpdateGridInterface.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormAddressIP));
			Renvaren.Controls.OutlookControls.ImageMargin imageMargin1 = new Renvaren.Controls.OutlookControls.ImageMargin(0, 0, 0, 0);
			Renvaren.Controls.OutlookControls.ImageMargin imageMargin2 = new Renvaren.Controls.OutlookControls.ImageMargin(0, 0, 0, 0);
			Renvaren.Controls.OutlookControls.ImageMargin imageMargin3 = new Renvaren.Controls.OutlookControls.ImageMargin(0, 0, 0, 0);
			this.labelIPAddressTitle = new System.Windows.Forms.Label();
			this.textBoxIPAddr4 = new ClickableTextBox.ClickableTextBox();
			this.textBoxIPAddr3 = new ClickableTextBox.ClickableTextBox();
			this.textBoxIPAddr2 = new ClickableTextBox.ClickableTextBox();
			this.textBoxIPAddr1 = new ClickableTextBox.ClickableTextBox();
			this.labelIPAddress = new System.Windows.Forms.Label();
			this.textBoxSubnet4 = new ClickableTextBox.ClickableTextBox();
			this.textBoxSubnet3 = new ClickableTextBox.ClickableTextBox();
			this.textBoxSubnet2 = new ClickableTextBox.ClickableTextBox();
			this.textBoxSubnet1 = new ClickableTextBox.ClickableTextBox();
			this.labelSubnetmask = new System.Windows.Forms.Label();
			this.textBoxGateway4 = new ClickableTextBox.ClickableTextBox();
			this.textBoxGateway3 = new ClickableTextBox.ClickableTextBox();
			this.textBoxGateway2 = new ClickableTextBox.ClickableTextBox();
			this.textBoxGateway1 = new ClickableTextBox.ClickableTextBox();
			this.labelDefaultGateway = new System.Windows.Forms.Label();
			this.checkBoxDHCP = new System.Windows.Forms.CheckBox();
			this.keyboardPro1 = new Renvaren.Controls.KeyboardPro.KeyboardPro(this, this.components);
			this.touchComboBoxInterface = new Renvaren.Controls.AdvancedComboBox.TouchComboBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this.labeAddress = new System.Windows.Forms.Label();
			this.labelInterface = new System.Windows.Forms.Label();
			this.panel2 = new System.Windows.Forms.Panel();
			this.buttonRefresh = new Renvaren.Controls.OutlookControls.ImageButton();
			this.buttonDisconnect = new Renvaren.Controls.OutlookControls.ImageButton();
			this.buttonConnect = new Renvaren.Controls.OutlookControls.ImageButton();
			this.advancedListAccessPoint = new Renvaren.Controls.AdvancedList.AdvancedList();
			this.RowTemplate1 = new Renvaren.Controls.AdvancedList.RowTemplate();
			this.TextCell1 = new Renvaren.Controls.AdvancedList.TextCell();
			this.TextCell2 = new Renvaren.Controls.AdvancedList.TextCell();
			this.TextCell11 = new Renvaren.Controls.AdvancedList.TextCell();
			this.RowTemplate2 = new Renvaren.Controls.AdvancedList.RowTemplate();
			this.TextCell3 = new Renvaren.Controls.AdvancedList.TextCell();
			this.TextCell4 = new Renvaren.Controls.AdvancedList.TextCell();
			this.TextCell12 = new Renvaren.Controls.AdvancedList.TextCell();
			this.RowTemplate3 = new Renvaren.Controls.AdvancedList.RowTemplate();
			this.TextCell5 = new Renvaren.Controls.AdvancedList.TextCell();
			this.TextCell6 = new Renvaren.Controls.AdvancedList.TextCell();
			this.TextCell13 = new Renvaren.Controls.AdvancedList.TextCell();
			this.RowTemplate4 = new Renvaren.Controls.AdvancedList.RowTemplate();
			this.TextCell7 = new Renvaren.Controls.AdvancedList.TextCell();
			this.TextCell8 = new Renvaren.Controls.AdvancedList.TextCell();
			this.TextCell14 = new Renvaren.Controls.AdvancedList.TextCell();
			this.RowTemplate5 = new Renvaren.Controls.AdvancedList.RowTemplate();
			this.TextCell9 = new Renvaren.Controls.AdvancedList.TextCell();
			this.TextCell10 = new Renvaren.Controls.AdvancedList.TextCell();
			this.TextCell15 = new Renvaren.Controls.AdvancedList.TextCell();
			this.checkBoxIsWireless = new System.Windows.Forms.CheckBox();
			this.buttonCloseIP = new Renvaren.Controls.OutlookControls.ImageButton();
			this.buttonApplyIP = new Renvaren.Controls.OutlookControls.ImageButton();
			this.ButtonHelp = new Renvaren.Controls.OutlookControls.ImageButton();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.buttonRefresh)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.buttonDisconnect)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.buttonConnect)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.buttonCloseIP)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.buttonApplyIP)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ButtonHelp)).BeginInit();
			this.SuspendLayout();
			// 
			// labelIPAddressTitle
			// 
			this.labelIPAddressTitle.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Regular);
			this.labelIPAddressTitle.Location = new System.Drawing.Point(3, 0);
			this.labelIPAddressTitle.Name = "labelIPAddressTitle";
			this.labelIPAddressTitle.Size = new System.Drawing.Size(592, 43);
			this.labelIPAddressTitle.Text = "_labelIPAddressTitle";
			// 
			// textBoxIPAddr4
			// 
			this.textBoxIPAddr4.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Bold);
			this.textBoxIPAddr4.Location = new System.Drawing.Point(221, 74);
			this.textBoxIPAddr4.Name = "textBoxIPAddr4";
			this.textBoxIPAddr4.Size = new System.Drawing.Size(50, 35);
			this.textBoxIPAddr4.TabIndex = 119;
			this.textBoxIPAddr4.Text = "192.168.169.51";
			this.textBoxIPAddr4.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.textBoxIPAddr4.Clicked += new ClickableTextBox.ClickableTextBox.onClick(this.textBoxIPAddr_click);
			this.textBoxIPAddr4.TextChanged += new System.EventHandler(this.textBoxMax255);
			this.textBoxIPAddr4.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_KeyDown);
			this.textBoxIPAddr4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.labelWindowName_KeyPress);
			// 
			// textBoxIPAddr3
			// 
			this.textBoxIPAddr3.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Bold);
			this.textBoxIPAddr3.Location = new System.Drawing.Point(170, 74);
			this.textBoxIPAddr3.Name = "textBoxIPAddr3";
			this.textBoxIPAddr3.Size = new System.Drawing.Size(50, 35);
			this.textBoxIPAddr3.TabIndex = 118;
			this.textBoxIPAddr3.Text = "192.168.169.51";
			this.textBoxIPAddr3.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.textBoxIPAddr3.Clicked += new ClickableTextBox.ClickableTextBox.onClick(this.textBoxIPAddr_click);
			this.textBoxIPAddr3.TextChanged += new System.EventHandler(this.textBoxMax255);
			this.textBoxIPAddr3.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_KeyDown);
			this.textBoxIPAddr3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.labelWindowName_KeyPress);
			// 
			// textBoxIPAddr2
			// 
			this.textBoxIPAddr2.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Bold);
			this.textBoxIPAddr2.Location = new System.Drawing.Point(119, 74);
			this.textBoxIPAddr2.Name = "textBoxIPAddr2";
			this.textBoxIPAddr2.Size = new System.Drawing.Size(50, 35);
			this.textBoxIPAddr2.TabIndex = 117;
			this.textBoxIPAddr2.Text = "192.168.169.51";
			this.textBoxIPAddr2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.textBoxIPAddr2.Clicked += new ClickableTextBox.ClickableTextBox.onClick(this.textBoxIPAddr_click);
			this.textBoxIPAddr2.TextChanged += new System.EventHandler(this.textBoxMax255);
			this.textBoxIPAddr2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_KeyDown);
			this.textBoxIPAddr2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.labelWindowName_KeyPress);
			// 
			// textBoxIPAddr1
			// 
			this.textBoxIPAddr1.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Bold);
			this.textBoxIPAddr1.Location = new System.Drawing.Point(68, 74);
			this.textBoxIPAddr1.Name = "textBoxIPAddr1";
			this.textBoxIPAddr1.Size = new System.Drawing.Size(50, 35);
			this.textBoxIPAddr1.TabIndex = 116;
			this.textBoxIPAddr1.Text = "192.168.169.51";
			this.textBoxIPAddr1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.textBoxIPAddr1.Clicked += new ClickableTextBox.ClickableTextBox.onClick(this.textBoxIPAddr_click);
			this.textBoxIPAddr1.TextChanged += new System.EventHandler(this.textBoxMax255);
			this.textBoxIPAddr1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_KeyDown);
			this.textBoxIPAddr1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.labelWindowName_KeyPress);
			// 
			// labelIPAddress
			// 
			this.labelIPAddress.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this.labelIPAddress.ForeColor = System.Drawing.Color.White;
			this.labelIPAddress.Location = new System.Drawing.Point(3, 50);
			this.labelIPAddress.Name = "labelIPAddress";
			this.labelIPAddress.Size = new System.Drawing.Size(198, 21);
			this.labelIPAddress.Text = "_labelIPAddress";
			// 
			// textBoxSubnet4
			// 
			this.textBoxSubnet4.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Bold);
			this.textBoxSubnet4.Location = new System.Drawing.Point(221, 146);
			this.textBoxSubnet4.Name = "textBoxSubnet4";
			this.textBoxSubnet4.Size = new System.Drawing.Size(50, 35);
			this.textBoxSubnet4.TabIndex = 125;
			this.textBoxSubnet4.Text = "192.168.169.51";
			this.textBoxSubnet4.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.textBoxSubnet4.Clicked += new ClickableTextBox.ClickableTextBox.onClick(this.textBoxIPAddr_click);
			this.textBoxSubnet4.TextChanged += new System.EventHandler(this.textBoxMax255);
			this.textBoxSubnet4.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_KeyDown);
			this.textBoxSubnet4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.labelWindowName_KeyPress);
			// 
			// textBoxSubnet3
			// 
			this.textBoxSubnet3.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Bold);
			this.textBoxSubnet3.Location = new System.Drawing.Point(170, 146);
			this.textBoxSubnet3.Name = "textBoxSubnet3";
			this.textBoxSubnet3.Size = new System.Drawing.Size(50, 35);
			this.textBoxSubnet3.TabIndex = 124;
			this.textBoxSubnet3.Text = "192.168.169.51";
			this.textBoxSubnet3.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.textBoxSubnet3.Clicked += new ClickableTextBox.ClickableTextBox.onClick(this.textBoxIPAddr_click);
			this.textBoxSubnet3.TextChanged += new System.EventHandler(this.textBoxMax255);
			this.textBoxSubnet3.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_KeyDown);
			this.textBoxSubnet3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.labelWindowName_KeyPress);
			// 
			// textBoxSubnet2
			// 
			this.textBoxSubnet2.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Bold);
			this.textBoxSubnet2.Location = new System.Drawing.Point(119, 146);
			this.textBoxSubnet2.Name = "textBoxSubnet2";
			this.textBoxSubnet2.Size = new System.Drawing.Size(50, 35);
			this.textBoxSubnet2.TabIndex = 123;
			this.textBoxSubnet2.Text = "192.168.169.51";
			this.textBoxSubnet2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.textBoxSubnet2.Clicked += new ClickableTextBox.ClickableTextBox.onClick(this.textBoxIPAddr_click);
			this.textBoxSubnet2.TextChanged += new System.EventHandler(this.textBoxMax255);
			this.textBoxSubnet2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_KeyDown);
			this.textBoxSubnet2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.labelWindowName_KeyPress);
			// 
			// textBoxSubnet1
			// 
			this.textBoxSubnet1.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Bold);
			this.textBoxSubnet1.Location = new System.Drawing.Point(68, 146);
			this.textBoxSubnet1.Name = "textBoxSubnet1";
			this.textBoxSubnet1.Size = new System.Drawing.Size(50, 35);
			this.textBoxSubnet1.TabIndex = 122;
			this.textBoxSubnet1.Text = "192.168.169.51";
			this.textBoxSubnet1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.textBoxSubnet1.Clicked += new ClickableTextBox.ClickableTextBox.onClick(this.textBoxIPAddr_click);
			this.textBoxSubnet1.TextChanged += new System.EventHandler(this.textBoxMax255);
			this.textBoxSubnet1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_KeyDown);
			this.textBoxSubnet1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.labelWindowName_KeyPress);
			// 
			// labelSubnetmask
			// 
			this.labelSubnetmask.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this.labelSubnetmask.ForeColor = System.Drawing.Color.White;
			this.labelSubnetmask.Location = new System.Drawing.Point(0, 122);
			this.labelSubnetmask.Name = "labelSubnetmask";
			this.labelSubnetmask.Size = new System.Drawing.Size(195, 21);
			this.labelSubnetmask.Text = "_labelSubnetmask";
			// 
			// textBoxGateway4
			// 
			this.textBoxGateway4.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Bold);
			this.textBoxGateway4.Location = new System.Drawing.Point(221, 218);
			this.textBoxGateway4.Name = "textBoxGateway4";
			this.textBoxGateway4.Size = new System.Drawing.Size(50, 35);
			this.textBoxGateway4.TabIndex = 131;
			this.textBoxGateway4.Text = "192.168.169.51";
			this.textBoxGateway4.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.textBoxGateway4.Clicked += new ClickableTextBox.ClickableTextBox.onClick(this.textBoxIPAddr_click);
			this.textBoxGateway4.TextChanged += new System.EventHandler(this.textBoxMax255);
			this.textBoxGateway4.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_KeyDown);
			this.textBoxGateway4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.labelWindowName_KeyPress);
			// 
			// textBoxGateway3
			// 
			this.textBoxGateway3.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Bold);
			this.textBoxGateway3.Location = new System.Drawing.Point(170, 218);
			this.textBoxGateway3.Name = "textBoxGateway3";
			this.textBoxGateway3.Size = new System.Drawing.Size(50, 35);
			this.textBoxGateway3.TabIndex = 130;
			this.textBoxGateway3.Text = "192.168.169.51";
			this.textBoxGateway3.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.textBoxGateway3.Clicked += new ClickableTextBox.ClickableTextBox.onClick(this.textBoxIPAddr_click);
			this.textBoxGateway3.TextChanged += new System.EventHandler(this.textBoxMax255);
			this.textBoxGateway3.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_KeyDown);
			this.textBoxGateway3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.labelWindowName_KeyPress);
			// 
			// textBoxGateway2
			// 
			this.textBoxGateway2.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Bold);
			this.textBoxGateway2.Location = new System.Drawing.Point(119, 218);
			this.textBoxGateway2.Name = "textBoxGateway2";
			this.textBoxGateway2.Size = new System.Drawing.Size(50, 35);
			this.textBoxGateway2.TabIndex = 129;
			this.textBoxGateway2.Text = "192.168.169.51";
			this.textBoxGateway2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.textBoxGateway2.Clicked += new ClickableTextBox.ClickableTextBox.onClick(this.textBoxIPAddr_click);
			this.textBoxGateway2.TextChanged += new System.EventHandler(this.textBoxMax255);
			this.textBoxGateway2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_KeyDown);
			this.textBoxGateway2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.labelWindowName_KeyPress);
			// 
			// textBoxGateway1
			// 
			this.textBoxGateway1.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Bold);
			this.textBoxGateway1.Location = new System.Drawing.Point(68, 218);
			this.textBoxGateway1.Name = "textBoxGateway1";
			this.textBoxGateway1.Size = new System.Drawing.Size(50, 35);
			this.textBoxGateway1.TabIndex = 128;
			this.textBoxGateway1.Text = "192.168.169.51";
			this.textBoxGateway1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.textBoxGateway1.Clicked += new ClickableTextBox.ClickableTextBox.onClick(this.textBoxIPAddr_click);
			this.textBoxGateway1.TextChanged += new System.EventHandler(this.textBoxMax255);
			this.textBoxGateway1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_KeyDown);
			this.textBoxGateway1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.labelWindowName_KeyPress);
			// 
			// labelDefaultGateway
			// 
			this.labelDefaultGateway.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this.labelDefaultGateway.ForeColor = System.Drawing.Color.White;
			this.labelDefaultGateway.Location = new System.Drawing.Point(3, 194);
			this.labelDefaultGateway.Name = "labelDefaultGateway";
			this.labelDefaultGateway.Size = new System.Drawing.Size(195, 21);
			this.labelDefaultGateway.Text = "_labelDefaultGateway";
			// 
			// checkBoxDHCP
			// 
			this.checkBoxDHCP.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this.checkBoxDHCP.ForeColor = System.Drawing.Color.White;
			this.checkBoxDHCP.Location = new System.Drawing.Point(0, 269);
			this.checkBoxDHCP.Name = "checkBoxDHCP";
			this.checkBoxDHCP.Size = new System.Drawing.Size(258, 21);
			this.checkBoxDHCP.TabIndex = 133;
			this.checkBoxDHCP.Text = "_checkBoxDHCP";
			this.checkBoxDHCP.CheckStateChanged += new System.EventHandler(this.checkBoxDHCP_CheckStateChanged);
			// 
			// touchComboBoxInterface
			// 
			this.touchComboBoxInterface.ArrowBoxArrowSize = 8;
			this.touchComboBoxInterface.ArrowBoxBackColor = System.Drawing.SystemColors.ControlLight;
			this.touchComboBoxInterface.ArrowBoxBackColorPressed = System.Drawing.Color.FromArgb(51, 51, 51);
			this.touchComboBoxInterface.ArrowBoxForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
			this.touchComboBoxInterface.ArrowBoxForeColorPressed = System.Drawing.SystemColors.ControlLight;
			this.touchComboBoxInterface.ArrowBoxVisualStyle = Renvaren.Controls.AdvancedComboBox.ArrowBoxVisualStyle.Flat;
			this.touchComboBoxInterface.ArrowBoxWidth = 26;
			this.touchComboBoxInterface.BorderShadow = false;
			this.touchComboBoxInterface.BorderStyle = Renvaren.Controls.RenvarenBorderStyle.FixedSingle;
			this.touchComboBoxInterface.CancelButtonFont = new System.Drawing.Font("Tahoma", 20F, System.Drawing.FontStyle.Bold);
			this.touchComboBoxInterface.Font = new System.Drawing.Font("Arial", 22F, System.Drawing.FontStyle.Bold);
			this.touchComboBoxInterface.FontDropDownList = new System.Drawing.Font("Arial", 22F, System.Drawing.FontStyle.Bold);
			this.touchComboBoxInterface.ForeColor = System.Drawing.Color.Black;
			this.touchComboBoxInterface.ItemHeight = 42;
			this.touchComboBoxInterface.Location = new System.Drawing.Point(295, 46);
			this.touchComboBoxInterface.Name = "touchComboBoxInterface";
			this.touchComboBoxInterface.ScrollbarWidth = 7;
			this.touchComboBoxInterface.SelectedBackColor = System.Drawing.Color.Transparent;
			this.touchComboBoxInterface.SelectedForeColor = System.Drawing.Color.Black;
			this.touchComboBoxInterface.Size = new System.Drawing.Size(258, 42);
			this.touchComboBoxInterface.TabIndex = 138;
			this.touchComboBoxInterface.SelectedIndexChanged += new System.EventHandler(this.touchComboBoxInterface_SelectedIndexChanged);
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.Color.Navy;
			this.panel1.Controls.Add(this.labeAddress);
			this.panel1.Controls.Add(this.labelIPAddress);
			this.panel1.Controls.Add(this.textBoxIPAddr1);
			this.panel1.Controls.Add(this.checkBoxDHCP);
			this.panel1.Controls.Add(this.textBoxIPAddr2);
			this.panel1.Controls.Add(this.textBoxGateway4);
			this.panel1.Controls.Add(this.textBoxIPAddr3);
			this.panel1.Controls.Add(this.textBoxGateway3);
			this.panel1.Controls.Add(this.textBoxIPAddr4);
			this.panel1.Controls.Add(this.textBoxGateway2);
			this.panel1.Controls.Add(this.labelSubnetmask);
			this.panel1.Controls.Add(this.textBoxGateway1);
			this.panel1.Controls.Add(this.textBoxSubnet1);
			this.panel1.Controls.Add(this.labelDefaultGateway);
			this.panel1.Controls.Add(this.textBoxSubnet2);
			this.panel1.Controls.Add(this.textBoxSubnet4);
			this.panel1.Controls.Add(this.textBoxSubnet3);
			this.panel1.Location = new System.Drawing.Point(3, 105);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(286, 299);
			// 
			// labeAddress
			// 
			this.labeAddress.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this.labeAddress.ForeColor = System.Drawing.Color.White;
			this.labeAddress.Location = new System.Drawing.Point(3, 5);
			this.labeAddress.Name = "labeAddress";
			this.labeAddress.Size = new System.Drawing.Size(155, 21);
			this.labeAddress.Text = "_labelAddress";
			// 
			// labelInterface
			// 
			this.labelInterface.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
			this.labelInterface.Location = new System.Drawing.Point(3, 63);
			this.labelInterface.Name = "labelInterface";
			this.labelInterface.Size = new System.Drawing.Size(286, 25);
			this.labelInterface.Text = "_labelInterface";
			this.labelInterface.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// panel2
			// 
			this.panel2.BackColor = System.Drawing.Color.Navy;
			this.panel2.Controls.Add(this.buttonRefresh);
			this.panel2.Controls.Add(this.buttonDisconnect);
			this.panel2.Controls.Add(this.buttonConnect);
			this.panel2.Controls.Add(this.advancedListAccessPoint);
			this.panel2.Controls.Add(this.checkBoxIsWireless);
			this.panel2.Location = new System.Drawing.Point(295, 105);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(502, 299);
			// 
			// buttonRefresh
			// 
			this.buttonRefresh.AutoTransparent = false;
			this.buttonRefresh.BorderCornerSize = 1;
			this.buttonRefresh.FocusedBackColor = System.Drawing.Color.Navy;
			this.buttonRefresh.FocusedBorderColor = System.Drawing.Color.DarkGray;
			this.buttonRefresh.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
			this.buttonRefresh.GradientColors = new Renvaren.Controls.OutlookControls.GradientColor(System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, 50, 50, Renvaren.Controls.OutlookControls.FillDirection.Horizontal);
			this.buttonRefresh.ImageDefault = ((System.Drawing.Image)(resources.GetObject("buttonRefresh.ImageDefault")));
			this.buttonRefresh.ImageDisabled = ((System.Drawing.Image)(resources.GetObject("buttonRefresh.ImageDisabled")));
			this.buttonRefresh.ImagePressed = ((System.Drawing.Image)(resources.GetObject("buttonRefresh.ImagePressed")));
			this.buttonRefresh.Location = new System.Drawing.Point(255, 246);
			this.buttonRefresh.Name = "buttonRefresh";
			this.buttonRefresh.PressedBackColor = System.Drawing.Color.DimGray;
			this.buttonRefresh.PressedBorderColor = System.Drawing.Color.LightGray;
			this.buttonRefresh.PressedForeColor = System.Drawing.Color.White;
			this.buttonRefresh.Size = new System.Drawing.Size(120, 50);
			this.buttonRefresh.TabIndex = 250;
			this.buttonRefresh.Text = "_buttonRefresh";
			this.buttonRefresh.Click += new System.EventHandler(this.buttonRefresh_Click);
			// 
			// buttonDisconnect
			// 
			this.buttonDisconnect.AutoTransparent = false;
			this.buttonDisconnect.BorderCornerSize = 1;
			this.buttonDisconnect.FocusedBackColor = System.Drawing.Color.Navy;
			this.buttonDisconnect.FocusedBorderColor = System.Drawing.Color.DarkGray;
			this.buttonDisconnect.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
			this.buttonDisconnect.GradientColors = new Renvaren.Controls.OutlookControls.GradientColor(System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, 50, 50, Renvaren.Controls.OutlookControls.FillDirection.Horizontal);
			this.buttonDisconnect.ImageDefault = ((System.Drawing.Image)(resources.GetObject("buttonDisconnect.ImageDefault")));
			this.buttonDisconnect.ImageDisabled = ((System.Drawing.Image)(resources.GetObject("buttonDisconnect.ImageDisabled")));
			this.buttonDisconnect.ImagePressed = ((System.Drawing.Image)(resources.GetObject("buttonDisconnect.ImagePressed")));
			this.buttonDisconnect.Location = new System.Drawing.Point(129, 246);
			this.buttonDisconnect.Name = "buttonDisconnect";
			this.buttonDisconnect.PressedBackColor = System.Drawing.Color.DimGray;
			this.buttonDisconnect.PressedBorderColor = System.Drawing.Color.LightGray;
			this.buttonDisconnect.PressedForeColor = System.Drawing.Color.White;
			this.buttonDisconnect.Size = new System.Drawing.Size(120, 50);
			this.buttonDisconnect.TabIndex = 249;
			this.buttonDisconnect.Text = "_buttonDisconnect";
			this.buttonDisconnect.Click += new System.EventHandler(this.buttonDisconnect_Click);
			// 
			// buttonConnect
			// 
			this.buttonConnect.AutoTransparent = false;
			this.buttonConnect.BorderCornerSize = 1;
			this.buttonConnect.FocusedBackColor = System.Drawing.Color.Navy;
			this.buttonConnect.FocusedBorderColor = System.Drawing.Color.DarkGray;
			this.buttonConnect.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
			this.buttonConnect.GradientColors = new Renvaren.Controls.OutlookControls.GradientColor(System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, 50, 50, Renvaren.Controls.OutlookControls.FillDirection.Horizontal);
			this.buttonConnect.ImageDefault = ((System.Drawing.Image)(resources.GetObject("buttonConnect.ImageDefault")));
			this.buttonConnect.ImageDisabled = ((System.Drawing.Image)(resources.GetObject("buttonConnect.ImageDisabled")));
			this.buttonConnect.ImagePressed = ((System.Drawing.Image)(resources.GetObject("buttonConnect.ImagePressed")));
			this.buttonConnect.Location = new System.Drawing.Point(3, 246);
			this.buttonConnect.Name = "buttonConnect";
			this.buttonConnect.PressedBackColor = System.Drawing.Color.DimGray;
			this.buttonConnect.PressedBorderColor = System.Drawing.Color.LightGray;
			this.buttonConnect.PressedForeColor = System.Drawing.Color.White;
			this.buttonConnect.Size = new System.Drawing.Size(120, 50);
			this.buttonConnect.TabIndex = 248;
			this.buttonConnect.Text = "_buttonConnect";
			this.buttonConnect.Click += new System.EventHandler(this.buttonConnect_Click);
			// 
			// advancedListAccessPoint
			// 
			this.advancedListAccessPoint.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.advancedListAccessPoint.DataRows.Clear();
			this.advancedListAccessPoint.GridLines = false;
			this.advancedListAccessPoint.Location = new System.Drawing.Point(3, 50);
			this.advancedListAccessPoint.Name = "advancedListAccessPoint";
			this.advancedListAccessPoint.ScrollbarWidth = 7;
			this.advancedListAccessPoint.Size = new System.Drawing.Size(496, 175);
			this.advancedListAccessPoint.TabIndex = 145;
			this.advancedListAccessPoint.Templates.Add(this.RowTemplate1);
			this.advancedListAccessPoint.Templates.Add(this.RowTemplate2);
			this.advancedListAccessPoint.Templates.Add(this.RowTemplate3);
			this.advancedListAccessPoint.Templates.Add(this.RowTemplate4);
			this.advancedListAccessPoint.Templates.Add(this.RowTemplate5);
			this.advancedListAccessPoint.TouchScrolling = true;
			this.advancedListAccessPoint.RowSelect += new Renvaren.Controls.AdvancedList.RowEventHandler(this.advancedListAccessPoint_RowSelect);
			// 
			// RowTemplate1
			// 
			this.RowTemplate1.CellTemplates.Add(this.TextCell1);
			this.RowTemplate1.CellTemplates.Add(this.TextCell2);
			this.RowTemplate1.CellTemplates.Add(this.TextCell11);
			this.RowTemplate1.Height = 20;
			this.RowTemplate1.Name = "RowTemplate1";
			// 
			// TextCell1
			// 
			this.TextCell1.BackColor = System.Drawing.SystemColors.Control;
			this.TextCell1.Border = Renvaren.Controls.AdvancedList.BorderType.Flat;
			this.TextCell1.DesignName = "TextCell1";
			this.TextCell1.Location = new System.Drawing.Point(0, 0);
			this.TextCell1.Size = new System.Drawing.Size(165, 20);
			this.TextCell1.TextFont = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			// 
			// TextCell2
			// 
			this.TextCell2.BackColor = System.Drawing.SystemColors.Control;
			this.TextCell2.Border = Renvaren.Controls.AdvancedList.BorderType.Flat;
			this.TextCell2.DesignName = "TextCell2";
			this.TextCell2.Location = new System.Drawing.Point(165, 0);
			this.TextCell2.Size = new System.Drawing.Size(165, 20);
			this.TextCell2.TextFont = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			// 
			// TextCell11
			// 
			this.TextCell11.BackColor = System.Drawing.SystemColors.Control;
			this.TextCell11.Border = Renvaren.Controls.AdvancedList.BorderType.Flat;
			this.TextCell11.DesignName = "TextCell11";
			this.TextCell11.Location = new System.Drawing.Point(330, 0);
			this.TextCell11.Size = new System.Drawing.Size(-1, 20);
			this.TextCell11.TextFont = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			// 
			// RowTemplate2
			// 
			this.RowTemplate2.CellTemplates.Add(this.TextCell3);
			this.RowTemplate2.CellTemplates.Add(this.TextCell4);
			this.RowTemplate2.CellTemplates.Add(this.TextCell12);
			this.RowTemplate2.Height = 20;
			this.RowTemplate2.Name = "RowTemplate2";
			// 
			// TextCell3
			// 
			this.TextCell3.BackColor = System.Drawing.Color.White;
			this.TextCell3.DesignName = "TextCell3";
			this.TextCell3.Location = new System.Drawing.Point(0, 0);
			this.TextCell3.Selectable = true;
			this.TextCell3.Size = new System.Drawing.Size(165, 20);
			this.TextCell3.TextFont = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			// 
			// TextCell4
			// 
			this.TextCell4.DesignName = "TextCell4";
			this.TextCell4.Location = new System.Drawing.Point(165, 0);
			this.TextCell4.Selectable = true;
			this.TextCell4.Size = new System.Drawing.Size(165, 20);
			this.TextCell4.TextFont = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			// 
			// TextCell12
			// 
			this.TextCell12.DesignName = "TextCell12";
			this.TextCell12.Location = new System.Drawing.Point(330, 0);
			this.TextCell12.Selectable = true;
			this.TextCell12.Size = new System.Drawing.Size(-1, 20);
			this.TextCell12.TextFont = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			// 
			// RowTemplate3
			// 
			this.RowTemplate3.CellTemplates.Add(this.TextCell5);
			this.RowTemplate3.CellTemplates.Add(this.TextCell6);
			this.RowTemplate3.CellTemplates.Add(this.TextCell13);
			this.RowTemplate3.Height = 20;
			this.RowTemplate3.Name = "RowTemplate3";
			// 
			// TextCell5
			// 
			this.TextCell5.BackColor = System.Drawing.Color.Navy;
			this.TextCell5.DesignName = "TextCell5";
			this.TextCell5.ForeColor = System.Drawing.Color.White;
			this.TextCell5.Location = new System.Drawing.Point(0, 0);
			this.TextCell5.Selectable = true;
			this.TextCell5.Size = new System.Drawing.Size(165, 20);
			this.TextCell5.TextFont = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			// 
			// TextCell6
			// 
			this.TextCell6.BackColor = System.Drawing.Color.Navy;
			this.TextCell6.DesignName = "TextCell6";
			this.TextCell6.ForeColor = System.Drawing.Color.White;
			this.TextCell6.Location = new System.Drawing.Point(165, 0);
			this.TextCell6.Selectable = true;
			this.TextCell6.Size = new System.Drawing.Size(165, 20);
			this.TextCell6.TextFont = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			// 
			// TextCell13
			// 
			this.TextCell13.BackColor = System.Drawing.Color.Navy;
			this.TextCell13.DesignName = "TextCell13";
			this.TextCell13.ForeColor = System.Drawing.Color.White;
			this.TextCell13.Location = new System.Drawing.Point(330, 0);
			this.TextCell13.Selectable = true;
			this.TextCell13.Size = new System.Drawing.Size(-1, 20);
			this.TextCell13.TextFont = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			// 
			// RowTemplate4
			// 
			this.RowTemplate4.CellTemplates.Add(this.TextCell7);
			this.RowTemplate4.CellTemplates.Add(this.TextCell8);
			this.RowTemplate4.CellTemplates.Add(this.TextCell14);
			this.RowTemplate4.Height = 20;
			this.RowTemplate4.Name = "RowTemplate4";
			// 
			// TextCell7
			// 
			this.TextCell7.BackColor = System.Drawing.Color.White;
			this.TextCell7.DesignName = "TextCell7";
			this.TextCell7.Location = new System.Drawing.Point(0, 0);
			this.TextCell7.Selectable = true;
			this.TextCell7.Size = new System.Drawing.Size(165, 20);
			this.TextCell7.TextFont = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			// 
			// TextCell8
			// 
			this.TextCell8.DesignName = "TextCell8";
			this.TextCell8.Location = new System.Drawing.Point(165, 0);
			this.TextCell8.Selectable = true;
			this.TextCell8.Size = new System.Drawing.Size(165, 20);
			this.TextCell8.TextFont = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			// 
			// TextCell14
			// 
			this.TextCell14.DesignName = "TextCell14";
			this.TextCell14.Location = new System.Drawing.Point(330, 0);
			this.TextCell14.Selectable = true;
			this.TextCell14.Size = new System.Drawing.Size(-1, 20);
			this.TextCell14.TextFont = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			// 
			// RowTemplate5
			// 
			this.RowTemplate5.CellTemplates.Add(this.TextCell9);
			this.RowTemplate5.CellTemplates.Add(this.TextCell10);
			this.RowTemplate5.CellTemplates.Add(this.TextCell15);
			this.RowTemplate5.Height = 20;
			this.RowTemplate5.Name = "RowTemplate5";
			// 
			// TextCell9
			// 
			this.TextCell9.BackColor = System.Drawing.Color.Navy;
			this.TextCell9.DesignName = "TextCell9";
			this.TextCell9.ForeColor = System.Drawing.Color.White;
			this.TextCell9.Location = new System.Drawing.Point(0, 0);
			this.TextCell9.Size = new System.Drawing.Size(165, 20);
			this.TextCell9.TextFont = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			// 
			// TextCell10
			// 
			this.TextCell10.BackColor = System.Drawing.Color.Navy;
			this.TextCell10.DesignName = "TextCell10";
			this.TextCell10.ForeColor = System.Drawing.Color.White;
			this.TextCell10.Location = new System.Drawing.Point(165, 0);
			this.TextCell10.Size = new System.Drawing.Size(165, 20);
			this.TextCell10.TextFont = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			// 
			// TextCell15
			// 
			this.TextCell15.BackColor = System.Drawing.Color.Navy;
			this.TextCell15.DesignName = "TextCell15";
			this.TextCell15.ForeColor = System.Drawing.Color.White;
			this.TextCell15.Location = new System.Drawing.Point(330, 0);
			this.TextCell15.Selectable = true;
			this.TextCell15.Size = new System.Drawing.Size(-1, 20);
			this.TextCell15.TextFont = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			// 
			// checkBoxIsWireless
			// 
			this.checkBoxIsWireless.AutoCheck = false;
			this.checkBoxIsWireless.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this.checkBoxIsWireless.ForeColor = System.Drawing.Color.White;
			this.checkBoxIsWireless.Location = new System.Drawing.Point(3, 5);
			this.checkBoxIsWireless.Name = "checkBoxIsWireless";
			this.checkBoxIsWireless.Size = new System.Drawing.Size(258, 21);
			this.checkBoxIsWireless.TabIndex = 144;
			this.checkBoxIsWireless.Text = "_checkBoxIsWireless";
			this.checkBoxIsWireless.CheckStateChanged += new System.EventHandler(this.checkBoxIsWireless_CheckStateChanged);
			// 
			// buttonCloseIP
			// 
			this.buttonCloseIP.AutoTransparent = false;
			this.buttonCloseIP.BorderColor = System.Drawing.Color.DimGray;
			this.buttonCloseIP.BorderCornerSize = 0;
			this.buttonCloseIP.ImageDefault = ((System.Drawing.Image)(resources.GetObject("buttonCloseIP.ImageDefault")));
			this.buttonCloseIP.ImageDisabled = ((System.Drawing.Image)(resources.GetObject("buttonCloseIP.ImageDisabled")));
			this.buttonCloseIP.ImageMargin = imageMargin1;
			this.buttonCloseIP.ImagePressed = ((System.Drawing.Image)(resources.GetObject("buttonCloseIP.ImagePressed")));
			this.buttonCloseIP.Location = new System.Drawing.Point(741, 421);
			this.buttonCloseIP.Name = "buttonCloseIP";
			this.buttonCloseIP.PressedBackColor = System.Drawing.Color.DimGray;
			this.buttonCloseIP.Size = new System.Drawing.Size(59, 59);
			this.buttonCloseIP.StretchImage = true;
			this.buttonCloseIP.TabIndex = 219;
			this.buttonCloseIP.Click += new System.EventHandler(this.buttonCloseIP_Click_1);
			// 
			// buttonApplyIP
			// 
			this.buttonApplyIP.AutoTransparent = false;
			this.buttonApplyIP.BorderColor = System.Drawing.Color.DimGray;
			this.buttonApplyIP.BorderCornerSize = 0;
			this.buttonApplyIP.ImageDefault = ((System.Drawing.Image)(resources.GetObject("buttonApplyIP.ImageDefault")));
			this.buttonApplyIP.ImageDisabled = ((System.Drawing.Image)(resources.GetObject("buttonApplyIP.ImageDisabled")));
			this.buttonApplyIP.ImageMargin = imageMargin2;
			this.buttonApplyIP.ImagePressed = ((System.Drawing.Image)(resources.GetObject("buttonApplyIP.ImagePressed")));
			this.buttonApplyIP.Location = new System.Drawing.Point(676, 421);
			this.buttonApplyIP.Name = "buttonApplyIP";
			this.buttonApplyIP.PressedBackColor = System.Drawing.Color.DimGray;
			this.buttonApplyIP.Size = new System.Drawing.Size(59, 59);
			this.buttonApplyIP.StretchImage = true;
			this.buttonApplyIP.TabIndex = 218;
			this.buttonApplyIP.Click += new System.EventHandler(this.buttonApplyIP_Click);
			// 
			// ButtonHelp
			// 
			this.ButtonHelp.AutoTransparent = false;
			this.ButtonHelp.BorderColor = System.Drawing.Color.DimGray;
			this.ButtonHelp.BorderCornerSize = 0;
			this.ButtonHelp.ImageDefault = ((System.Drawing.Image)(resources.GetObject("ButtonHelp.ImageDefault")));
			this.ButtonHelp.ImageDisabled = ((System.Drawing.Image)(resources.GetObject("ButtonHelp.ImageDisabled")));
			this.ButtonHelp.ImageMargin = imageMargin3;
			this.ButtonHelp.ImagePressed = ((System.Drawing.Image)(resources.GetObject("ButtonHelp.ImagePressed")));
			this.ButtonHelp.Location = new System.Drawing.Point(611, 421);
			this.ButtonHelp.Name = "ButtonHelp";
			this.ButtonHelp.PressedBackColor = System.Drawing.Color.DimGray;
			this.ButtonHelp.Size = new System.Drawing.Size(59, 59);
			this.ButtonHelp.StretchImage = true;
			this.ButtonHelp.TabIndex = 217;
			this.ButtonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
			// 
			// FormAddressIP
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.BackColor = System.Drawing.SystemColors.Desktop;
			this.ClientSize = new System.Drawing.Size(800, 480);
			this.ControlBox = false;
			this.Controls.Add(this.buttonCloseIP);
			this.Controls.Add(this.buttonApplyIP);
			this.Controls.Add(this.ButtonHelp);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.labelInterface);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.touchComboBoxInterface);
			this.Controls.Add(this.labelIPAddressTitle);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.KeyPreview = true;
			this.Name = "FormAddressIP";
			this.Text = "FormAddressIP";
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormAddressIP_KeyDown);
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.buttonRefresh)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.buttonDisconnect)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.buttonConnect)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.buttonCloseIP)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.buttonApplyIP)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ButtonHelp)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

	}
}
