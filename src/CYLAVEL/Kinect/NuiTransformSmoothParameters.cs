/*
 * Five smoothing settings as plain floats, all zero in a default struct.
 */
namespace CYLAVEL.Kinect
{
	public struct NuiTransformSmoothParameters
	{
	    public float Smoothing;
	    public float Correction;
	    public float Prediction;
	    public float JitterRadius;
	    public float MaxDeviationRadius;
	};
}
