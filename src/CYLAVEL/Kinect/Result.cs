/*
 * Result codes, with NoError as zero and errors numbered one through five.
 */
namespace CYLAVEL.Kinect
{
	public enum Result
	{
	    NoError = 0,
	    UnspecifiedError = 1,
	    InvalidArg = 2,
	    OutOfMemory = 3,
	    NotInitialized = 4,
	    NullPointer = 5
	};
}
