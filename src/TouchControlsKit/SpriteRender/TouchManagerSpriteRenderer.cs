/*
 * Refits the kit's on-screen controls: when the screen size changes or Obsolete() is called,
 * Update reruns setup and recomputes every controller's size and position, and during play it then
 * passes the touch count to FinalUpdate.
 */
using UnityEngine;

namespace TouchControlsKit.SpriteRender {

	[ExecuteInEditMode]

	public class TouchManagerSpriteRenderer : TouchManagerBase {

		private static bool outdated = false;
		private static int screenWidth;
		private static int screenHeight;

		public static void Obsolete() {
			outdated = true;
		}

		void Awake () {
			TouchManagerSetup();
		}
	    void Update () {
			if (screenWidth != Screen.width || screenHeight != Screen.height) {
				screenWidth = Screen.width; screenHeight = Screen.height;
				outdated = true;
			}

			if (outdated) {
				TouchManagerSetup();
				for (int i = 0; i < controllersCount; i++) {
					controllers[i].CalculationSizeAndPosition();
				}
			outdated = false;
			}

			if (Application.isPlaying) FinalUpdate(Input.touchCount);

		}
	}
}
