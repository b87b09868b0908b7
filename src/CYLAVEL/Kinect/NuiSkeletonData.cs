namespace CYLAVEL.Kinect
{
	/// <summary>
	/// One skeleton slot. A default value has null arrays and reads as not tracked.
	/// </summary>
	public struct NuiSkeletonData
	{
	    public NuiSkeletonTrackingState eTrackingState;
	    public Vector4 Position;
	    public Vector4[] SkeletonPositions;
	    public NuiSkeletonPositionTrackingState[] eSkeletonPositionTrackingState;
	};
}
