/*
 * Scrolls the renderer's main texture left by scrSpeed each frame, wrapping the offset to stay
 * between -1 and 0.
 */
using UnityEngine;

public class uvScr : MonoBehaviour {
	
	private float xpos;
	
	public float scrSpeed = 0.01f;
	public float tubeAdd = 0.01f;
	public float tubeMax = 1f;
	private float tubeAddAll;
	
	private Material _material;
	void Start()
	{
		
		_material = gameObject.GetComponent<Renderer>().material;
		xpos = 0.0f;
		tubeAddAll = 0.0f;
	}
	
	void Update()
	{
		Vector2 uv = new Vector2(xpos,0);
		_material.SetTextureOffset("_MainTex", uv);
		
		xpos -= scrSpeed;
		// Example: -1.005 wraps to -0.005.
		if(xpos < -1.0f){
			xpos++;
		}
	}
}
