using UnityEngine;

/// <summary>
/// Empty behaviour, used only as a marker component.
/// </summary>
public class XRay : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{	
	}
	
	// Update is called once per frame
	void Update ()
	{	
	}
}
