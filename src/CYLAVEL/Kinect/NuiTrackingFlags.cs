/*
 * Tracking option bits, each a separate power of two, so any set combines.
 */
using System;

namespace CYLAVEL.Kinect
{
	[Flags]
	public enum NuiTrackingFlags : uint
	{
	    SuppressNoFrameData = 0x1,
	    TitleSetsTrackedSkeletons = 0x2,
	    EnableSeatedSupport = 0x4,
	    EnableInNearRange = 0x8
	};
}
