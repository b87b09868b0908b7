namespace CYLAVEL.Kinect
{
	/// <summary>
	/// The sensor's six skeleton slots and its floor plane. The copy constructor copies the arrays,
	/// so changing one frame's joints leaves the other's alone.
	/// </summary>
	public struct NuiSkeletonFrame
	{
	    public NuiSkeletonData[] SkeletonData;
	    public Vector4 vFloorClipPlane;

	    public NuiSkeletonFrame(NuiSkeletonFrame other)
	    {
	        vFloorClipPlane = other.vFloorClipPlane;
	        SkeletonData = null;
	        if (other.SkeletonData == null)
	        {
	            return;
	        }
	        SkeletonData = (NuiSkeletonData[])other.SkeletonData.Clone();
	        for (int i = 0; i < SkeletonData.Length; ++i)
	        {
	            if (SkeletonData[i].SkeletonPositions != null)
	            {
	                SkeletonData[i].SkeletonPositions = (Vector4[])SkeletonData[i].SkeletonPositions.Clone();
	            }
	            if (SkeletonData[i].eSkeletonPositionTrackingState != null)
	            {
	                SkeletonData[i].eSkeletonPositionTrackingState = (NuiSkeletonPositionTrackingState[])SkeletonData[i].eSkeletonPositionTrackingState.Clone();
	            }
	        }
	    }
	};
}
