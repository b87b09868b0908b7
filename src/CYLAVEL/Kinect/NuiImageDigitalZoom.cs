/*
 * Declares one zoom value, z1X, the only choice this enum offers.
 */
namespace CYLAVEL.Kinect
{
	public enum NuiImageDigitalZoom
	{
	    z1X
	};
}
