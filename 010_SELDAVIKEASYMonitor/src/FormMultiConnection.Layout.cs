/*
 * Runs the multi-device monitoring screen: the constructor hides the task bar, creates one MP85
 * object per panel, reads the device count and auto-connect flags from the settings, sets the
 * localized texts and then places the panels for two, three or four devices from fixed bound
 * tables. Connections go through ConnectDevice, either from the auto-connect flags at start or
 * from the per-device Connect buttons, which reread the settings on every click. Clicking a device
 * panel shows that panel alone, a click on the form refreshes the battery icon, and RefreshSIP
 * picks the input-panel icon. The update timer is started last, after the SDO definitions and
 * mDeviceToBeUpdated are set.
 */
using System;
using System.Data;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using CompactFramework.Utilities.Localization; // Needed for multi-langage
using SELDAVIK.MP85AToolkit;  // Needed for MP85 instrument. Need to be added in your project
using SELDAVIK.Communication; // Needed for SELDAVIK serial port
using SELDAVIK.Communication.SDO; // Needed for SDO communication
using OpenNETCF.Net;

using Microsoft.WindowsCE.Forms; // Needed to hide Const enum CSIDL

using MyMessageBox; // My message box
using MyLogging; // My Logging

using OpenNETCF.WindowsCE;
using System.Net.NetworkInformation;

namespace SELDAVIK.EASYMonitor
{
	/// <summary>
	/// Form1 - Use to connect multi device
	/// </summary>
	public partial class FormMultiConnection : System.Windows.Forms.Form
	{
		// Label bounds: alarm value, stop value, alarm, stop, CH y, CH x, sample y, sample x, process number, process, device title, device name
		private static readonly Rectangle[] LabelBoundsForTwo = new Rectangle[] {
			new Rectangle(200, 37, 584, 26),
			new Rectangle(200, 6, 584, 26),
			new Rectangle(3, 37, 191, 26),
			new Rectangle(3, 6, 191, 26),
			new Rectangle(594, 6, 191, 26),
			new Rectangle(397, 6, 191, 26),
			new Rectangle(594, 37, 191, 26),
			new Rectangle(397, 37, 191, 26),
			new Rectangle(200, 37, 191, 26),
			new Rectangle(200, 6, 191, 26),
			new Rectangle(3, 6, 191, 26),
			new Rectangle(3, 37, 191, 26)
		};

		// Same order as above, for three devices
		private static readonly Rectangle[] LabelBoundsForThree = new Rectangle[] {
			new Rectangle(151, 36, 441, 29),
			new Rectangle(151, 2, 441, 29),
			new Rectangle(2, 40, 144, 29),
			new Rectangle(2, 6, 144, 29),
			new Rectangle(449, 2, 143, 29),
			new Rectangle(300, 2, 143, 29),
			new Rectangle(449, 37, 143, 29),
			new Rectangle(300, 37, 143, 29),
			new Rectangle(151, 37, 143, 29),
			new Rectangle(151, 2, 143, 29),
			new Rectangle(2, 2, 143, 29),
			new Rectangle(3, 37, 143, 29)
		};

