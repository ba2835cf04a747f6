/*
 * Drives a screen that watches up to six devices and lets the user open one detailed results form
 * at a time for a chosen device. All six zoom handlers follow the same path: they read settings,
 * check that device's connection, and then either raise the single shared form held in
 * mDlgResults1 or build a new FormMain for that device. Before showing a new form they stop
 * timerUpdateDevice. AllowOfflineMode decides from the six connection states whether the first
 * zoom button is usable. Closing, whether by the user or through the close flag checked on paint,
 * shows the taskbar again, stops the update timer and disconnects every device.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using System.Runtime.InteropServices;
using OpenNETCF.WindowsCE;
using CompactFramework.Utilities.Localization;

using SELDAVIK.Communication;
using SELDAVIK.MP85AToolkit;
using MyLogging;
using MyMessageBox;

namespace SELDAVIK.EASYMonitor
{
  /// <summary>
  /// Impplements Connection for multi device connection
  /// </summary>
  public partial class FormMultiConnection : System.Windows.Forms.Form
  {
    public static readonly Guid ClsidKeyboard = new Guid("42429667-ae04-11d0-a4f8-00aa00a749b9");

    #region Button event
    /// <summary>
    /// Opens or raises the results view for device 1. Unlike the other five handlers, it has no
    /// connection requirement, so the first button also works when nothing is connected.
    /// </summary>
    private void btn1Zoom_Click(object sender, System.EventArgs e)
    {
      clControlXML controlXml = new clControlXML();
      clControlFunction controlFunction = new clControlFunction();
      controlXml.LoadSetting("", ref controlFunction);

      try
      {
        // This test holds whether the device is connected or not, so the branch below always runs
        // for device 1.
        if (this.mDevice1.IsConnected || !this.mDevice1.IsConnected)
        {
          // All six zoom buttons share this one field, so only one results form exists at a time.
          // If a form for another device is already held here, that form is raised and no new one
          // is made for device 1.
          if (this.mDlgResults1 != null)
          {
            // If BringToFront throws, the held form is treated as unusable and the catch builds a
            // fresh FormMain in its place.
            try
            {
              this.mDlgResults1.BringToFront();
            }
            catch
            {
              this.mDlgResults1 = new FormMain(mDevice1, this, null, false, false);
              // The multi-device update timer is stopped before the detail view appears, so this
              // screen stops refreshing while that view is shown.
              timerUpdateDevice.Enabled = false;
              this.mDlgResults1.Show();
            }
          }
          else
          {
            this.mDlgResults1 = new FormMain(mDevice1, this, null, false, false);
            timerUpdateDevice.Enabled = false;
            this.mDlgResults1.Show();
          }
        }
      }
      catch (Exception ex)
      {
        // Any failure is logged under the handler name and shown to the user in a maroon message
        // box. The handler never rethrows.
        MyLogging.MyLogging.LogMyState(ex, this.Name, "btn1Zoom_Click()");
        MyMessageBox.MyMessageBox.ShowBox(ex.Message, "btn1Zoom_Click()", false, Color.Maroon);
      }
    }
    /// <summary>
    /// Follows the same steps as btn1Zoom_Click, but only when device 2 is connected. With device 2
    /// offline, the click does nothing.
    /// </summary>
    private void btn2Zoom_Click(object sender, System.EventArgs e)
    {
      clControlXML controlXml = new clControlXML();
      clControlFunction controlFunction = new clControlFunction();
      controlXml.LoadSetting("", ref controlFunction);

      try
      {
        if (this.mDevice2.IsConnected)
        {
          // This checks the shared mDlgResults1 slot, so an open view for any device is brought
          // forward instead of a new one for device 2.
          if (this.mDlgResults1 != null)
          {
            try
            {
              this.mDlgResults1.BringToFront();
            }
            catch
            {
              this.mDlgResults1 = new FormMain(mDevice2, this, null, false, false);
              timerUpdateDevice.Enabled = false;
              this.mDlgResults1.Show();
            }
          }
          else
          {
            this.mDlgResults1 = new FormMain(mDevice2, this, null, false, false);
            timerUpdateDevice.Enabled = false;
            this.mDlgResults1.Show();
          }
        }
      }
      catch (Exception ex)
      {
        MyLogging.MyLogging.LogMyState(ex, this.Name, "btn2Zoom_Click()");
        MyMessageBox.MyMessageBox.ShowBox(ex.Message, "btn2Zoom_Click()", false, Color.Maroon);
      }
    }
    /// <summary>
    /// Follows the same pattern for device 3: it needs a live connection and reuses the shared
    /// results slot.
    /// </summary>
    private void btn3Zoom_Click(object sender, System.EventArgs e)
    {
      clControlXML controlXml = new clControlXML();
      clControlFunction controlFunction = new clControlFunction();
      controlXml.LoadSetting("", ref controlFunction);

      try
      {
        if (this.mDevice3.IsConnected)
        {
          if (this.mDlgResults1 != null)
          {
            try
            {
              mDlgResults1.BringToFront();
            }
            catch
            {
              this.mDlgResults1 = new FormMain(this.mDevice3, this, null, false, false);
              timerUpdateDevice.Enabled = false;
              this.mDlgResults1.Show();
            }
          }
          else
          {
            this.mDlgResults1 = new FormMain(this.mDevice3, this, null, false, false);
            timerUpdateDevice.Enabled = false;
            this.mDlgResults1.Show();
          }
        }
      }
      catch (Exception ex)
      {
        MyLogging.MyLogging.LogMyState(ex, this.Name, "btn3Zoom_Click()");
        MyMessageBox.MyMessageBox.ShowBox(ex.Message, "btn3Zoom_Click()", false, Color.Maroon);

      }
    }
    /// <summary>
    /// Follows the same pattern for device 4: it needs a live connection and reuses the shared
    /// results slot.
    /// </summary>
    private void btn4Zoom_Click(object sender, System.EventArgs e)
    {
      clControlXML controlXml = new clControlXML();
      clControlFunction controlFunction = new clControlFunction();
      controlXml.LoadSetting("", ref controlFunction);

      try
      {
        if (this.mDevice4.IsConnected)
        {
          if (this.mDlgResults1 != null)
          {
            try
            {
              this.mDlgResults1.BringToFront();
            }
            catch
            {
              this.mDlgResults1 = new FormMain(mDevice4, this, null, false, false);
              timerUpdateDevice.Enabled = false;
              this.mDlgResults1.Show();
            }
          }
          else
          {
            this.mDlgResults1 = new FormMain(mDevice4, this, null, false, false);
            timerUpdateDevice.Enabled = false;
            this.mDlgResults1.Show();
          }
        }
      }
      catch (Exception ex)
      {
        MyLogging.MyLogging.LogMyState(ex, this.Name, "btn4Zoom_Click()");
        MyMessageBox.MyMessageBox.ShowBox(ex.Message, "btn4Zoom_Click()", false, Color.Maroon);
      }
    }
    /// <summary>
    /// Follows the same pattern for device 5: it needs a live connection and reuses the shared
    /// results slot.
    /// </summary>
    private void btn5Zoom_Click(object sender, System.EventArgs e)
    {
      clControlXML controlXml = new clControlXML();
      clControlFunction controlFunction = new clControlFunction();
      controlXml.LoadSetting("", ref controlFunction);

      try
      {
        if (this.mDevice5.IsConnected)
        {
          if (this.mDlgResults1 != null)
          {
            try
            {
              this.mDlgResults1.BringToFront();
            }
            catch
            {
              this.mDlgResults1 = new FormMain(mDevice5, this, null, false, false);
              timerUpdateDevice.Enabled = false;
              this.mDlgResults1.Show();
            }
          }
          else
          {
            this.mDlgResults1 = new FormMain(mDevice5, this, null, false, false);
            timerUpdateDevice.Enabled = false;
            this.mDlgResults1.Show();
          }
        }
      }
      catch (Exception ex)
      {
        MyLogging.MyLogging.LogMyState(ex, this.Name, "btn5Zoom_Click()");
        MyMessageBox.MyMessageBox.ShowBox(ex.Message, "btn5Zoom_Click()", false, Color.Maroon);
      }
    }
    /// <summary>
    /// Follows the same pattern for device 6: it needs a live connection and reuses the shared
    /// results slot.
    /// </summary>
    private void btn6Zoom_Click(object sender, System.EventArgs e)
    {
      clControlXML controlXml = new clControlXML();
      clControlFunction controlFunction = new clControlFunction();
      controlXml.LoadSetting("", ref controlFunction);

      try
      {
        if (this.mDevice6.IsConnected)
        {
          if (this.mDlgResults1 != null)
          {
            try
            {
              this.mDlgResults1.BringToFront();
            }
            catch
            {
              this.mDlgResults1 = new FormMain(mDevice6, this, null, false, false);
              timerUpdateDevice.Enabled = false;
              this.mDlgResults1.Show();
            }
          }
          else
          {
            this.mDlgResults1 = new FormMain(mDevice6, this, null, false, false);
            timerUpdateDevice.Enabled = false;
            this.mDlgResults1.Show();
          }
        }
      }
      catch (Exception ex)
      {
        MyLogging.MyLogging.LogMyState(ex, this.Name, "btn6Zoom_Click()");
        MyMessageBox.MyMessageBox.ShowBox(ex.Message, "btn6Zoom_Click()", false, Color.Maroon);
      }
    }
    #endregion Button Events

    #region Form Close event
    /// <summary>
    /// Runs on every close, including the one started from the paint handler, and undoes the
    /// effects this screen has outside itself.
    /// </summary>
    private void FormMultiConnection_Closing(object sender, CancelEventArgs e)
    {
      // taskbar hide 해제
      hTaskBar = FindWindow("HHTaskBar", string.Empty);

      // Makes the taskbar window found above visible again.
      ShowWindow(hTaskBar, SW_SHOW);

      // The update timer is stopped before any device disconnects, so no tick runs against a
      // device that is being disconnected.
      this.timerUpdateDevice.Enabled = false;

      // All six devices are disconnected unconditionally, whatever their current state.
      mDevice1.Disconnect();
      mDevice2.Disconnect();
      mDevice3.Disconnect();
      mDevice4.Disconnect();
      mDevice5.Disconnect();
      mDevice6.Disconnect();
    }
    #endregion Form Close event

    #region Splash 이미지 표시 Timer
    /// <summary>
    /// Acts as a one-shot timer. It disables itself first so the splash form is closed and disposed
    /// only once, then drops the reference.
    /// </summary>
    private void TimerSplashScreen_Tick(object sender, System.EventArgs e)
    {
      TimerSplashScreen.Enabled = false;

      this.mDlgSplashScreenMulti.Close();
      this.mDlgSplashScreenMulti.Dispose();
      this.mDlgSplashScreenMulti = null;
    }
    #endregion Splash 이미지 표시 Timer

    /// <summary>
    /// Sets the first zoom button from the six connection states. For example, with only devices 1
    /// and 3 connected, the second branch runs and the button is enabled with the zoom caption.
    /// With device 1 off and device 2 on, the button is disabled.
    /// </summary>
    private void AllowOfflineMode()
    {
      // With no device connected, the first button stays usable and is relabeled, which gives the
      // way into offline use.
      if (mDevice1.IsConnected == false && 
        this.mDevice2.IsConnected == false &&
        this.mDevice3.IsConnected == false && 
        this.mDevice4.IsConnected == false &&
        this.mDevice5.IsConnected == false && 
        this.mDevice6.IsConnected == false)
      {
        btn1Zoom.Enabled = true;
        btn1Zoom.Text = ResourceManager.Instance.GetString("Offline");
        return;
      }
      else if (mDevice1.IsConnected == false || 
        this.mDevice2.IsConnected == false ||
        this.mDevice3.IsConnected == false || 
        this.mDevice4.IsConnected == false ||
        this.mDevice5.IsConnected == false || 
        this.mDevice6.IsConnected == false)
      {
        // Reached only when at least one device is connected and at least one is not. If all six
        // are connected, neither branch runs and the button keeps its current state and caption.
        if (mDevice1.IsConnected == true)
        {
          btn1Zoom.Enabled = true;
          btn1Zoom.Text = ResourceManager.Instance.GetString("btnZoomMulti");
        }
        else
        {
          btn1Zoom.Enabled = false;
          btn1Zoom.Text = ResourceManager.Instance.GetString("btnZoomMulti");
        }
      }
    }

    /// <summary>
    /// Closing is deferred to painting. Once mPleaseCloseSoftwareMulti is set, the next repaint
    /// closes the form, which runs the Closing handler above.
    /// </summary>
    private void FormMultiConnection_Paint(object sender, PaintEventArgs e)
    {
      if (this.mPleaseCloseSoftwareMulti == true)
      {
        this.Close();
      }
    }

    private void FormMultiConnection_KeyDown(object sender, KeyEventArgs e)
    {
      // Ctrl+E saves a bitmap named after the form's Name. For example, a Name of Form1 gives
      // Form1.bmp, so each new shot replaces the previous file of that name.
      if (e.Control == true && e.KeyCode == Keys.E)
      {
        Utility.ScreenShot.ScreenShot shot = new Utility.ScreenShot.ScreenShot();

        shot.Snapshot(this.Name.ToString() + ".bmp");
      }
    }

    private void btnConnect_Click(object sender, EventArgs e)
    {

    }

  }
}
