using UnityEngine;

public class uvScr : MonoBehaviour {
	
	private float ypos;
	
	public float scrSpeed = 0.01f;
	public float tubeAdd = 0.01f;
	public float tubeMax = 1f;
	private float tubeAddAll;
	
	private Material _material;
	void Start()
	{
		
		_material = gameObject.GetComponent<Renderer>().material;
		ypos = 0.0f;
		tubeAddAll = 0.0f;
	}
	
	void Update()
	{
		Vector2 uv = new Vector2(ypos,0);
		_material.SetTextureOffset("_MainTex", uv);
		
		// With scrSpeed 0.01 the offset repeats every 100 frames.
		ypos -= scrSpeed;
		// Wraps the offset back into (-1, 0] so it never grows without bound.
		if(ypos < -1.0f){
			ypos++;
		}
	}
}
