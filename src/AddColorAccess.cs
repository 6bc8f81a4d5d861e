/*
 * Pushes AddColor into the shared material's "_addColor" only when it changes, in the editor too;
 * the material is shared, so every renderer using it sees the change.
 */
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
[ExecuteInEditMode]
public class AddColorAccess : MonoBehaviour {

	//Properties
	public Color AddColor;

	//Local variables

	private Color prevColor;

	private MeshRenderer thisRender;
	private Material material;

	//---------------------------------------------------------------------------
	void Awake () {
		// Starting at transparent black means an AddColor of (0,0,0,0) is not sent until it first
		// changes.
		prevColor = new Color (0, 0, 0, 0);
		thisRender = gameObject.GetComponent (typeof(MeshRenderer)) as MeshRenderer;
		material = thisRender.sharedMaterial;
	}
	
	// Update is called once per frame
	void Update () {
		if (prevColor != AddColor) {
			prevColor = AddColor;
			material.SetColor("_addColor",prevColor);
		} 

	}
}