		/// <summary>
		/// Constructor
		/// </summary>
		public FormMultiConnection()
		{
			// Hide the task bar
			hTaskBar = FindWindow("HHTaskBar", string.Empty);
			// With SW_HIDE the task bar disappears; its window handle
			// stays in the hTaskBar field.
			ShowWindow(hTaskBar, SW_HIDE);

			// One instrument per panel
			mDevice1 = new MP85();
			// Each panel has its own MP85 object, and the same index is passed to ConnectDevice,
			// so device n always uses mDevice n.
			mDevice2 = new MP85();
			mDevice3 = new MP85();
			mDevice4 = new MP85();
			mDevice5 = new MP85();
			mDevice6 = new MP85();

			// Read the number of devices, one by default
			clControlXML theControlXML = new clControlXML();
			clControlFunction theControlFunction = new clControlFunction();
			theControlXML.LoadSetting("", ref theControlFunction);
			// An empty count is replaced by "1" and written back, so the next start finds a value
			// in the settings.
			if (theControlFunction.NBDevice.Length == 0)
			{
				theControlFunction.NBDevice = "1";
				theControlXML.SaveSetting("", theControlFunction);
			}
			// int.Parse throws FormatException on a non-numeric count, which is not caught here; a
			// value outside 1 to 6 is parsed but then skips the panel visibility and layout steps
			// below.
			mNBDevice = int.Parse(theControlFunction.NBDevice);

			// Must run before SetText, ShowDevicePanels and the layout calls, because it creates
			// every control they touch.
			InitializeComponent();

			// Select the large keyboard as input method
			SipSetCurrentIM(ClsidLargeKB.ToByteArray());

			// The splash screen is shown before the connection attempts, which may take a while on
			// start.
			mDlgSplashScreenMulti = new FormSplashScreen();
			mDlgSplashScreenMulti.Show();
			mDlgWaitCursorMulti = new MyWaitCursor();

			// Multi-language texts
			try
			{
				// If any resource lookup throws, the exception is logged and shown, the remaining
				// SetText calls in this block are skipped, and the constructor carries on with the
				// layout.
				SetText(new Control[] { groupBoxDevice1Name, groupBoxDevice2Name, groupBoxDevice3Name, groupBoxDevice4Name, groupBoxDevice5Name, groupBoxDevice6Name }, ResourceManager.Instance.GetString("groupBoxDeviceName"));
				SetText(new Control[] { labelProcess1, labelProcess2, labelProcess3, labelProcess4, labelProcess5, labelProcess6 }, ResourceManager.Instance.GetString("labelProcess"));
				SetText(new Control[] { labelStopReason1, labelStopReason2, labelStopReason3, labelStopReason4, labelStopReason5, labelStopReason6 }, ResourceManager.Instance.GetString("labelStopReason"));
				SetText(new Control[] { labelAlarmReason1, labelAlarmReason2, labelAlarmReason3, labelAlarmReason4, labelAlarmReason5, labelAlarmReason6 }, ResourceManager.Instance.GetString("labelAlarmReason"));
				SetText(new Control[] { btn1Connect, btn2Connect, btn3Connect, btn4Connect, btn5Connect, btn6Connect }, ResourceManager.Instance.GetString("btnConnectMulti"));
				SetText(new Control[] { btn1Zoom, btn2Zoom, btn3Zoom, btn4Zoom, btn5Zoom, btn6Zoom }, ResourceManager.Instance.GetString("btnZoomMulti"));
			}
			catch (Exception e)
			{
				MyLogging.MyLogging.LogMyState(e, this.Name, "FormMultiConnection()");
				MyMessageBox.MyMessageBox.ShowBox(e.Message, "FormMultiConnection()", false, Color.Maroon);
			}

			// Layout depends on the number of devices
			if (mNBDevice >= 1 && mNBDevice <= 6)
				ShowDevicePanels(mNBDevice);

			// The order of each array must match the order of LabelBoundsForTwo and
			// LabelBoundsForThree, because LayoutLabels pairs them by index; only devices 1 to 3
			// need one, since only the two- and three-device layouts place labels.
			Control[] labels1 = new Control[] { labelAlarmReasonValue1, labelStopReasonValue1, labelAlarmReason1, labelStopReason1, labelCHy1, labelCHx1, labelSampleY1, labelSampleX1, labelProcess1Number, labelProcess1, groupBoxDevice1Name, labelDevice1Name };
			Control[] labels2 = new Control[] { labelAlarmReasonValue2, labelStopReasonValue2, labelAlarmReason2, labelStopReason2, labelCHy2, labelCHx2, labelSampleY2, labelSampleX2, labelProcess2Number, labelProcess2, groupBoxDevice2Name, labelDevice2Name };
			Control[] labels3 = new Control[] { labelAlarmReasonValue3, labelStopReasonValue3, labelAlarmReason3, labelStopReason3, labelCHy3, labelCHx3, labelSampleY3, labelSampleX3, labelProcess3Number, labelProcess3, groupBoxDevice3Name, labelDevice3Name };

			// Counts 1, 5 and 6 match no case, so those panels keep the positions and sizes set by
			// InitializeComponent.
			switch (mNBDevice)
			{
				case 2:
					// Two panels 234 pixels high at tops 2 and 242 fill the screen: 2 + 234 = 236
					// leaves a 6-pixel gap before the second panel.
					LayoutDeviceForTwo(2, panelDevice1, btn1Zoom, btn1Connect, panelStatus1, panelProcess1, labelResult1, PanelResult1, labels1);
					LayoutDeviceForTwo(242, panelDevice2, btn2Zoom, btn2Connect, panelStatus2, panelProcess2, labelResult2, PanelResult2, labels2);
					break;
				case 3:
					// Three panels 157 pixels high at tops 2, 161 and 320: each ends at top + 157,
					// so panel 1 ends at 159 and panel 3 at 477.
					LayoutDeviceForThree(2, panelDevice1, btn1Zoom, btn1Connect, panelStatus1, panelProcess1, labelResult1, PanelResult1, labels1);
					LayoutDeviceForThree(161, panelDevice2, btn2Zoom, btn2Connect, panelStatus2, panelProcess2, labelResult2, PanelResult2, labels2);
					LayoutDeviceForThree(320, panelDevice3, btn3Zoom, btn3Connect, panelStatus3, panelProcess3, labelResult3, PanelResult3, labels3);
					break;
				case 4:
					// The four-device layout is a 2 by 2 grid at x 2 or 400 and y 2 or 242; it
					// passes no label array and no process panel, so those keep their designer
					// layout.
					LayoutDeviceForFour(new Point(2, 2), panelDevice1, btn1Zoom, btn1Connect, panelStatus1, labelResult1, PanelResult1);
					LayoutDeviceForFour(new Point(400, 2), panelDevice2, btn2Zoom, btn2Connect, panelStatus2, labelResult2, PanelResult2);
					LayoutDeviceForFour(new Point(2, 242), panelDevice3, btn3Zoom, btn3Connect, panelStatus3, labelResult3, PanelResult3);
					LayoutDeviceForFour(new Point(400, 242), panelDevice4, btn4Zoom, btn4Connect, panelStatus4, labelResult4, PanelResult4);
					break;
			}

			// Auto connection
			MyLogging.MyLogging.LogMyInformation(this.Name, "Start and try to connect", null);
			// Device 1 depends only on its flag, while device n also needs mNBDevice > n - 1; with
			// a count of 3, only flags 1 to 3 are tested.
			if (theControlFunction.AutoConnect1 == "1")
				ConnectDevice(theControlFunction.IPAddress1, mDevice1, 1);
			if (mNBDevice > 1 && theControlFunction.AutoConnect2 == "1")
				ConnectDevice(theControlFunction.IPAddress2, mDevice2, 2);
			if (mNBDevice > 2 && theControlFunction.AutoConnect3 == "1")
				ConnectDevice(theControlFunction.IPAddress3, mDevice3, 3);
			if (mNBDevice > 3 && theControlFunction.AutoConnect4 == "1")
				ConnectDevice(theControlFunction.IPAddress4, mDevice4, 4);
			if (mNBDevice > 4 && theControlFunction.AutoConnect5 == "1")
				ConnectDevice(theControlFunction.IPAddress5, mDevice5, 5);
			if (mNBDevice > 5 && theControlFunction.AutoConnect6 == "1")
				ConnectDevice(theControlFunction.IPAddress6, mDevice6, 6);

			// Alarm and end reason objects
			SDO_AlarmReason = new SELDAVIK.Communication.SDO.DefinitionUInt16(0x2950, 5, default(SELDAVIK.Communication.SDO.Access));
			// Both definitions use the same index and differ only in the second argument, 5 for
			// SDO_AlarmReason and 6 for SDO_EndReason.
			SDO_EndReason = new SELDAVIK.Communication.SDO.DefinitionUInt16(0x2950, 6, default(SELDAVIK.Communication.SDO.Access));

			// Set before the timer starts, so the first tick finds device 1 selected.
			mDeviceToBeUpdated = 1;
			AllowOfflineMode();
			// Enabled only at the end, after the connections, SDO definitions and device index
			// have been set up.
			timerUpdateDevice.Enabled = true;
		}

