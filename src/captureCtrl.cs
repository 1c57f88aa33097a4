using System;
using System.Collections;
using System.IO;
using UnityEngine;
using System.Collections.Generic;

public class captureCtrl : MonoBehaviour
{
    // Temporary filename to save the image to.
    private string temporaryScreenshotFilename;

    public GameObject targetCanvas;


    // Call this to save a screenshot and then request it via Android Java Interface.
    public void CaptureScreen(){
		// Tick count keeps each capture's filename unique between calls.
		temporaryScreenshotFilename = "screenshot" + System.DateTime.Now.Ticks.ToString () + ".png";
		StartCoroutine (CaptureScreenCoroutine ());
	}

	// This coroutine saves the screenshot, waits for it to be saved and then registers it with the media scanner.
	IEnumerator CaptureScreenCoroutine()
	{
		// Kept for the scan, since a later capture overwrites the field during the wait.
		string fileName = temporaryScreenshotFilename;
		// Hide the GUI when we save the screenshot.
		targetCanvas.GetComponent<CanvasGroup>().alpha = 0;
		
		if (Application.platform == RuntimePlatform.Android)
		{
			using (AndroidJavaClass jcEnvironment = new AndroidJavaClass ("android.os.Environment")) {
				using (AndroidJavaObject joExDir = jcEnvironment.CallStatic<AndroidJavaObject> ("getExternalStorageDirectory")) {
					string sdpath = joExDir.Call<string> ("toString");
					
					// The folder order here must match ScanMedia, or the scanner is pointed at a
					// path where the file was not written.
					if (Directory.Exists (sdpath + "/DCIM/100ANDRO/")) {
						// The relative path climbs out of the app's data folder to the external
						// storage root.
						Application.CaptureScreenshot ("../../../../DCIM/100ANDRO/" + temporaryScreenshotFilename);
					} else if (Directory.Exists (sdpath + "/DCIM/Camera/")) {
						Application.CaptureScreenshot ("../../../../DCIM/Camera/" + temporaryScreenshotFilename);
					} else {
						Directory.CreateDirectory (sdpath + "/DCIM/RentetecAR/");
						Application.CaptureScreenshot ("../../../../DCIM/RentetecAR/" + temporaryScreenshotFilename);
					}
				}
			}
			
			// The screenshot is written after this frame ends, so the coroutine waits before
			// asking the scanner to index it.
			yield return new WaitForSeconds(1f);
			
			ScanMedia(fileName);
		}
		
		// Show the GUI when we're done.
		targetCanvas.GetComponent<CanvasGroup>().alpha = 1;
	}

	// Build the path of the given fileName on the external storage and notify the MediaScanner.
	void ScanMedia(string fileName)
	{
		if (Application.platform != RuntimePlatform.Android)
			return;
		
		using (AndroidJavaClass jcPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject joActivity = jcPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				using (AndroidJavaObject joContext = joActivity.Call<AndroidJavaObject>("getApplicationContext"))
				{
					using (AndroidJavaClass jcMSC = new AndroidJavaClass("android.media.MediaScannerConnection"))
					{
						// Get a String for the external storage directory.
						using (AndroidJavaClass jcEnvironment = new AndroidJavaClass ("android.os.Environment")) {
							using (AndroidJavaObject joExDir = jcEnvironment.CallStatic<AndroidJavaObject> ("getExternalStorageDirectory")) {
								string extDirString = joExDir.Call<string> ("toString");
								
								if (Directory.Exists (extDirString + "/DCIM/100ANDRO/")) {
									extDirString = extDirString + "/DCIM/100ANDRO/" + fileName;
								}else if (Directory.Exists (extDirString + "/DCIM/Camera/")) {
									extDirString = extDirString + "/DCIM/Camera/" + fileName;
								} else {
									extDirString = extDirString + "/DCIM/RentetecAR/" + fileName;
								}
								
								// Call the Media Scanner.
								jcMSC.CallStatic ("scanFile", joContext, new string[] { extDirString }, new string[] { "image/png" }, null);
							}
						}
					}
				}
			}
		}
	}
}
