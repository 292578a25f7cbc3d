// Stand-in for 2D Toolkit's UI demo controller, the base of UIManager: a window is shown or
// hidden by activating its object.
using UnityEngine;

public class tk2dUIBaseDemoController : MonoBehaviour {
	protected void ShowWindow(Transform window) => window.gameObject.SetActive(true);

	protected void HideWindow(Transform window) => window.gameObject.SetActive(false);
}
