/*
 * Whole-skeleton tracking state, with the same three values as the per-joint enum.
 */
namespace CYLAVEL.Kinect
{
	public enum NuiSkeletonTrackingState
	{
	    NotTracked = 0,
	    PositionInferred = 1,
	    PositionTracked = 2
	};
}
