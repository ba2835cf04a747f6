/*
 * Grabs the full primary screen into a 24-bit bitmap, asks the operator for a target file, and
 * saves the image there as a BMP. The screen is copied with native GDI calls before the dialog
 * opens, so the capture shows the screen as it was before the dialog appeared. Free space on the
 * chosen folder's drive is checked before writing. Errors are logged and shown, and the wait
 * cursor on the parent form is hidden on every exit path.
 */
using System;
using System.IO;
using System.Collections;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using MyLoadSaveExplorer;
using MyMessageBox;

namespace Utility.ScreenShot
{
	public class ScreenShot
	{
		SELDAVIK.EASYMonitor.FormMain frmParent;
		MyLoadSaveExplorer.MyLoadSaveExplorer mExplorer;

		/// <summary>
		/// Only the first out value, the free bytes available to the caller, is used below.
		/// </summary>
		[DllImport("CoreDLL")]
		private static extern int GetDiskFreeSpaceEx(
			string DirectoryName,
			out ulong lpFreeBytesAvailableToCaller,
			out ulong lpTotalNumberOfBytes,
			out ulong lpTotalNumberOfFreeBytes
			);

		[DllImport("coredll.dll")]
		private static extern int BitBlt(IntPtr hdcDest, int nXDest, int nYDest, int nWidth, int nHeight, IntPtr hdcSrc, int nXSrc, int nYSrc, RasterOperation rasterOperation);

		/// <summary>
		/// Passing a zero window handle returns the device context of the whole screen, which must
		/// later be released with ReleaseDC using the same zero handle.
		/// </summary>
		[DllImport("coredll.dll")]
		static extern IntPtr GetDC(IntPtr hwnd);

		[DllImport("coredll.dll")]
		static extern int ReleaseDC(IntPtr hwnd, IntPtr hdc);

		enum RasterOperation : uint
		{
			SRC_COPY = 0x00CC0020
		}

		public ScreenShot() {}

		public void Snapshot(string FileName)
		{
			DirectoryInfo d = new System.IO.DirectoryInfo(@"\");
			DirectoryInfo[] dis = d.GetDirectories();
			const int MAX_COUNT = 3;
			ArrayList dirs = new ArrayList();

			try
			{
				int count;
				int i;

				for(count = 0, i = 0 ; (i < dis.Length && count < MAX_COUNT); i ++)
				{
					if((dis[i].Attributes & System.IO.FileAttributes.Temporary) != 0 && dis[i].FullName != "\\Network" && dis[i].Name != "Flash Disk" && dis[i].Name != "Flash Disk1")
					{
						dirs.Add(dis[i].Name);
					}
				}
				string sPath = FileName;

				Rectangle bounds = Screen.PrimaryScreen.Bounds;  // our image size

				// get the desktop directory to pass to GetDC - this gives us 
				// access to the entire desktop device context
				IntPtr desktopDC = ScreenShot.GetDC(IntPtr.Zero);

				// create our bitmap
				Bitmap bitmap;
				// 24 bits per pixel: libgdiplus (Mono) makes no Graphics on a 16-bit RGB565 bitmap.
				bitmap = new Bitmap(bounds.Width, bounds.Height, PixelFormat.Format24bppRgb); // position defaults to 0
				// create the Graphics to we can use bitmap.Graphisc.GetHdc 
				using (Graphics gBitmap = System.Drawing.Graphics.FromImage(bitmap))
				{
					// get the device context of the graphics used by the bitmap - this
					// means that the bitmap is the target for any operations
					IntPtr bitmapHdc = gBitmap.GetHdc();

					// do the blit from the desktopDc into the bitmapHdc
					ScreenShot.BitBlt(bitmapHdc, 0, 0, bounds.Width, bounds.Height, desktopDC, 0, 0, RasterOperation.SRC_COPY);

					// release our hold on the HDC
					gBitmap.ReleaseHdc(bitmapHdc);
				}

				// create dalog
				MyLoadSaveExplorer.MyLoadSaveExplorer d2 = new MyLoadSaveExplorer.MyLoadSaveExplorer(false , sPath, "bmp", null);
				if(d2.ShowDialog() == DialogResult.OK)
				{
					if(frmParent != null)
					{
						frmParent.mWaitCursor.Show();
						frmParent.mWaitCursor.Refresh();
					}

					// check for valid file name and path
						ulong dummy;
						ulong iMemory;
						ulong totalMem;
						// Keeps everything up to and including the last backslash, so "\Storage
						// Card\shot.bmp" becomes "\Storage Card\".
						string sWorkPath = d2.SelectedFileWithPath.Substring(0, d2.SelectedFileWithPath.LastIndexOf(@"\") + 1);

						// The return value is not checked, so the next test relies only on
						// iMemory.
						GetDiskFreeSpaceEx(sWorkPath, out iMemory, out totalMem, out dummy);

					// The limit is 5,000,000 bytes; with 3,000,000 bytes free, the else branch
					// reports that figure instead of saving.
					if(iMemory > 5000000)
					{			// Save the graphics (as bitmap)
						try
						{
							// the full path, in this host's form: libgdiplus opens the name as it is given
							bitmap.Save(Path.GetFullPath(d2.SelectedFileWithPath), ImageFormat.Bmp);
						}
						catch(Exception se)
						{
							MyMessageBox.MyMessageBox.ShowBox(se.Message, false, Color.Maroon);
						}
					}
					else
					{
						MyMessageBox.MyMessageBox.ShowBox(
							"No available space for writing the file, only : " + iMemory.ToString()+ " bytes", "No free space available !!!");
					}

					// The screen context is released once the dialog has closed, on both the save
					// and the cancel branch.
					ScreenShot.ReleaseDC(IntPtr.Zero, desktopDC);
				}
				else
				{
					ScreenShot.ReleaseDC(IntPtr.Zero, desktopDC);
				}
				d2.Dispose();
				bitmap.Dispose();
			}
			catch(Exception tt)
			{
				MyLogging.MyLogging.LogMyState(tt, "Snapshot", "Snapshot()");
				MyMessageBox.MyMessageBox.ShowBox(tt.Message + " Snapshot()", false, Color.Maroon);
			}
			finally
			{
				// Runs after success, cancel or a caught exception, so the wait cursor shown above
				// never stays visible.
				if(frmParent != null)
				{
					frmParent.mWaitCursor.Hide();
					frmParent.mWaitCursor.Refresh();
				}
			}
		}
	}
}
