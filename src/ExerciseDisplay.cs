/*
 * Shows an exercise's two-frame animation and a status image. The MaterialSet setter picks the
 * material pair, and Update alternates Frame1 and Frame2 each second. ShowGood restarts the
 * FadeStatus coroutine, which fades the status image in, holds it, fades it out, and grows it from
 * zero to full scale. The Good setter and OnEnable leave the status image fully transparent.
 */
using UnityEngine;
using System.Collections;

public class ExerciseDisplay : MonoBehaviour 
{
	public float FadeInGoodTime;
	public float FadeOutGoodTime;
	public float HoldGoodTime;
	
	private float m_ExerciseFrameTime = 0.0f;
	private MaterialSet m_MaterialSet;
	
	public MaterialSet MaterialSet
	{
		set
		{
			Transform display = transform.FindChild("UI_Exercise_Display");
			display.renderer.material = value.Frame1;
			m_MaterialSet = value;
		}
	}
	
	public Texture Good
	{
		set
		{
			Transform good = transform.FindChild("UI_Exercise_Status");
			good.renderer.material.mainTexture = value;
			Color color = good.renderer.material.color;
			color.a = 0.0f;
			good.renderer.material.color = color;
		}
	}
	
	public void Show(bool visible)
	{
		gameObject.SetActive(visible);
	}
	
	public void ShowGood()
	{
		// Coroutines cannot start on an inactive object, so calls made while hidden are ignored.
		// Starting by name lets StopCoroutine cancel a run already in progress.
		if (gameObject.activeInHierarchy)
		{
			StopCoroutine("FadeStatus");
			StartCoroutine("FadeStatus");
		}
	}
	
	void OnEnable()
	{
		Transform good = transform.FindChild("UI_Exercise_Status");
		Color color = good.renderer.material.color;
		color.a = 0.0f;
		good.renderer.material.color = color;
	}
	
	void Update()
	{
		if (m_MaterialSet == null)
		{
			return;
		}
		
		Transform display = transform.FindChild("UI_Exercise_Display");
		// This gives a two-second cycle: Frame1 for [0, 1) and Frame2 for [1, 2). When the timer
		// reaches 2 it resets without changing the material, so Frame2 stays for one more frame.
		if (m_ExerciseFrameTime < 1f)
		{
			display.renderer.material = m_MaterialSet.Frame1;
		}
		else if (m_ExerciseFrameTime < 2f)
		{
			display.renderer.material = m_MaterialSet.Frame2;
		}
		else
		{
			m_ExerciseFrameTime = 0;
		}
		
		m_ExerciseFrameTime += Time.deltaTime;
	}
	
	IEnumerator FadeStatus()
	{
		Transform status = transform.FindChild("UI_Exercise_Status");
		Color color = status.renderer.material.color;
		// Starting from the current alpha resumes a fade-in part way. For example, alpha 0.5 with
		// FadeInGoodTime 0.1 starts at 0.05 and needs only 0.05 seconds more.
		float currentFadeTime = FadeInGoodTime * color.a;
		float currentScaleTime = 0.0f;
		float totalScaleTime = FadeInGoodTime + HoldGoodTime + FadeOutGoodTime;
		
		status.localScale = Vector3.zero;
		
		while (true)
		{
			float t = currentFadeTime / FadeInGoodTime;
			
			if (t > 1f)
			{
				break;
			}
			
			// Scale eases out as 1 - (1 - s)^2, where s is the fraction of the total show time
			// elapsed, so growth is fast at first and slows near the end. For example, halfway
			// through gives 0.75.
			float st = 1f - currentScaleTime / totalScaleTime;
			status.localScale = Vector3.Lerp(Vector3.zero, Vector3.one, 1f - st*st);
			color.a = t;
			status.renderer.material.color = color;
			currentFadeTime += Time.deltaTime;
			currentScaleTime += Time.deltaTime;
			yield return null;
		}
		
		color.a = 1f;
		status.renderer.material.color = color;
		currentFadeTime = 0;
		
		while (currentFadeTime < HoldGoodTime)
		{
			float st = 1f - currentScaleTime / totalScaleTime;
			status.localScale = Vector3.Lerp(Vector3.zero, Vector3.one, 1f - st*st);
			currentFadeTime += Time.deltaTime;
			currentScaleTime += Time.deltaTime;
			yield return null;
		}
		
		currentFadeTime = 0.0f;
		
		while (true)
		{
			float t = currentFadeTime / FadeOutGoodTime;

			if (t > 1f)
			{
				break;
			}
			
			float st = 1f - currentScaleTime / totalScaleTime;
			status.localScale = Vector3.Lerp(Vector3.zero, Vector3.one, 1f - st*st);
			color.a = 1f - t;
			status.renderer.material.color = color;
			currentScaleTime += Time.deltaTime;
			currentFadeTime += Time.deltaTime;
			yield return null;
		}
		
		color.a = 0f;
		status.renderer.material.color = color;
	}
}
