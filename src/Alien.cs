using UnityEngine;

/// <summary>
/// The character the players feed. Its tired level, 0 fully rested to 4 the most tired, picks the
/// frame of its face; its mouth is the hover target that takes food, and its gut shows through the
/// x-ray while it metabolizes.
/// </summary>
public class Alien : MonoBehaviour
{
	public GameObject Mouth;
	public float TiredFrameWidth = 0.2f;

	private int m_TiredLevel;

	public int TiredLevel
	{
		get
		{
			return m_TiredLevel;
		}

		set
		{
			m_TiredLevel = value;
			renderer.material.mainTextureOffset = new Vector2(m_TiredLevel * TiredFrameWidth, 0.0f);
		}
	}

	public void SetTired(int level)
	{
		TiredLevel = level;
	}

	public void ResetTired()
	{
		TiredLevel = 0;
	}

	public void ShowMouth(bool visible)
	{
		Mouth.SetActive(visible);
	}

	public void StartMetabolize()
	{
		LevelManager.Instance.XRay.gameObject.SetActive(true);
	}

	public void StopMetabolize()
	{
		LevelManager.Instance.XRay.gameObject.SetActive(false);
	}
}
