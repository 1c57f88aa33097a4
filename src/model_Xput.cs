using UnityEngine;
using UnityEngine.UI;

public class model_Xput : MonoBehaviour {

	[SerializeField]
	public GameObject putmodel;

	[SerializeField]
	public Text xtext;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 trans = putmodel.transform.localPosition;
		
		// Fixed format, e.g. 1.5 shows as "001.500".
		xtext.text = trans.x.ToString("000.000");
	}
}
