/*
 * Holds a food item's name textures, nutrition values and cost. It tracks which component owns it
 * and plays the Idle or Bounce animation on its first child.
 */
using UnityEngine;

public class Food : MonoBehaviour 
{
	public Texture2D NameTextureLeft;
	public Texture2D NameTextureRight;
	public float Protein = 1;
	public float Carbs = 1;
	public float Fat = 1;
	public float Fiber = 1;
	public float VandM = 1;
	public float Proteins = 1;
	public float Grains = 1;
	public float Fruits = 1;
	public float Vegetables = 1;
	public int Cost = 4;
	public float SaturatedFat;
	public float TableOffset;
	
	private Component Owner;
	
	void Start()
	{
		PlayIdle();
	}
	
	void Update()
	{
	}

	public Component GetOwner()
	{
		return Owner;
	}

	/// <summary>
	/// The parent is changed before the position is set, so the given position is applied in world
	/// space whatever the new parent is.
	/// </summary>
	public void SetOwner(Component owner, Component parent, Vector3 position)
    {
        Owner = owner;
        if (parent != null)
        {
            transform.parent = parent.transform;
        }
        else
        {
            transform.parent = null;
        }
		transform.position = position;
	}
	
	public void PlayNone()
	{
		transform.GetChild(0).animation.Stop("Bounce");
		transform.GetChild(0).animation.Stop("Idle");
	}
	
	public void PlayIdle()
	{
		foreach (AnimationState state in transform.GetChild(0).animation)
		{
			if (state.name == "Idle")
			{
				// A random start time in the Idle clip makes items begin idling at different
				// points of the animation.
				state.time = Random.Range(0f, state.length);
			}
		}
		
		transform.GetChild(0).animation.Stop("Bounce");
		transform.GetChild(0).animation.Play("Idle");
	}
	
	public void PlayBounce()
	{
		transform.GetChild(0).animation.Stop("Idle");
		transform.GetChild(0).animation.Play("Bounce");
    }

    public void Destroy()
    {
        transform.parent = null;
        // With one argument, this call resolves to the inherited Object.Destroy, not to this
        // parameterless method.
        Destroy(gameObject);
    }
}
