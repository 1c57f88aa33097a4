/*
 * Holds a canvas reference and a timestamped PNG filename, with no behaviour.
 */
using UnityEngine;

using System;

public class iosCaptureScreenshot : MonoBehaviour{
	public GameObject targetCanvas;

	private string temporaryScreenshotFilename = "ss"+DateTime.Now.ToString()+".png";


}