		#region Layout
		/// <summary>
		/// Set the same text on several controls
		/// </summary>
		/// <param name="controls"></param>
		/// <param name="text"></param>
		private static void SetText(Control[] controls, string text)
		{
			// A null entry throws NullReferenceException, so every control in the array must
			// already exist.
			foreach (Control control in controls)
				control.Text = text;
		}

		/// <summary>
		/// Show the panels of the used devices and hide the others
		/// </summary>
		/// <param name="count">Number of devices</param>
		private void ShowDevicePanels(int count)
		{
			// Each panel is visible when its index is at most count: with count 3, panels 1 to 3
			// are shown and 4 to 6 hidden.
			this.panelDevice1.Visible = count >= 1;
			this.panelDevice2.Visible = count >= 2;
			this.panelDevice3.Visible = count >= 3;
			this.panelDevice4.Visible = count >= 4;
			this.panelDevice5.Visible = count >= 5;
			this.panelDevice6.Visible = count >= 6;
		}

		/// <summary>
		/// Place the labels of a device panel
		/// </summary>
		/// <param name="labels"></param>
		/// <param name="bounds"></param>
		/// <param name="fontSize"></param>
		private static void LayoutLabels(Control[] labels, Rectangle[] bounds, float fontSize)
		{
			// bounds must hold at least labels.Length entries or indexing throws; each label gets
			// its own bold Tahoma font. Example: labels[10] of device 1 is groupBoxDevice1Name and
			// gets LabelBoundsForTwo[10], position (3, 6) and size 191 by 26.
			for (int i = 0; i < labels.Length; i++)
			{
				labels[i].Font = new Font("Tahoma", fontSize, FontStyle.Bold);
				labels[i].Location = bounds[i].Location;
				labels[i].Size = bounds[i].Size;
			}
		}

