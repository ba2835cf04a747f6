/*
 * Handles keyboard editing and calibration-mode switching for the amplifier setup form, which is a
 * partial class. The KeyDown handler rewrites a value field's text itself for backspace, delete
 * and paste, and the two KeyPress handlers filter typed characters. All three set ValueHasChanged,
 * which the X and Y mode buttons read so they can ask before leaving pending edits. Each mode
 * button switches its axis between the two-point layout and the manual layout, and unless the
 * parent form is offline it pushes the change through UpdateCalibX or UpdateCalibY. Help opens a
 * page chosen by the selected tab, and Ctrl+E saves a screenshot named after the form.
 */
using System ;
using System.Drawing ;
using System.Windows.Forms ;
using System.Data ;
using System.Globalization ;
using MyMessageBox ;
using CompactFramework.Utilities.Localization ;
using SELDAVIK.Communication ;
using OpenNETCF.Net ;

namespace SELDAVIK.EASYMonitor
{
	public partial class FormAmplifier : System.Windows.Forms.Form
	{
#pragma warning disable 1591

		#region Functions
		/// <summary>
		/// Edits the text directly instead of leaving it to the control. The form is marked changed
		/// before any edit is made, so a key that changes nothing still counts as a change.
		/// </summary>
		private void textBox_KeyDown(object sender, KeyEventArgs e)
		{
			TextBox tb = (TextBox) sender;

			if (e.KeyCode == Keys.Back && tb.Text.Length>0)
			{
				ValueHasChanged = true ;
				// With a selection, backspace removes the selected span. For example, "12345" with
				// SelectionStart 1 and SelectionLength 2 becomes "1" + "45" = "145", and the caret
				// goes back to 1.
				if(tb.SelectionLength>0)
				{
					int temp = tb.SelectionStart;
					tb.Text = tb.Text.Substring(0, tb.SelectionStart) + tb.Text.Substring(tb.SelectionStart+tb.SelectionLength );
					if(tb.Text.Length>0)
						tb.SelectionStart = temp ;
				}
				else if(tb.SelectionStart>0)
				{
					int temp = tb.SelectionStart;
					// Without a selection, the character before the caret is dropped. For example,
					// "1234" with the caret at 3 becomes "12" + "4" = "124", and the caret moves
					// to 2.
					if (tb.SelectionStart == tb.Text.Length)
						tb.Text = tb.Text.Substring(0, tb.Text.Length - 1);
					else
						tb.Text = tb.Text.Substring(0, tb.SelectionStart-1) + tb.Text.Substring(tb.SelectionStart + tb.SelectionLength);
					if(tb.Text.Length>0)
						tb.SelectionStart =temp-1 ;
				}
			}
			else if(e.KeyCode == Keys.Delete && tb.Text.Length > 0)
			{
				ValueHasChanged = true ;
				// At the end of the text, Delete removes the last character only while Shift is
				// held.
				if (tb.SelectionStart == tb.Text.Length)
				{
					if (e.Shift)
						tb.Text = tb.Text.Substring(0, tb.Text.Length - 1);
				}
				else
				{
					int temp = tb.SelectionStart;
					if (tb.SelectionLength != 0)
						tb.Text = tb.Text.Substring(0, tb.SelectionStart) + tb.Text.Substring(tb.SelectionStart + tb.SelectionLength);
					else 
					{
						if (!e.Control)
							tb.Text = tb.Text.Substring( 0, tb.SelectionStart) + tb.Text.Substring( tb.SelectionStart + 1 );
					}
					tb.SelectionStart = temp;
				}
				// Done here: the control itself must not delete a second character.
				e.Handled = true;
			}
			else if ((e.Shift && e.KeyCode == Keys.Insert) || (e.Control && e.KeyCode == Keys.V)) 
			{ 
				ValueHasChanged = true ;
				// Paste accepts only string data from the clipboard and ignores anything else,
				// although the form has already been marked changed.
				IDataObject iData = Clipboard.GetDataObject(); 

				if (iData != null && iData.GetDataPresent(string.Empty.GetType())) 
				{ 
					string strInsert = iData.GetData(string.Empty.GetType()).ToString() ; 
					bool	bInteger = false;

					// Cuts the pasted text at the first control character that follows a printable
					// one, so a trailing line break after a value is dropped. For example,
					// "12\r\n" reaches '\r' at index 2 after two digits and is cut to "12".
					for(int i= 0; i< strInsert.Length; i++)
					{
						if(Char.IsControl(strInsert, i))
						{
							if(bInteger)
							{
								strInsert = strInsert.Substring(0, i);
								break;
							}
						}

						if(!Char.IsControl(strInsert, i))
						{
							if(!bInteger)
								bInteger = true;
						}
					}

					// The pasted text replaces the current selection, or is inserted at the caret
					// when nothing is selected. The caret position is not set afterwards.
					tb.Text = tb.Text.Substring(0, tb.SelectionStart) + strInsert + tb.Text.Substring(tb.SelectionStart + tb.SelectionLength); 
				} 
			} 
		}
		/// <summary>
		/// Lets digits, the culture's decimal separator and the negative sign through, and
		/// these mark the form changed. A space gets through only when allowSpace is set, and it
		/// does not mark a change. Setting Handled swallows every other character.
		/// </summary>
		private void labelWindowName_KeyPress(object sender, KeyPressEventArgs e)
		{
			TextBox				temp = (TextBox)sender;
			NumberFormatInfo	numberFormatInfo = CultureInfo.CurrentCulture.NumberFormat ;
			string				keyInput = e.KeyChar.ToString();
			string				decimalSeparator = numberFormatInfo.NumberDecimalSeparator;
			string				groupSeperator = numberFormatInfo.NumberGroupSeparator;
			string				negativeSign = numberFormatInfo.NegativeSign;
	
			if (Char.IsDigit(e.KeyChar)) 
				ValueHasChanged = true ;
			else if(keyInput.Equals(decimalSeparator) ||keyInput.Equals(negativeSign))
				ValueHasChanged = true ;	
			else if((allowSpace && e.KeyChar==' ')==false )
				e.Handled = true;
			
			// Enter and Escape are control characters, so the filter above swallows them, but they
			// still hide the on-screen keyboard.
			if(e.KeyChar =='\r')
				keyboardPro1.Show(false) ;

			if(e.KeyChar == 27)
				keyboardPro1.Show(false) ;
		}
		/// <summary>
		/// Filter for fields that take text rather than numbers. Digits, letters and spaces get
		/// through, while separators and signs are rejected. A space does not mark a change.
		/// </summary>
		private void labelWindowName_KeyPress_WithChar(object sender, KeyPressEventArgs e)
		{
			TextBox				temp = (TextBox)sender;
			NumberFormatInfo	numberFormatInfo = CultureInfo.CurrentCulture.NumberFormat ;
			string				keyInput = e.KeyChar.ToString();
			string				decimalSeparator = numberFormatInfo.NumberDecimalSeparator;
			string				groupSeperator = numberFormatInfo.NumberGroupSeparator;
			string				negativeSign = numberFormatInfo.NegativeSign;
	
			if (Char.IsDigit(e.KeyChar)) 
				ValueHasChanged = true ;
			else if(Char.IsLetter(e.KeyChar)) 
				ValueHasChanged = true ;	
			else if( e.KeyChar!=' ')
				e.Handled = true;
			
			if(e.KeyChar =='\r')
				keyboardPro1.Show(false) ;

			if(e.KeyChar == 27)
				keyboardPro1.Show(false) ;		
		}
		
