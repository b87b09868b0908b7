/*
 * Image resolutions; Invalid is -1, so r80x60 starts counting at zero.
 */
namespace CYLAVEL.Kinect
{
	public enum NuiImageResolution
	{
	    Invalid = -1,
	    r80x60,
	    r320x240,
	    r640x480,
	    r1280x960
	};
}
