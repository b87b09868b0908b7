using UnityEngine;

public class Prompt : MonoBehaviour
{	
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	public void SetPrompt(Texture2D prompt)
	{	
		// Use the blank texture if null
		renderer.material.mainTexture = (prompt != null) ? prompt : LevelManager.Instance.FoodNameTextureBlank;
	}

	public void SetLevel(Texture2D level)
	{		
		// Looks the child up by name each call, so renaming the "UI_LevelLabel" child breaks this
		// with a null reference.
		Transform levelText = transform.FindChild("UI_LevelLabel");
		levelText.renderer.material.mainTexture = level;
	}
}
