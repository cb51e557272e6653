/*
 * Each new touch of four or more fingers applies the next color to myMaterial, wrapping to the
 * first color.
 */
using UnityEngine;

public class ColorChanger : MonoBehaviour {
	public int curColor;
	public Color[] myColors;
	public Material myMaterial;
	public bool colorChanged;
	void Start () {
	
	}
	
	void Update () {
		if(Input.touchCount==0){
			// The latch clears only once every finger lifts, so one gesture changes the color
			// once.
			colorChanged=false;
		}
		if (Input.touchCount >= 4) {
			if (!colorChanged) {
				colorChanged = true;
				myMaterial.color = myColors [curColor];

				curColor++;
				if (curColor > myColors.Length - 1) {
					curColor = 0;
				}
			}
				
		}
	
	}
}
