using System.Drawing;
using System.Runtime.CompilerServices;
using Renvaren.Drawing;
#if FF_X3
using Renvaren.Xml;
#else
#endif

namespace Renvaren.UIElements.Internals
{
	internal enum CacheItemType : byte
	{
		Undefined	= 0x00,
		Bitmap		= 0x01,
		CornerRegion = 0x02,
		CornerBitmap = 0x04,

		TriangleLeft = 0x11,
		TriangleRight = 0x21,
		TriangleUp = 0x41,
		TriangleDown = 0x81,
	}
}
