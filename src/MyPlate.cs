/*
 * Keeps running totals of grains, vegetables, fruit and protein for the foods added to it and
 * draws them as four chart slices by sliding each material's texture offset. Each group's fill
 * ratio is its current plus baseline total divided by a static norm of 1.0. AddFood and RemoveFood
 * change the current totals and restart AnimateMyPlate, while SetBaseline folds the current totals
 * into a fixed baseline. Update makes any group whose ratio passes PulseTolerance throb in colour.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class MyPlate : MonoBehaviour{
	public float PlateAnimTime = 0.25f;
	
	/// <summary>
	/// A group pulses when its ratio exceeds this; fruit at 0.6 current plus 0.5 baseline gives
	/// 1.1, above 1.05.
	/// </summary>
	public float PulseTolerance = 1.05f;
	public float PulseTime = 0.1f;
	public float PulseMin = 0.8f;
	public float PulseMax = 1.0f;
	
	// Materials to manage
	public Material FruitMaterial;
	public Material ProteinMaterial;
	public Material VegetableMaterial;
	public Material GrainMaterial;

	// Colors
	private Color m_FruitColor;
	private Color m_GrainColor;
	private Color m_ProteinColor;
	private Color m_VegetableColor;
	
	private List<Food> m_Foods = new List<Food>();
	
	private float m_CurrentGrains;
	private float m_CurrentVegetables;
	private float m_CurrentFruit;
	private float m_CurrentProtein;
	
	private float m_BaselineGrains;
	private float m_BaselineVegetables;
	private float m_BaselineFruit;
	private float m_BaselineProtein;
	
	/// <summary>
	/// Norms each group's total is divided by, shared by every instance.
	/// </summary>
	private static float Grains = 1.0f;
	private static float Vegetables = 1.0f;
	private static float Fruits = 1.0f;
	private static float Proteins = 1.0f;
	
	private void Start(){
		// Base colours are saved because Update overwrites each material's colour every frame.
		m_FruitColor = FruitMaterial.color;
		m_GrainColor = GrainMaterial.color;
		m_VegetableColor = VegetableMaterial.color;
		m_ProteinColor = ProteinMaterial.color;
		
		// Reset the plate
		GameObject go = transform.Find("PlacementOFFSET/UI_MyPlate/UI_MyPlate_Chart").gameObject;
		// Offsets on the renderer's materials and on the four assigned materials are both zeroed
		// so the chart starts empty.
		foreach(Material m in go.renderer.materials){
			m.mainTextureOffset = Vector2.zero;
		}
		FruitMaterial.mainTextureOffset = Vector2.zero;
		ProteinMaterial.mainTextureOffset = Vector2.zero;
		VegetableMaterial.mainTextureOffset = Vector2.zero;
		GrainMaterial.mainTextureOffset = Vector2.zero;
	}

	private void Update(){
		// The absolute cosine swings between 0 and 1 with a period of PulseTime times pi seconds
		// and is mapped into PulseMin..PulseMax, so with the defaults the colour scales between
		// 0.8 and 1.0.
		float pulseValue = Mathf.Abs(Mathf.Cos(Time.time * 1.0f / PulseTime));
		pulseValue = PulseMin + pulseValue * (PulseMax - PulseMin);

		if(((m_CurrentFruit + m_BaselineFruit) / Fruits) > PulseTolerance){
			FruitMaterial.color = m_FruitColor * pulseValue;
		}else{
			FruitMaterial.color = m_FruitColor;
		}
		
		if(((m_CurrentGrains + m_BaselineGrains) / Grains) > PulseTolerance){
			GrainMaterial.color = m_GrainColor * pulseValue;
		}else{
			GrainMaterial.color = m_GrainColor;
		}
		
		if(((m_CurrentVegetables + m_BaselineVegetables) / Vegetables) > PulseTolerance){
			VegetableMaterial.color = m_VegetableColor * pulseValue;
		}else{
			VegetableMaterial.color = m_VegetableColor;
		}
		
		if(((m_CurrentProtein + m_BaselineProtein) / Proteins) > PulseTolerance){
			ProteinMaterial.color = m_ProteinColor * pulseValue;
		}else{
			ProteinMaterial.color = m_ProteinColor;
		}
	}

	public void Show(bool visible){
		gameObject.SetActive(visible);
		
		if(visible){
			// Play the Swap animation on myplate
			Transform plate = transform.FindChild("PlacementOFFSET/UI_MyPlate");
			foreach(AnimationState state in plate.animation){
				state.time = 0.0f;
				state.speed = -1.0f;
			}
			plate.animation.Play("MyPlate Move");
		}
	}

	public void AddFood(Food food){
		if(m_Foods.Contains(food)){
			return ; // Don't add a food twice
		}
		
		m_CurrentGrains += food.Grains;
		m_CurrentVegetables += food.Vegetables;
		m_CurrentFruit += food.Fruits;
		m_CurrentProtein += food.Proteins;

		m_Foods.Add(food);
		
		// The coroutine is started by name so the by-name StopCoroutine can cancel a running one;
		// it is skipped while inactive, where Unity cannot start coroutines.
		if(gameObject.activeInHierarchy){
			StopCoroutine("AnimateMyPlate");
			StartCoroutine("AnimateMyPlate", PlateAnimTime);
		}
	}

	public void RemoveFood(Food food){
		if(!m_Foods.Contains(food)){
			return ; // Don't remove a food you don't have
		}
		
		m_CurrentGrains -= food.Grains;
		m_CurrentVegetables -= food.Vegetables;
		m_CurrentFruit -= food.Fruits;
		m_CurrentProtein -= food.Proteins;

		m_Foods.Remove(food);
		
		if(gameObject.activeInHierarchy){
			StopCoroutine("AnimateMyPlate");
			StartCoroutine("AnimateMyPlate", PlateAnimTime);
		}
	}
	
	
	/// <summary>
	/// Zeroes the current totals before SetBaseline copies them, so the baseline also ends at zero;
	/// the chart is set empty with no animation time.
	/// </summary>
	public void ClearFood(){
		m_CurrentGrains = 0;
		m_CurrentVegetables = 0;
		m_CurrentFruit = 0;
		m_CurrentProtein = 0;
		
		m_Foods.Clear();
		
		SetBaseline();
		
		if(gameObject.activeInHierarchy){
			StopCoroutine("AnimateMyPlate");
			StartCoroutine("AnimateMyPlate", 0);
		}
	}
	
	/// <summary>
	/// Moves the current totals into the baseline and forgets the foods, so the chart still shows
	/// them but RemoveFood can no longer take them out.
	/// </summary>
	public void SetBaseline(){
		m_BaselineGrains = m_CurrentGrains;
		m_BaselineVegetables = m_CurrentVegetables;
		m_BaselineFruit = m_CurrentFruit;
		m_BaselineProtein = m_CurrentProtein;
		
		m_CurrentGrains = 0;
		m_CurrentVegetables = 0;
		m_CurrentFruit = 0;
		m_CurrentProtein = 0;
		
		m_Foods.Clear();
	}

	private IEnumerator AnimateMyPlate(float animTime){
		GameObject go = transform.Find("PlacementOFFSET/UI_MyPlate/UI_MyPlate_Chart").gameObject;
		
		ServingDesc[] descs = new ServingDesc[]{
			// The order you render the materials is the order they WILL be rendered
			// If you change this, you must update the order they appear in materials
			new ServingDesc(0, FruitMaterial, (m_CurrentFruit + m_BaselineFruit) / Fruits),
			new ServingDesc(1, ProteinMaterial, (m_CurrentProtein + m_BaselineProtein) / Proteins),
			new ServingDesc(2, VegetableMaterial, (m_CurrentVegetables + m_BaselineVegetables) / Vegetables),
			new ServingDesc(3, GrainMaterial, (m_CurrentGrains + m_BaselineGrains) / Grains)
		};

		float ct = 0;
		Material[] materials = new Material[4];
		
		if(animTime > 0){
			while(true){
				float dt = ct / animTime;
				
				// After animTime seconds the loop exits and the block below writes the exact end
				// values; an animTime of 0 goes straight there.
				if(dt > 1.0f){
					dt = 1.0f;
					break;
				}
				
				foreach(ServingDesc d in descs){
					d.Material.mainTextureOffset = Vector2.Lerp(d.Start, d.End, dt);
					
					materials[d.Slot] = d.Material;
				}
				go.renderer.materials = materials;
				
				ct += Time.deltaTime;
				yield return null;
			}
			
		}
		
		foreach(ServingDesc d in descs){
			d.Material.mainTextureOffset = d.End;
			
			materials[d.Slot] = d.Material;
		}
		go.renderer.materials = materials;
		
		yield return null;
	}
	
	private class ServingDesc{
		public Material Material;
		public int Slot;
		public Vector2 Start;
		public Vector2 End;
		
		/// <summary>
		/// Start is read from the material's offset at this moment, so a restarted animation
		/// continues from wherever the last one stopped.
		/// </summary>
		public ServingDesc(int slot, Material m, float end){
			Slot = slot;
			Material = m;
			
			// Half the ratio becomes the x offset, capped at 0.5, so a ratio of 1 fills the slice;
			// 1.4 would give 0.7 and is clamped to 0.5. The y offset is kept.
			float amount = end * 0.5f;
			if(amount > 0.5f){
				amount = 0.5f;
			}
			
			Start = m.mainTextureOffset;
			End = new Vector2(amount, Start.y);
		}
	}
}
