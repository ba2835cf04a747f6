namespace Renvaren.Drawing.Imaging
{
    //For item details, see Microsoft Windows Mobile SDK, Application Development/Audio-Video Development (IT)/Imaging (ITIC) section.

    class Guids
    {
        internal const string CLSID_IImagingFactory = "327ABDA8-072B-11D3-9D7B-0000F81EF32E";
		internal const string IID_IImagingFactory = "327ABDA7-072B-11D3-9D7B-0000F81EF32E";
		internal const string IID_IImage = "327ABDA9-072B-11D3-9D7B-0000F81EF32E";
    }
}
