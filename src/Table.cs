using UnityEngine;
using System.Collections.Generic;

public class Table : MonoBehaviour
{
	public List<Food> m_Foods = new List<Food>();
	
	// Use this for initialization
	void Start ()
	{		
	}
	
	// Update is called once per frame
	void Update ()
	{		
	}
	
	// Set the visiblity of the table
	public void Show(bool visible)
	{
		gameObject.SetActive(visible);
		
		if (visible == true)
		{
			// Reset FoodTray anim so that it shows up again, should look like a pop up
			Transform foodTray = transform.FindChild("FoodTray");
			// Rewinding with speed -1 plays the tray clip backwards from its start, giving the
			// pop-up look.
			foreach (AnimationState animState in foodTray.animation)
			{		
				animState.time = 0;
				animState.speed = -1;				
			}		
			foodTray.animation.Play("FoodTray Move");
		}
	}
	
	// setter sets capacity and Refresh foods
	public int FoodCapacity
	{
		get
		{	
			return m_Foods.Capacity;
		}
		set
		{
			// Refresh since empty, fill so that all indices
			ClearFood();			
			// Capacity, not Count, is the slot count, and is read back by the getter.
			m_Foods = new List<Food>(value);
			// Filling every slot with null lets indices 0..capacity-1 be assigned directly, e.g.
			// capacity 3 gives [null, null, null].
			for (int i = 0; i < m_Foods.Capacity; i++)
			{
				m_Foods.Add(null);
			}			
		}
	}
	
	// Return an array of valid food
	public Food[] GetFoods()
	{
		// Skips empty slots, so a length below FoodCapacity means free slots remain.
		List<Food> foods = new List<Food>();
		foreach (Food food in m_Foods)
		{
			if (food != null)
			{
				foods.Add(food);
			}
		}
		return foods.ToArray();
	}
	
	// Just clear the foods
	public void ClearFood()
	{
		// Clear the food by destroying all non null ones
		for (int i = 0; i < m_Foods.Count; i++)
		{
			if (m_Foods[i] != null)
			{
				m_Foods[i].Destroy();
			}
			// Slots stay in the list as null, keeping the count equal to the capacity.
			m_Foods[i] = null;						
		}		
	}
	
	// Check if this table has the food
	public bool ContainsFood(Food food)
	{
		if (null == food) return false;
		
		return m_Foods.Contains(food);
	}

	// Add a food to the specified tray (if it contains null, aka unassigned, spot)
	public bool AddFood(Food food)
	{
		Debug.Log("Added food " + food + " to " + this);
		
		// Check there are open slots
		int foodCount = GetFoods().Length;
		// Compares non-null foods with the slot count, e.g. 3 foods at capacity 3 means full and
		// nothing is changed.
		if (foodCount >= m_Foods.Capacity)
		{
			return false;
		}

		// Find the first open index (should exist since capacity was filled)
		int index = 0;
		// Takes the lowest free slot, so a gap left by RemoveFood is refilled first.
		foreach (Food f in m_Foods)
		{
			if (f == null)
			{
				break;
			}
			++index;
		}

		// Set location data and store data
		string boneName = string.Format("FoodTray/BONE_Food0{0}", index+1); // 1-indexed
		Transform bone = transform.Find(boneName);
		
		// Set the owner
		Vector3 position = bone.position;
		// Each food sits at its own TableOffset height above the bone.
		position.y += food.TableOffset;
		food.SetOwner(this, bone, position);
		
		// Play idle
		food.PlayIdle();
		
		// Set the food in the array at the valid index
		m_Foods[index] = food;
		
		// success
		return true;
	}
	
	// Swap foods
	public void SwapFood(Food addFood, Food removeFood)
	{
		// Takes over the removed food's slot, so the new food uses the same bone.
		int index = m_Foods.IndexOf(removeFood);
		if (index < 0) return; // Not contained in this table
		
		// Set the new food
		string boneName = string.Format("FoodTray/BONE_Food0{0}", index+1); // 1-indexed
		Transform bone = transform.Find(boneName);
		Vector3 position = bone.position;
		position.y += addFood.TableOffset;
		addFood.SetOwner(this, bone, position);		
		addFood.PlayIdle();
		
		// Set the new food, but dont tell the user that it moved.
		m_Foods[index] = addFood;
		// Releasing the old food in place leaves it where it stands instead of moving it.
		removeFood.SetOwner(null, null, removeFood.transform.position);
	}
	
	// Remove the food from this table and don't destroy it
	public void RemoveFood(Food food)
	{
		// Find the food and clear it to default value
		int index = m_Foods.IndexOf(food);
		// Foods not on this table are ignored.
		if (index < 0) return;
		
		// set the food to its own position
		food.SetOwner(null, null, food.transform.position);
		
		// Food needs to restart idle
		food.PlayNone();
		
		// Nulling keeps the slot for reuse rather than shrinking the list.
		m_Foods[index] = null;
	}
}
