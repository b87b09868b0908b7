/*
 * Every frame, sets the camera viewport to a centered 16:9 area, with bars above and below on
 * narrower windows or at the sides on wider ones.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class LetterBox : MonoBehaviour {
    const float NORMAL_ASPECT = 4.0f/3.0f;
    const float COMPUTER_WIDE_ASPECT = 16.0f/10.0f;
    const float EPSILON = 0.01f;

    void Update() {
        float windowRatio = (float)Screen.width / Screen.height;
        float targetRatio = 16.0f / 9.0f;

        if (windowRatio < targetRatio) {
            // At 1024x768, the height fraction is 576/768 = 0.75, so the rect starts at y 0.125.
            float scaledHeight = Screen.width / targetRatio / Screen.height;
            camera.rect = new Rect(0, (1 - scaledHeight) / 2.0f, 1, scaledHeight);
        }
        else if (windowRatio > targetRatio) {
            float inverseRatio = Screen.height * targetRatio / Screen.width;
            camera.rect = new Rect((1 - inverseRatio) / 2.0f, 0, inverseRatio, 1);
        }
    }
}
