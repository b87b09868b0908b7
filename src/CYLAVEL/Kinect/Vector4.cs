namespace CYLAVEL.Kinect
{
	/// <summary>
	/// A sensor point or plane; Vector3 reads and writes X, Y and Z and leaves W alone.
	/// </summary>
	public struct Vector4
	{
	    public float X;
	    public float Y;
	    public float Z;
	    public float W;

	    public UnityEngine.Vector3 Vector3
	    {
	        get { return new UnityEngine.Vector3(X, Y, Z); }
	        set { X = value.x; Y = value.y; Z = value.z; }
	    }
	};
}