		/// <summary>
		/// Place a device panel when two devices are shown
		/// </summary>
		private void LayoutDeviceForTwo(int top, Control panelDevice, Control btnZoom, Control btnConnect, Control panelStatus, Control panelProcess, Control labelResult, Control panelResult, Control[] labels)
		{
			// Only the panel position is relative to the form; all the positions below are
			// relative to panelDevice. In this layout the process panel covers y 3 to 73, the
			// buttons and result y 95 to 143, and the status panel y 161 to 231, inside the
			// 234-pixel height.
			panelDevice.Location = new Point(2, top);
			panelDevice.Size = new Size(793, 234);
			// Zoom spans x 400 to 591 and Connect x 597 to 788, leaving a 6-pixel gap and staying
			// inside the 793-pixel width.
			btnZoom.Location = new Point(400, 95);
			btnZoom.Size = new Size(191, 48);
			btnZoom.Font = new Font("Tahoma", 16F, FontStyle.Regular);
			btnConnect.Font = new Font("Tahoma", 16F, FontStyle.Regular);
			btnConnect.Location = new Point(597, 95);
			btnConnect.Size = new Size(191, 48);
			panelStatus.Location = new Point(3, 161);
			panelStatus.Size = new Size(787, 70);
			panelProcess.Location = new Point(3, 3);
			panelProcess.Size = new Size(787, 70);
			LayoutLabels(labels, LabelBoundsForTwo, 14F);
			// The result label and the result panel sit side by side: the label covers x 6 to 197
			// and the panel starts at 203.
			labelResult.Font = new Font("Tahoma", 24F, FontStyle.Bold);
			labelResult.Location = new Point(6, 95);
			labelResult.Size = new Size(191, 48);
			panelResult.Location = new Point(203, 95);
			panelResult.Size = new Size(50, 48);
		}

