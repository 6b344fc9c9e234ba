// Plain stand-in for the bought UI kit's (Ricimi) PopupOpener: opens a copy of its popup prefab in the scene.
using UnityEngine;

namespace Ricimi
{
	public class PopupOpener : MonoBehaviour
	{
		public GameObject popupPrefab;

		// The popup goes under the scene's "Canvas", if there is one, keeping its local pose.
		public virtual void OpenPopup()
		{
			var popup = Instantiate(popupPrefab);
			var canvas = GameObject.Find("Canvas");
			if (canvas != null)
				popup.transform.SetParent(canvas.transform, false);
			popup.SetActive(true);
		}
	}
}
