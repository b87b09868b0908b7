/*
 * Gives the twenty joint slots names, so code that reads a skeleton's SkeletonPositions or
 * eSkeletonPositionTrackingState arrays can pick a joint such as a hand by name instead of by bare
 * index.
 */
namespace CYLAVEL.Kinect
{
	/// <summary>
	/// Joint indices in the sensor's order, HipCenter 0 to FootRight 19.
	/// </summary>
	public static class NuiSkeletonPosition
	{
	    public const int HipCenter = 0;
	    public const int Spine = 1;
	    public const int ShoulderCenter = 2;
	    public const int Head = 3;
	    /// <summary>
	    /// Each arm takes four consecutive indices, shoulder to hand: the left 4 to 7 and the right
	    /// 8 to 11, so HandRight is 11.
	    /// </summary>
	    public const int ShoulderLeft = 4;
	    public const int ElbowLeft = 5;
	    public const int WristLeft = 6;
	    public const int HandLeft = 7;
	    public const int ShoulderRight = 8;
	    public const int ElbowRight = 9;
	    public const int WristRight = 10;
	    public const int HandRight = 11;
	    public const int HipLeft = 12;
	    public const int KneeLeft = 13;
	    public const int AnkleLeft = 14;
	    public const int FootLeft = 15;
	    public const int HipRight = 16;
	    public const int KneeRight = 17;
	    public const int AnkleRight = 18;
	    public const int FootRight = 19;
	};
}
