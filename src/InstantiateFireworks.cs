using UnityEngine;

/// <summary>
/// Launches copies of the FireWork prefab from this object's position.
/// </summary>
public class InstantiateFireworks : MonoBehaviour
{
	public GameObject FireWork;
	public int Count = 3;

	public void ShootFireworks()
	{
		for (int i = 0; i < Count; i++)
		{
			Instantiate(FireWork, transform.position, transform.rotation);
		}
	}
}
