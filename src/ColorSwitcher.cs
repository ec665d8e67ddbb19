/*
 * Eases current toward avaibleColors[index] every fifth physics step and applies it to the
 * renderer, while a timer advances index every six seconds, wrapping to 0.
 */
using UnityEngine;

public class ColorSwitcher : MonoBehaviour {
	public Color[] avaibleColors;
	public Color current;
	public int index;

	public bool startFromRandomIndex;

	void Start () {
		InvokeRepeating("ChangeColor", 0.0f, 6.0f);

		if (startFromRandomIndex){
			index = Random.Range(0, avaibleColors.Length);
		}
	}
	int counter;
	void FixedUpdate () {
		counter++;
		if (counter != 5)
			return;
		counter = 0;
		// A factor of 0.02 closes 2% of the remaining gap.
		current = Color.Lerp(current, avaibleColors[index], 0.02f);
		if (!renderer)
			return;
		renderer.material.color = current;
	}

	private void ChangeColor(){
		if (index+1 < avaibleColors.Length){
			index++;
		}else{
			index = 0;
		}
	}
}
