/*
 * Cycles a Light2D's colour through the colors array, easing RGB toward the current entry and
 * stepping to the next, wrapping to the first, whenever the timer passes time.
 */
using UnityEngine;
using UnityEngine.Playables;

namespace FunkyCode {
	public class DemoLightColorChange : MonoBehaviour {

		public Color[] colors;
		int currentID = 0;

		public float speed = 1;
		public float time = 1;

		FunkyCode.Utilities.TimerHelper timer;

		Light2D lightSource;

		void Start () {
			timer = FunkyCode.Utilities.TimerHelper.Create();
			lightSource = GetComponent<Light2D>();
		}

		void Update () {
			Color color = lightSource.color;

			Color nextColor = colors[currentID];
			

			// Each frame closes deltaTime*speed of the gap, about 1/60 at 60 fps with speed 1, so
			// the target may change before it is reached; alpha is left unchanged.
			color.r = Mathf.Lerp(color.r,nextColor.r, Time.deltaTime * speed);
			color.g = Mathf.Lerp(color.g,nextColor.g, Time.deltaTime * speed);
			color.b = Mathf.Lerp(color.b,nextColor.b, Time.deltaTime * speed);

			lightSource.color = color;

			if (timer.Get() > time) {
				timer.Reset();

				currentID ++;
				if (currentID >= colors.Length) {
					currentID = 0;
				}
			}
		}
	}
}
