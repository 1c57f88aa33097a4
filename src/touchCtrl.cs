using UnityEngine;

public class touchCtrl : MonoBehaviour {

	public float zoomSpeedModifier = 5.0f;			// How fast the camera zooms in/out.
	public float minRotX = -60f, maxRotX = 60f;		// Camera vertical rotation boundaries.
	public float panSpeedModifier = 1f;				// How fast the camera gets panned.
	
	private float rotXSpeedModifier = 0.1f;			// Horizontal camera rotation modifier.
	private float rotYSpeedModifier = 0.1f;			// Vertical camera rotation modifier.
	
	public GameObject modelTop;
	public GameObject markRot; 

	public Transform camtra;
	Vector3 camtraOld;

	private Transform targetP;
	private float dist;
	private float orbitSpeedX;
	private float orbitSpeedY;
	private float zoomSpeed;
	private float transX;
	private float transY;
	private float transZ;

	GameSystemController gsCtrl;


	//Called by unity at start
	void Start(){
		targetP = modelTop.transform;
		gsCtrl = null;

		dist = 1f;
		transX = targetP.localPosition.x;
		transY = targetP.localPosition.y;
		transZ = targetP.localPosition.z;
	
		GameObject gsObj = GameObject.Find("GameSystemController");
		if (gsObj != null) gsCtrl = gsObj.GetComponent<GameSystemController>();

			camtraOld = camtra.localPosition;

	}
	
	/// <summary>
	/// Subscriptions here must match the removals in OnDisable, so no handler outlives the
	/// component.
	/// </summary>
	private void OnEnable()	{ 
		IT_Gesture.onDraggingE += OnDragging;
		IT_Gesture.onMFDraggingE += OnMFDragging;
		IT_Gesture.onPinchE += OnPinch;
	}
	
	private void OnDisable(){
		IT_Gesture.onDraggingE -= OnDragging;
		IT_Gesture.onMFDraggingE -= OnMFDragging;
		IT_Gesture.onPinchE -= OnPinch;
	}
	
	// Update is called once per frame
	void Update () {
		
	
		if (gsCtrl == null) {
			GameObject gsObj = GameObject.Find("GameSystemController");
			if (gsObj != null) gsCtrl = gsObj.GetComponent<GameSystemController>();
		}
		if (gsCtrl != null && Application.loadedLevelName == "sub_ar" ) {
			// A BOARD marker frame tilts the marker root 90° about X; any other frame resets it.
			if (gsCtrl.markerFrame == GameSystemController.MarkerFrame.BOARD) {
				markRot.transform.rotation = Quaternion.Euler(90,0,0);
			} else {
				markRot.transform.rotation = Quaternion.Euler(0,0,0);
			}
		}

			// Position is rewritten every frame from transX/Y/Z, so only OnMFDragging moves the
			// model, and only along Y.
			targetP.localPosition = new Vector3(transX,transY,transZ);
		if (Application.loadedLevelName == "sub_ar") {
						// In sub_ar the pitch direction is inverted relative to the plain viewer.
						targetP.Rotate (new Vector3 (-orbitSpeedX, -orbitSpeedY, 0), Space.World);
				} else {
						targetP.Rotate (new Vector3 (orbitSpeedX, -orbitSpeedY, 0), Space.World);
				}


			// Positive zoomSpeed moves the camera closer; dist stays within 0.1 to 5.
			dist -= Time.deltaTime * zoomSpeed * 0.01f;
			if (dist < 0.1f)
				dist = 0.1f;
			else if (dist > 5f)
				dist = 5f;

			// Camera is pushed back along Z from its start position by dist.
			camtra.localPosition = new Vector3 (camtraOld.x, camtraOld.y, (camtraOld.z - dist));


	
		// Per-frame decay; at 60 fps orbitSpeedX keeps 80% and orbitSpeedY 95% of its value.
		orbitSpeedX *= (1-Time.deltaTime*12);	// Dampening...
		orbitSpeedY *= (1-Time.deltaTime*3);
		zoomSpeed   *= (1-Time.deltaTime*4);
		
		zoomSpeed += Input.GetAxis("Mouse ScrollWheel") * 500 * zoomSpeedModifier;		// Mouse scrolling zoom.
				
	}
	
	
	// Rotation camera (left finger one finger drag).
	private void OnDragging(DragInfo dragInfo){

		dragInfo.delta /= IT_Gesture.GetDPIFactor();		// Convert coordinates obtained from the touch screen to DPI-independent coordinates.
		// Drag speed replaces, not adds to, the current orbit speed.
		orbitSpeedX = -dragInfo.delta.y * rotXSpeedModifier;
		orbitSpeedY =  dragInfo.delta.x * rotYSpeedModifier;
	}
	
	
	// Camera zooming by pinch.

	private void OnPinch(PinchInfo pinfo){
			// Pinch subtracts from zoomSpeed, the opposite sign to the mouse wheel.
			zoomSpeed -= pinfo.magnitude * zoomSpeedModifier / IT_Gesture.GetDPIFactor ();		// Stock the size of the pinch, converting it to a DPI-independent size.
	}

	
	// Camera movement (two fingers drag).
	private void OnMFDragging(DragInfo dragInfo) {

		transY = transY + dragInfo.delta.y * Time.deltaTime * 0.1f;
	}
}