		/// <summary>
		/// Place a device panel when three devices are shown
		/// </summary>
		private void LayoutDeviceForThree(int top, Control panelDevice, Control btnZoom, Control btnConnect, Control panelStatus, Control panelProcess, Control labelResult, Control panelResult, Control[] labels)
		{
			// Height 157 holds the process panel (y 3 to 72) and the status panel (y 86 to 155);
			// the buttons go on the right, Zoom at x 602 to 687 and Connect at x 694 to 789.
			panelDevice.Location = new Point(2, top);
			panelDevice.Size = new Size(793, 157);
			btnZoom.Location = new Point(602, 17);
			btnZoom.Size = new Size(85, 48);
			btnConnect.Location = new Point(694, 17);
			btnConnect.Size = new Size(95, 48);
			panelStatus.Location = new Point(3, 86);
			panelStatus.Size = new Size(595, 69);
			panelProcess.Location = new Point(3, 3);
			panelProcess.Size = new Size(595, 69);
			// A smaller font than the 14 of the two-device layout, because the label boxes shrink
			// to 143 or 144 pixels wide and 29 high.
			LayoutLabels(labels, LabelBoundsForThree, 12F);
			labelResult.Font = new Font("Tahoma", 16F, FontStyle.Bold);
			labelResult.Location = new Point(604, 100);
			labelResult.Size = new Size(94, 28);
			panelResult.Location = new Point(714, 90);
			panelResult.Size = new Size(50, 48);
		}

		/// <summary>
		/// Place a device panel when four devices are shown
		/// </summary>
		private void LayoutDeviceForFour(Point location, Control panelDevice, Control btnZoom, Control btnConnect, Control panelStatus, Control labelResult, Control panelResult)
		{
			// Only the panel size is set here; button, status and result sizes and fonts stay as
			// InitializeComponent made them. A width of 396 at x 2 and 400 ends at 398 and 796.
			panelDevice.Location = location;
			panelDevice.Size = new Size(396, 236);
			btnZoom.Location = new Point(166, 94);
			btnConnect.Location = new Point(282, 94);
			panelStatus.Location = new Point(3, 193);
			labelResult.Location = new Point(17, 104);
			panelResult.Location = new Point(110, 94);
		}
		#endregion

		/// <summary>
		/// All setup happens in the constructor, so this handler has nothing to do.
		/// </summary>
		private void FormMultiConnection_Load(object sender, EventArgs e)
		{

		}

		/// <summary>
		/// coredll is the Windows CE system library that provides these power and system-parameter
		/// functions.
		/// </summary>
		[DllImport("coredll")]
		private static extern uint GetSystemPowerStatusEx(SYSTEM_POWER_STATUS_EX pSystemPowerStatus, uint fUpdate);
		[DllImport("coredll")]
		private static extern uint SystemParametersInfo(uint uiAction, uint uiParam, IntPtr pvoid, uint fWinIni);
		[DllImport("coredll")]
		public static extern void SHNotificationAdd(ref SHNOTIFICATIONDATA shNotificationData);