		private void buttonCalibModeX_Click(object sender, System.EventArgs e)
		{
			// ShowBox returning "1" counts as consent. Any other answer leaves the mode and the
			// labels unchanged.
			bool					bOK = false;
			
			try
			{
				this.keyboardPro1.Show(false) ;
				if(ValueHasChanged==true)
				{
					if(MyMessageBox.MyMessageBox.ShowBox(ResourceManager.Instance.GetString("MSGValueHasChangedText"), ResourceManager.Instance.GetString("MSGValueHasChangedTitle"))=="1")
						bOK = true ;
				}
				else
					bOK = true ;

				if(bOK==true)
				{
					// The finally block hides the wait cursor again, whether the switch succeeds,
					// throws or is declined.
					this.frmParent.mWaitCursor.Show();
					this.frmParent.mWaitCursor.Refresh();

					// Two-point mode shows both capture buttons and hides the secondary labels.
					// Manual mode does the reverse and loads the manual texts into all four
					// labels.
					if(!CalibMethodeX_2points)
					{
						CalibMethodeX_2points=true;
						this.labelPoint1X.Text = ResourceManager.Instance.GetString("labelPoint1_2points");
						this.labelPoint1Xb.Visible = false;
						this.buttonCalibrationXpoint1.Visible = true;
						this.labelPoint2X.Text = ResourceManager.Instance.GetString("labelPoint2_2points");
						this.labelPoint2Xb.Visible = false;
						this.buttonCalibrationXpoint2.Visible = true;
						this.buttonCalibModeX.Text = ResourceManager.Instance.GetString("buttonCalibModePoints");

					}
					else
					{
						CalibMethodeX_2points=false;
						this.buttonCalibrationXpoint1.Visible = false;
						this.buttonCalibrationXpoint2.Visible = false;
						this.labelPoint1Xb.Visible = true;
						this.labelPoint2Xb.Visible = true;
						this.labelPoint1X.Text = ResourceManager.Instance.GetString("labelPoint1_Manual");
						
						this.labelPoint1Xb.Text = ResourceManager.Instance.GetString("labelPoint1_b_Manual");
						this.labelPoint2X.Text = ResourceManager.Instance.GetString("labelPoint2_Manual");
						this.labelPoint2Xb.Text = ResourceManager.Instance.GetString("labelPoint2_b_Manual");
						this.buttonCalibModeX.Text = ResourceManager.Instance.GetString("buttonCalibModeManual");
					}

					// When offline, only the layout and CalibMethodeX_2points change, and nothing
					// is sent to the device.
					if(!frmParent.OfflineMode)
						this.UpdateCalibX();
				}
			}
			catch(System.Exception ex)
			{
				// Errors are logged and shown instead of rethrown. If UpdateCalibX throws,
				// CalibMethodeX_2points and the layout have already been switched.
				MyLogging.MyLogging.LogMyState( ex, this.Name, "buttonCalibModeX_Click()");
				MyMessageBox.MyMessageBox.ShowBox(ex.Message, "buttonCalibModeX_Click()", false, Color.Maroon);
			}
			finally
			{
				this.frmParent.mWaitCursor.Hide();
				this.frmParent.mWaitCursor.Refresh();
			}
		}
		
