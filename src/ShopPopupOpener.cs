/*
 * Turns the camera on the root-level UnitCamera object on or off, and does nothing when that
 * object is absent.
 */
using UnityEngine;

public class ShopPopupOpener : MonoBehaviour
{
	public void SetUniCameraActive( bool active )
	{		
		GameObject unitCameraObject = GameObject.Find("/UnitCamera");
		if( null == unitCameraObject )
			return;
		
		Camera unitCamera = unitCameraObject.GetComponent<Camera>();
		unitCamera.enabled = active;
	}	
}
