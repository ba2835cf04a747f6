/*
 * Interop declarations for a COM image object. They cover a set of values naming how a pixel
 * buffer is to be released, and an IUnknown-based interface whose methods return int status codes,
 * with ImageInfo and RECT passed as out or ref structures.
 */
using System;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Renvaren.Drawing.Imaging;

namespace Renvaren.Drawing.Imaging
{
	internal enum BufferDisposalFlag
	{
		BufferDisposalFlagNone          = 0x00000000,
		BufferDisposalFlagGlobalFree    = 0x00000001,
		BufferDisposalFlagCoTaskMemFree = 0x00000002,
		BufferDisposalFlagUnmapView     = 0x00000003
	}

	/// <summary>
	/// COM calls go by vtable slot, so the methods must stay in this order; reordering or removing
	/// one shifts every later call.
	/// </summary>
	[ComImport]
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[Guid("327ABDA9-072B-11D3-9D7B-0000F81EF32E")]
	internal interface IImage
	{
		int GetPhysicalDimension();
		int GetImageInfo(out ImageInfo imageInfo);
		int SetImageFlags(uint flags);
		int Draw(IntPtr hdc, ref RECT dstRect, IntPtr srcRect);
		int PushIntoSink();
		int GetThumbnail(uint thumbWidth, uint thumbHeight, out IImage thumbImage);
	}

}