		/// <summary>
		/// Same steps as the X handler for the Y axis, using CalibMethodeY_2points and
		/// UpdateCalibY. Keep both handlers in step when changing either one.
		/// </summary>
		private void buttonCalibModeY_Click(object sender, System.EventArgs e)
		{
			bool bOK = false;
			
			try
			{
				this.keyboardPro1.Show(false) ;
				if(ValueHasChanged==true)
				{
					if(MyMessageBox.MyMessageBox.ShowBox(ResourceManager.Instance.GetString("MSGValueHasChangedText"), ResourceManager.Instance.GetString("MSGValueHasChangedTitle"))=="1")
						bOK = true ;
				}
				else
					bOK = true ;

				if(bOK==true)
				{
					this.frmParent.mWaitCursor.Show();
					this.frmParent.mWaitCursor.Refresh();

					if(!CalibMethodeY_2points)
					{
						CalibMethodeY_2points=true;
						this.labelPoint1Y.Text = ResourceManager.Instance.GetString("labelPoint1_2points");
						this.labelPoint1Yb.Visible = false;
						this.buttonCalibrationYpoint1.Visible = true;
						this.labelPoint2Y.Text = ResourceManager.Instance.GetString("labelPoint2_2points");
						this.labelPoint2Yb.Visible = false;
						this.buttonCalibrationYpoint2.Visible = true;
						this.buttonCalibModeY.Text = ResourceManager.Instance.GetString("buttonCalibModePoints");
					}
					else
					{
						CalibMethodeY_2points=false;
						this.buttonCalibrationYpoint1.Visible = false;
						this.buttonCalibrationYpoint2.Visible = false;
						this.labelPoint1Yb.Visible = true;
						this.labelPoint2Yb.Visible = true;
						this.labelPoint1Y.Text = ResourceManager.Instance.GetString("labelPoint1_Manual");
						this.labelPoint1Yb.Text = ResourceManager.Instance.GetString("labelPoint1_b_Manual");
						this.labelPoint2Y.Text = ResourceManager.Instance.GetString("labelPoint2_Manual");
						this.labelPoint2Yb.Text = ResourceManager.Instance.GetString("labelPoint2_b_Manual");
						this.buttonCalibModeY.Text = ResourceManager.Instance.GetString("buttonCalibModeManual");
					}

					if(!frmParent.OfflineMode)
						this.UpdateCalibY();
				}
			}
			catch(System.Exception ex)
			{
				MyLogging.MyLogging.LogMyState( ex, this.Name, "buttonCalibModeY_Click()");
				MyMessageBox.MyMessageBox.ShowBox(ex.Message, "buttonCalibModeY_Click()", false, Color.Maroon);
			}
			finally
			{
				this.frmParent.mWaitCursor.Hide();
				this.frmParent.mWaitCursor.Refresh();
			}
		}

