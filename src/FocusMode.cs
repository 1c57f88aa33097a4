using UnityEngine;
using System.Collections;

public class FocusMode : MonoBehaviour {
		// This time delay is important to allow the AR camera to initialize
		// and for the focus to settle after application was started
	private bool mVuforiaStarted;
	void Start () {
		StartCoroutine(TriggerAutoFocusAndEnableContinuousFocusIfSet());
	}

	void autoFocus() {
	}

	IEnumerator TriggerAutoFocusAndEnableContinuousFocusIfSet()
	{
		Vuforia.CameraDevice.Instance.SetFocusMode(
			Vuforia.CameraDevice.FocusMode.FOCUS_MODE_TRIGGERAUTO);

		// Triggered autofocus gets one second to settle before switching to continuous focus.
		yield return new WaitForSeconds(1.0f);

		Vuforia.CameraDevice.Instance.SetFocusMode(
			Vuforia.CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO);
	}
}
