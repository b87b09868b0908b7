using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Holds at most one food at a time; every add path is a no-op while a food is already shown, so
/// callers must clear or remove first.
/// </summary>
public class FoodBar : MonoBehaviour {
    //======================================
    // FoodBar Interface
    //======================================
    // Public Fields
    // Public Properties
    // Public Methods
    public void ShowPlayerActive(bool active) {
        // Toggle the visibility of the frame around the players food
        transform.FindChild("PlayerActiveBorder").gameObject.SetActive(active);
    }

    // Unity Messages

    //======================================
    // FoodBar Interface
    //======================================
    // Public Fields
    // Private Fields
    Food m_CurrentFood;                 // The food currently being displayed
    /// <summary>
    /// Once set by ShowStats(food, true), further ShowStats calls are ignored until ClearStats
    /// resets it.
    /// </summary>
    bool m_LockStats;                   // Locks the stats shown during feed
    Food[] m_RandomFoods;               // RandomFood

    // Public Properties
    public Food CurrentFood {
        // Provides access to the food currently being displayed
        get {
            return m_CurrentFood;
        }
    }

    // Public Properties
    public Food[] RandomFoods {
        // Provides access to the random foods
        get {
            return m_RandomFoods;
        }
        set {
            m_RandomFoods = value;
        }
    }

    // Public Methods
    public void CreateFood(Food food) {
        // Does nothing when a food is already shown, so a second call never replaces or leaks the
        // current food.
        if (null == m_CurrentFood) {
            AddFood(InstantiateFood(food));
        }
    }

    /// <summary>
    /// Throws if RandomFoods was never assigned, since only the empty-array case is guarded.
    /// </summary>
    public void CreateRandomFood() {
        if (m_RandomFoods.Length == 0) {
            return;
        }

        // If the food bar is empty, create a random food
        if (null == m_CurrentFood) {
            // Random.Range with int arguments excludes the upper bound, so index stays within the
            // array.
            int index = Random.Range(0, m_RandomFoods.Length);

            AddFood(InstantiateFood(m_RandomFoods[index]));

            ShowStats(m_CurrentFood);
        }
    }

    /// <summary>
    /// The food passed in is adopted as is, not copied; a food already in place is left untouched
    /// and the new one is ignored.
    /// </summary>
    public void AddFood(Food food) {
        if (null == m_CurrentFood) {
            // Get the center position of the food bar
            Vector3 center = transform.FindChild("BONE_Food_Center").position;

            // Save the food
            m_CurrentFood = food;

            // Set the owner of the food
            m_CurrentFood.SetOwner(this, this, center);
            
            // Play the food idle animation
            m_CurrentFood.PlayIdle();
        }
    }

    //Swaps food 1 out with food 2
    public void SwapFood(Food addFood, Food removeFood) {
        // Only swaps when removeFood is the one shown, so a stale reference cannot evict a
        // different food.
        if (removeFood == m_CurrentFood) {
            // Clear the food from the food bar
            removeFood.SetOwner(null, null, removeFood.transform.position);

            // Get the center position of the food bar
            Vector3 center = transform.FindChild("BONE_Food_Center").position;

            // Save the food
            m_CurrentFood = addFood;

            // Set the owner of the food
            m_CurrentFood.SetOwner(this, this, center);

            // Play the food idle animation
            m_CurrentFood.PlayIdle();
        }
    }

    /// <summary>
    /// The released food keeps its current world position instead of snapping back to the bar
    /// centre.
    /// </summary>
    public void RemoveFood(Food food) {
        if (food == m_CurrentFood) {
            // Clear the food from the food bar
            m_CurrentFood.SetOwner(null, null, m_CurrentFood.transform.position);

            // Clear the pointer to the food
            m_CurrentFood = null;
        }
    }

    /// <summary>
    /// Returns a one-element or empty array; the list keeps the empty case free of a null entry.
    /// </summary>
    public Food[] GetFoods() {
        List<Food> foods = new List<Food>();

        if (null != m_CurrentFood) {
            foods.Add(m_CurrentFood);
        }

        return foods.ToArray();
    }

    public bool ContainsFood(Food food) {
        if (null == food) {
            return false;
        }

        if (food == m_CurrentFood) {
            return true;
        }

        return false;
    }

    public int FoodCapacity {
        get {
            return 1;
        }
    }

    public void ShowFoods(bool show) {
        if (m_CurrentFood != null) {
            m_CurrentFood.gameObject.SetActive(show);
        }
    }

    /// <summary>
    /// Clears the reference even when there was no food, so the bar is empty afterwards in every
    /// case.
    /// </summary>
    public void ClearFood() {
        if (m_CurrentFood != null) {
            m_CurrentFood.Destroy();
        }

        m_CurrentFood = null;
    }

    /// <summary>
    /// The lock is read before the new value is stored, so a locking call still draws its own food
    /// and only later calls are blocked.
    /// </summary>
    public void ShowStats(Food food, bool lockStats=false) {
        if (m_LockStats) {
            return;
        }

        ShowStats(food, NutrientBarAnimTime);

        m_LockStats = lockStats;
    }