		/// <summary>
		/// Refresh battery level
		/// </summary>
		private void RefreshBatteryLevel()
		{
			// The 0x01 argument asks for fresh values from the battery driver instead of cached
			// ones.
			SYSTEM_POWER_STATUS_EX sps = new SYSTEM_POWER_STATUS_EX();
			int ACStatus = 0;

			// Get power status
			GetSystemPowerStatusEx(sps, 0x01);

			// Calculate battery life
			if ((sps.Flags & SYSTEM_POWER_STATUS_EX.POWER_FLAG_UNKNOWN) != 0)
				pictureBoxBatteryLevel.Image = il_BatteryLevel.Images[(int)BATTERY_STATUS.BATTERY_NO_BATTERY];
			else
			{
				// Get how much charge is left (percentage)
				if ((sps.Flags & SYSTEM_POWER_STATUS_EX.POWER_FLAG_NO_BATTERY) != 0)
					pictureBoxBatteryLevel.Image = il_BatteryLevel.Images[(int)BATTERY_STATUS.BATTERY_NO_BATTERY];
				else
				{
					// Get AC adapter status
					IntPtr pACStatus = Marshal.AllocHGlobal(4);
					// The buffer is zeroed first, so ACStatus reads 0 if the call writes nothing;
					// it is freed right after the read.
					Marshal.WriteInt32(pACStatus, 0);
					SystemParametersInfo(SYSTEM_PARAMETERS_INFO_ACTION.SPI_GETACLINESTATUS, 0, pACStatus, 0);
					ACStatus = Marshal.ReadInt32(pACStatus);
					Marshal.FreeHGlobal(pACStatus);
					// The flags are tested in a fixed order: unknown or no battery first, then
					// mains power, then LOW before CRITICAL before CHARGING, so the first matching
					// flag picks the image and a status with no flag shows the full image.
					if (ACStatus == (int)AC_LINE_STATUS.AC_LINE_ONLINE)
						pictureBoxBatteryLevel.Image = il_BatteryLevel.Images[6];
					else
					{
						// Get battery status
						if ((sps.Flags & SYSTEM_POWER_STATUS_EX.POWER_FLAG_LOW) != 0)
							pictureBoxBatteryLevel.Image = il_BatteryLevel.Images[(int)BATTERY_STATUS.BATTERY_LOW];
						else if ((sps.Flags & SYSTEM_POWER_STATUS_EX.POWER_FLAG_CRITICAL) != 0)								
								pictureBoxBatteryLevel.Image = il_BatteryLevel.Images[(int)BATTERY_STATUS.BATTERY_CRITICAL];
							else if ((sps.Flags & SYSTEM_POWER_STATUS_EX.POWER_FLAG_CHARGING) != 0)
									pictureBoxBatteryLevel.Image = il_BatteryLevel.Images[(int)BATTERY_STATUS.BATTERY_CHARGE1];
								else
									pictureBoxBatteryLevel.Image = il_BatteryLevel.Images[(int)BATTERY_STATUS.BATTERY_FULL];
					}
				}
			}
		}

		#region software input panel
		[StructLayout(LayoutKind.Sequential)]
		private struct SIPCAPS
		{
			/// <summary>
			/// Sequential layout keeps the fields in this order; with 4-byte pointers the sizes in
			/// the comments add up to 72 bytes.
			/// </summary>
			public uint cbSize;				// 4 = DWORD
			public uint dwImDataSize;		// 4 = DWORD
			public IntPtr pvImData;			// 4 = LPVOID
			public uint dwImagePathIconIndex;	// 4 = DWORD
			public Guid clsidIconIndex;			// 16 = CLSID
			public Guid clsidIsm;				// 16 = CLSID
			public uint dwInputType;			// 4 = DWORD
			public uint dwTargetActions;		// 4 = DWORD
			public uint dwImActions;			// 4 = DWORD
			public uint dwImLangId;				// 4 = DWORD
			public IntPtr pszImagePath;			// 4 = LPWSTR
			public IntPtr pszImDescription;		// 4 = LPWSTR
		};

		httpCommunication mHttpCommunication;

		// We need to know the connection profil
		Guid ClsidLargeKB = new Guid("{81d60201-0eca-11d1-972e-00a0c91e5d05}"); // Active one in PocketPC 4.2 or higher
		Guid ClsidConnectionMgrConnection = new Guid("{7D4C47F3-3F35-42d0-9DF1-699343A72DE8}");

		[DllImport("coredll.dll")]
		private static extern void SipGetCurrentIM(ref Guid pclsid);

		/// <summary>
		/// Refresh software input panel
		/// </summary>
		private void RefreshSIP()
		{
			// Need opennetcf.dll, Hacking -> See the connection manager

			// Active IM (input panel = Tablet PC, Large keyboard, and SIP (Small keyboard + stylus))
			SipGetCurrentIM(ref ClsidLargeKB);
			// SipGetCurrentIM overwrites the ClsidLargeKB field, so from here on it holds the
			// active input method's class ID, which both this test and the icon comparisons below
			// use.
			if (ClsidLargeKB == new Guid("00000000-0000-0000-0000-000000000000"))
				pictureBoxSIP.Visible = false;
			else
				pictureBoxSIP.Visible = true;

			// Change the SIP icon if necessary
			if (mSIPChanged == false)
			{
				// The flag is true only while the three comparisons run and is cleared again
				// below, so every call that enters with it false runs the block.
				mSIPChanged = true;

				// Three separate tests on distinct IDs, so at most one matches; if none does, the
				// icon set earlier stays unchanged.
				if (ClsidLargeKB == new Guid("81d60152-0eca-11d1-972e-00a0c91e5d05")) 
					pictureBoxSIP.Image = il_Sip.Images[(int)SIPTYPE.TABLETPC];
				if (ClsidLargeKB == new Guid("81d60201-0eca-11d1-972e-00a0c91e5d05"))
					pictureBoxSIP.Image = il_Sip.Images[(int)SIPTYPE.LARGEKEYBOARD];
				if (ClsidLargeKB == new Guid("d36d3aba-43da-4383-8dc6-d2f1edca2a20"))
					pictureBoxSIP.Image = il_Sip.Images[(int)SIPTYPE.SIP];				

				mSIPChanged = false;
			}
		}
		#endregion

