/*
 * Relays Vuforia tracking changes for one image target: when it is detected or tracked, the
 * RotTransController at markTop/RotTransObj is enabled and all child renderers and colliders are
 * switched on; any other status switches them off.
 */
using UnityEngine;
using Vuforia;
namespace Vuforia {
public class RentetecTrackableEventHandler : MonoBehaviour,
ITrackableEventHandler
{
	private TrackableBehaviour mTrackableBehaviour;

	void Start()
	{
		mTrackableBehaviour = GetComponent<TrackableBehaviour>();
		if (mTrackableBehaviour)
		{
			// Registering makes Vuforia call OnTrackableStateChanged on each status change of this
			// target.
			mTrackableBehaviour.RegisterTrackableEventHandler(this);
		}
	}

	public void OnTrackableStateChanged(
		TrackableBehaviour.Status previousStatus,
		TrackableBehaviour.Status newStatus)
	{
		// Every status other than these three counts as lost.
		if (newStatus == TrackableBehaviour.Status.DETECTED ||
			newStatus == TrackableBehaviour.Status.TRACKED ||
			newStatus == TrackableBehaviour.Status.EXTENDED_TRACKED)
		{
			OnTrackingFound();
		}
		else
		{
			OnTrackingLost();
		}
	}

	private void OnTrackingFound()
	{
		RotTransController rtCtrl = this.gameObject.transform.Find("markTop/RotTransObj").GetComponent<RotTransController>();
		// Enabling the controller runs its OnEnable, which resumes a paused performance, or lets
		// its Update build and play one after a reset.
		rtCtrl.enabled = true;

		// Passing true includes inactive children, so components under inactive objects are
		// switched too.
		Renderer[] rendererComponents = GetComponentsInChildren<Renderer>(true);
		Collider[] colliderComponents = GetComponentsInChildren<Collider>(true);

		// Enable rendering:
		foreach (Renderer component in rendererComponents) {
			component.enabled = true;
		}

		// Enable colliders:
		foreach (Collider component in colliderComponents) {
			component.enabled = true;
		}
		
		Debug.Log("Trackable " + mTrackableBehaviour.TrackableName +
			" found");
			
	}

	private void OnTrackingLost()
	{
		RotTransController rtCtrl = this.gameObject.transform.Find("markTop/RotTransObj").GetComponent<RotTransController>();
		// Disabling the controller runs its OnDisable, which pauses the sound and animation.
		rtCtrl.enabled = false;

		Renderer[] rendererComponents = GetComponentsInChildren<Renderer>(true);
		Collider[] colliderComponents = GetComponentsInChildren<Collider>(true);

		// Disable rendering:
		foreach (Renderer component in rendererComponents) {
			component.enabled = false;
		}
		
		// Disable colliders:
		foreach (Collider component in colliderComponents) {
			component.enabled = false;
		}
		
		Debug.Log("Trackable " + mTrackableBehaviour.TrackableName +
			" lost");
	}
}
}
