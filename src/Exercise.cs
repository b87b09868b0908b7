/*
 * Base class for exercise checks. Init hands the display settings and the player to an
 * ExerciseDisplay and activates this object. Subclasses evaluate the player's skeleton in Update
 * and report through OnSuccess or OnFail, which raise the Success or Fail events. Pressing Space
 * sets Override, which the subclasses treat as a pass until Reset clears it.
 */
using UnityEngine;

public delegate void ExerciseEventHandler();

[System.Serializable]
public class MaterialSet
{
	public Material Frame1;
	public Material Frame2;
}

public class Exercise : MonoBehaviour 
{
	public MaterialSet MaterialSet;
	
	public ExerciseDisplay Display;
	public Texture Good;
	public float FadeInGoodTime = 0.1f;
	public float FadeOutGoodTime = 0.5f;
	public float HoldGoodTime = 1.0f;
	
	public AudioClip SuccessSound;

    public event ExerciseEventHandler Success;
    public event ExerciseEventHandler Fail;
	
	protected Player Player;
	protected bool Override;
	
	protected void OnSuccess()
	{
        if (Success != null)
        {
            Success();
        }
	    if (SuccessSound != null)
	    {
	        // The success sound plays whether or not anything subscribes to Success.
	        Audio.Instance.Play(SuccessSound, Audio.Instance.FX);
	    }
	}
	
	protected void OnFail()
	{
        if (Fail != null)
        {
            Fail();
        }
	}
	
	public void Init(ExerciseDisplay display, Player player)
	{
		Display = display;
		Player = player;
		
		Display.Good = Good;
		Display.MaterialSet = MaterialSet;
		Display.FadeInGoodTime = FadeInGoodTime;
		Display.FadeOutGoodTime = FadeOutGoodTime;
		Display.HoldGoodTime = HoldGoodTime;
		
		gameObject.SetActive(true);
	}
	
	protected virtual void Reset()
	{
		Override = false;
	}
	
	public void Start() 
	{
	}

    protected virtual void Update()
    {
		if (Input.GetKeyDown(KeyCode.Space))
		{
			Override = true;
		}
	}
}