		/// <summary>
		/// Ctrl+E saves a snapshot to a file named with the form's Name plus ".bmp". Enter hides
		/// the on-screen keyboard.
		/// </summary>
		private void FormCalibration_KeyDown(object sender, KeyEventArgs e)
		{
			if(e.Control && e.KeyCode == Keys.E)
			{
				Utility.ScreenShot.ScreenShot cScreen = new Utility.ScreenShot.ScreenShot();
				cScreen.Snapshot(this.Name.ToString ()+".bmp");
			}

			if (e.KeyValue == Convert.ToInt32(Keys.Enter))
				this.keyboardPro1.Show(false);
		}

		private void buttonHelp_Click(object sender, System.EventArgs e)
		{
			try
			{
				this.Enabled = false;
				this.keyboardPro1.Show(false);

				// Tabs 0 and 1 share the help page Name + "1", tab 2 uses Name + "2", and any
				// other tab uses the bare Name.
				if(this.tabControl1.SelectedIndex == 0 ||this.tabControl1.SelectedIndex == 1)
					mDlgHelp = new FormHelp(this.Name + "1", this, this.frmParent);
				else if(this.tabControl1.SelectedIndex == 2)
					mDlgHelp = new FormHelp(this.Name + "2", this, this.frmParent);
				else
					mDlgHelp = new FormHelp(this.Name , this, this.frmParent);

				mDlgHelp.Show();
				this.Enabled = true;
			}
			catch(System.Exception ex)
			{
				MyLogging.MyLogging.LogMyState( ex, this.Name, "buttonHelp_Click()");
				MyMessageBox.MyMessageBox.ShowBox(ex.Message, "buttonHelp_Click()", false, Color.Maroon);
			}
			finally
			{
				// Re-enables the form even when creating or showing the help form throws, because
				// the form was disabled at the start of the try block.
				this.Enabled = true;
			}
		}

		private void btnConnect_Click(object sender, System.EventArgs e)
		{		
		}

	#endregion
	#region IDisposable Members

		/// <summary>
		/// Disposes the designer components only on explicit disposal, then always passes the call
		/// on to the base form.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					{
						components.Dispose();
					}
			}
			base.Dispose( disposing );
		}

#pragma warning restore 1591

	#endregion
	}
}
