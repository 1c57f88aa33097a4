/*
 * Button handlers load the "sub" or "sub_ar" scene asynchronously, showing the activity indicator
 * and raw progress text until the scene is ready.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class mainCtrl : MonoBehaviour {

	[SerializeField]
	public Text progTex;


	// Use this for initialization
	void Start () {
		progTex.text = "0.0";
	}

	// Update is called once per frame
	void Update () {

	}

	public void sub1Jump(){
		StartCoroutine(Load(1));
	}

	public void sub2Jump(){
		StartCoroutine(Load(2));
	}

	private IEnumerator Load (int num) {

		string nextLevelName;
		// Any number other than 1 selects "sub_ar".
		if (num == 1) {
			nextLevelName = "sub";
		} else {
			nextLevelName = "sub_ar";
		}

	


		Handheld.StartActivityIndicator();
		AsyncOperation ao = Application.LoadLevelAsync (nextLevelName);
		// With activation held back, progress stops at 0.9, so the loop below ends there and the
		// scene is then released.
		ao.allowSceneActivation = false;

		while (ao.progress < 0.9f) {
			progTex.text = ao.progress.ToString();
			yield return new WaitForEndOfFrame ();
		}

		ao.allowSceneActivation = true;
		yield return null;
	}


}
