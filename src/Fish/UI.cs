/*
 * Locks the screen to the two landscape orientations and turns the device safe area into one side
 * inset, clamped to at most 55, which other code reads through the static leftSpace and
 * rightSpace. Start sets an initial left inset. Update recomputes whenever Input.deviceOrientation
 * changes, puts the inset on the side that matches the landscape direction, and raises the
 * device_orientation event so listeners can lay out again. The static canvas, view and
 * perspectiveCamera references are not assigned in this class.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class UI : MonoBehaviour
    {
        // 暂时直接用场景引用
        public static Transform canvas;
        public static Transform view;

        public static Camera perspectiveCamera;
        public static float leftSpace = 0;
        public static float rightSpace = 0;
        
        private DeviceOrientation orientation;
        
        
        void Start()
        {
            // 设置屏幕朝向参数
            Screen.orientation = ScreenOrientation.AutoRotation;
            Screen.autorotateToLandscapeLeft = true;
            Screen.autorotateToLandscapeRight = true;
            Screen.autorotateToPortrait = false;
            Screen.autorotateToPortraitUpsideDown = false;

            var rect = Screen.safeArea;
            // A zero width or NaN coordinates give no usable safe area, so both insets go back to
            // 0.
            if (rect.width == 0 || float.IsNaN(rect.x) || float.IsNaN(rect.width))
            {
                leftSpace = rightSpace = 0;
            }
            else
            {
                // Scales the safe-area x by width over screen width. Example: x 88, width 2260 and
                // screen 2436 give about 81.6, which the clamp reduces to 55.
                leftSpace = rect.x * rect.width / Screen.width;
                leftSpace = Mathf.Clamp(leftSpace, 0, 55);
                rightSpace = 0;
            }
            Debug.LogWarningFormat("Orientation={0} x={1}, width={2} left={3}", Input.deviceOrientation, rect.x, rect.width, leftSpace);
        }
        
        void Update()
        {
            // The field starts at the enum default, Unknown, so the first frame that reports a
            // real orientation runs this block.
            if (orientation != Input.deviceOrientation)
            {
                orientation = Input.deviceOrientation;
                
                var rect = Screen.safeArea;
                if (rect.width == 0 || float.IsNaN(rect.x) || float.IsNaN(rect.width))
                {
                    leftSpace = rightSpace = 0;
                }
                else
                {
                    var value = rect.x * rect.width / Screen.width;
                    value = Mathf.Clamp(value, 0, 55);
                    // For orientations other than the two landscape ones, such as FaceUp, neither
                    // inset changes, but the log and the event still happen.
                    if (orientation == DeviceOrientation.LandscapeLeft)
                    {
                        leftSpace = value;
                        rightSpace = 0;
                    }
                    else if (orientation == DeviceOrientation.LandscapeRight)
                    {
                        leftSpace = 0;
                        rightSpace = value;
                    }
                }
                Debug.LogWarningFormat("Update Orientation={0} x={1}, width={2} left={3}", Input.deviceOrientation, rect.x, rect.width, leftSpace);
                EventCenter.Trigger("device_orientation");
            }
        }
    }
}
