/*
 * Bit flags naming what to initialize, combined into one uint with bitwise OR.
 */
using System;

namespace CYLAVEL.Kinect
{
	[Flags]
	public enum NuiInitializeFlags : uint
	{
	    UsesAudio = 0x10000000,
	    UsesDepthAndPlayerIndex = 0x1,
	    UsesColor = 0x2,
	    UsesSkeleton = 0x8,
	    UsesDepth = 0x20
	};
}