    /// <summary>
    /// Passing zero time skips the animation loop and sets the bars empty at once, and always
    /// unlocks.
    /// </summary>
    public void ClearStats() {
        ShowStats(null, 0);
        m_LockStats = false;
    }

    Food InstantiateFood(Food food) {
        // Create a copy of the food's game object
        GameObject foodObject = Instantiate(food.gameObject) as GameObject;

        return foodObject.GetComponent(typeof(Food)) as Food;
    }

    /// <summary>
    /// A bar that is neither the left nor the right bar leaves the name texture untouched.
    /// </summary>
    void ShowStats(Food food, float time) {
        // Pack the information the coroutine will need.
        FoodStruct foodStruct = new FoodStruct(food, time);

        // Determine which nutrient bar to use
        GameObject foodName = null;
        if (this == LevelManager.Instance.FoodBarLeft) {
            // Get a reference for the left food name
            foodName = LevelManager.Instance.NutrientLeft.transform.FindChild("Nutrient_FoodName").gameObject;
                
            // Set the food name
            foodName.renderer.material.mainTexture = (null != food) ? food.NameTextureLeft : LevelManager.Instance.FoodNameTextureBlank;
        }
        else if (this == LevelManager.Instance.FoodBarRight) {
            // Get a reference for the right food name
            foodName = LevelManager.Instance.NutrientRight.transform.FindChild("Nutrient_FoodName").gameObject;

            // Set the food Name
            foodName.renderer.material.mainTexture = (null != food) ? food.NameTextureRight : LevelManager.Instance.FoodNameTextureBlank;
        }
        
        // Stop the coroutine
        StopCoroutine("AnimateNutrientBars");

        // Animate the nutrient bars
        StartCoroutine("AnimateNutrientBars", foodStruct);
    }

    /// <summary>
    /// Started by name so StopCoroutine with the same string can cancel it; only string-started
    /// coroutines stop that way.
    /// </summary>
    IEnumerator AnimateNutrientBars(FoodStruct foodStruct) {
        Food food = foodStruct.Food;

        GameObject nutrientBar = null;
        if (this == LevelManager.Instance.FoodBarLeft) {
            nutrientBar = LevelManager.Instance.NutrientLeft;
        }
        else if (this == LevelManager.Instance.FoodBarRight) {
            nutrientBar = LevelManager.Instance.NutrientRight;
        }

        // Each bar starts from its current offset, so an interrupted animation continues from
        // where it stopped rather than jumping.
        NutrientDesc[] descs = new NutrientDesc[] {
            new NutrientDesc(nutrientBar.transform.FindChild("NutrientBar_Protein").gameObject, (null == food) ? 0 : food.Protein),
            new NutrientDesc(nutrientBar.transform.FindChild("NutrientBar_Carbs").gameObject, (null == food) ? 0 : food.Carbs),
            new NutrientDesc(nutrientBar.transform.FindChild("NutrientBar_Fiber").gameObject, (null == food) ? 0 : food.Fiber),
            new NutrientDesc(nutrientBar.transform.FindChild("NutrientBar_VitMin").gameObject, (null == food) ? 0 : food.VandM),
            new NutrientDesc(nutrientBar.transform.FindChild("NutrientBar_Fat").gameObject, (null == food) ? 0 : food.Fat),
            new NutrientDesc(nutrientBar.transform.FindChild("NutrientBar_Fat_SAT").gameObject, (null == food) ? 0 : food.SaturatedFat)
        };
        
        float ct = 0;
        // The loop runs on NutrientBarAnimTime, not foodStruct.Time; Time only decides whether to
        // animate at all.
        if (foodStruct.Time > 0) {    
            while (true) {
                float l = ct / NutrientBarAnimTime;
                // Stops once past the end, and the final loop below sets the exact end value that
                // the lerp can skip over.
                if (l > 1) {
                    l = 1;
                    break;
                }

                foreach (NutrientDesc d in descs) {
                    d.GameObject.renderer.material.mainTextureOffset = Vector2.Lerp(d.Start, d.End, l);
                }

                ct += Time.deltaTime;
                yield return null;
            }
        }
        
        foreach (NutrientDesc d in descs) {
            d.GameObject.renderer.material.mainTextureOffset = d.End;
        }

        yield return null;
    }

    // Support Types
    struct FoodStruct {
        public Food Food;
        public float Time;

        public FoodStruct(Food food, float time) {
            Food = food;
            Time = time;
        }
    }

    class NutrientDesc {
        public GameObject GameObject;
        public Material Material;
        public Vector2 Start;
        public Vector2 End;

        /// <summary>
        /// Maps a nutrient value to a horizontal texture offset capped at 0.5; for example 0.6
        /// gives 0.3 and 1.4 gives 0.5. The vertical offset is kept.
        /// </summary>
        public NutrientDesc(GameObject g, float end) {
            GameObject = g;
            Material = g.renderer.material;

            float endNumber = end * 0.5f;
            if (endNumber > 0.5f) {
                endNumber = 0.5f;
            }

            Start = Material.mainTextureOffset;
            End = new Vector2(endNumber, Start.y);
        }
    }

    // Unity Properties
    public float NutrientBarAnimTime = 0.25f;
}