		#region Zoom panel click
		/// <summary>
		/// Zoom panel 1
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void panelDevice1_Click(object sender, EventArgs e)
		{
			// Visible panel on index is set to true, and false for others
			this.panelDevice1.Visible = true;
			// Only the visibility changes; the panel keeps its current size and position, and none
			// of these handlers shows the other panels again.
			this.panelDevice2.Visible = false;
			this.panelDevice3.Visible = false;
			this.panelDevice4.Visible = false;
			this.panelDevice5.Visible = false;
			this.panelDevice6.Visible = false;
		}

		/// <summary>
		/// Zoom panel 2
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void panelDevice2_Click(object sender, EventArgs e)
		{
			// Visible panel on index is set to true, and false for others
			this.panelDevice1.Visible = false;
			// Shows panel 2 alone; panel sizes and positions stay as they are.
			this.panelDevice2.Visible = true;
			this.panelDevice3.Visible = false;
			this.panelDevice4.Visible = false;
			this.panelDevice5.Visible = false;
			this.panelDevice6.Visible = false;
		}

		/// <summary>
		/// Zoom panel 3
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void panelDevice3_Click(object sender, EventArgs e)
		{
			// Visible panel on index is set to true, and false for others
			this.panelDevice1.Visible = false;
			// Shows panel 3 alone; panel sizes and positions stay as they are.
			this.panelDevice2.Visible = false;
			this.panelDevice3.Visible = true;
			this.panelDevice4.Visible = false;
			this.panelDevice5.Visible = false;
			this.panelDevice6.Visible = false;
		}

		/// <summary>
		/// Zoom panel 4
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void panelDevice4_Click(object sender, EventArgs e)
		{
			// Visible panel on index is set to true, and false for others
			this.panelDevice1.Visible = false;
			// Shows panel 4 alone; panel sizes and positions stay as they are.
			this.panelDevice2.Visible = false;
			this.panelDevice3.Visible = false;
			this.panelDevice4.Visible = true;
			this.panelDevice5.Visible = false;
			this.panelDevice6.Visible = false;
		}

		/// <summary>
		/// Zoom panel 5
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void panelDevice5_Click(object sender, EventArgs e)
		{
			// Visible panel on index is set to true, and false for others
			this.panelDevice1.Visible = false;
			// Shows panel 5 alone; panel sizes and positions stay as they are.
			this.panelDevice2.Visible = false;
			this.panelDevice3.Visible = false;
			this.panelDevice4.Visible = false;
			this.panelDevice5.Visible = true;
			this.panelDevice6.Visible = false;
		}

		/// <summary>
		/// Zoom panel 6
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void panelDevice6_Click(object sender, EventArgs e)
		{
			// Visible panel on index is set to true, and false for others
			this.panelDevice1.Visible = false;
			// Shows panel 6 alone; panel sizes and positions stay as they are.
			this.panelDevice2.Visible = false;
			this.panelDevice3.Visible = false;
			this.panelDevice4.Visible = false;
			this.panelDevice5.Visible = false;
			this.panelDevice6.Visible = true;
		}
		#endregion
		#region Form Click
		/// <summary>
		/// Click on PDA screen
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void FormMultiConnection_Click(object sender, EventArgs e)
		{
			// Any tap on the form background rereads the power status and updates the battery
			// icon.
			RefreshBatteryLevel();
		}
		#endregion
	}
}
