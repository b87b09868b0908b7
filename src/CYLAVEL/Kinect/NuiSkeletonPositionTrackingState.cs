/*
 * Per-joint tracking state, ordered from not tracked through inferred to tracked.
 */
namespace CYLAVEL.Kinect
{
	public enum NuiSkeletonPositionTrackingState
	{
	    NotTracked = 0,
	    PositionInferred = 1,
	    PositionTracked = 2
	};
}
