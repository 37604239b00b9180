/*
 * Keeps one scene-persistent instance and offers two helpers: one fits the main camera to 16:9,
 * and the other plays the button sound.
 */
using UnityEngine;

namespace WellaZo
{
    public class Utilities : MonoBehaviour
    {
        public static Utilities Instance { get; private set; }

        void Awake()
        {
            if (Instance)
            {
                DestroyImmediate(gameObject);
            }
            else
            {
                Instance = this;
                DontDestroyOnLoad(gameObject);
            }
        }

        /// <summary>
        /// Letterboxes or pillarboxes the main camera to a 16:9 view.
        /// </summary>
        public void SetCameraAsect()
        {
            Camera camera = Camera.main;
            float viewRatio = 16f / 9f;
            // result is the screen aspect divided by 16:9. A 1024x768 screen gives 1.333/1.778 =
            // 0.75, so the view keeps full width with height 0.75 and y 0.125, leaving bars above
            // and below. A 2560x1080 screen gives 1.333, so the width is 0.75 and x is 0.125.
            float result = (camera.pixelWidth / (float)camera.pixelHeight) / viewRatio;
            Rect rect = camera.rect;

            if (result < 1f)
            {
                rect.width = 1f;
                rect.height = result;
                rect.x = 0f;
                rect.y = (1f - result) / 2f;
            }
            else
            {
                rect.width = 1f / result;
                rect.height = 1f;
                rect.x = (1f - rect.width) / 2f;
                rect.y = 0f;
            }

            camera.rect = rect;
        }

        public void PlayButtonSound()
        {
            SoundController.Instance.PlaySound(SoundController.Instance.button);
        }
    }
}
