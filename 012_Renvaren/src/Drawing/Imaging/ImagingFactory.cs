/*
 * The imaging factory of Windows CE (imaging.dll), which DrawHelper.LoadBitmap asks for an image
 * from a file or a buffer on that platform. COM calls go by vtable slot: the one slot before the
 * two called methods is kept as a placeholder, as IImage does.
 */
using System;
using System.Runtime.InteropServices;

namespace Renvaren.Drawing.Imaging
{
	[ComImport]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[Guid(Guids.IID_IImagingFactory)]
	internal interface IImagingFactory
	{
		int CreateImageFromStream();
		int CreateImageFromFile(string filename, out IImage image);
		int CreateImageFromBuffer(byte[] buffer, int size, BufferDisposalFlag disposalFlag, out IImage image);
	}
}
