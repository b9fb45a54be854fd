/*
 * Shows a reward info bubble and hides it on the first left click outside its area. Update
 * activates bg on the first frame, then checks each press against a rectangle around the object's
 * screen position. Once the bubble is hidden, autoHide stays set and Update does nothing more.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 无闪烁动画
/// </summary>
namespace Fish
{
    public class customeRewardInfoTip : MonoBehaviour {
        public Image bg;

        /// <summary>
        /// If already true when Update first runs, the bubble is never activated by this component.
        /// </summary>
        public bool autoHide;
        public Image bg1;
        public Image bg2;

        /// <summary>
        /// Edges count as inside: x from rect.x to rect.x + width, y from rect.y to rect.y +
        /// height.
        /// </summary>
        bool isInRect(float x, float y, Rect rect)
        {
            if (x > rect.x + rect.width)
            {
                return false;
            }
            if (x < rect.x)
            {
                return false;
            }
            if (y < rect.y)
            {
                return false;
            }
            if (y > rect.height + rect.y)
            {
                return false;
            }
            return true;
        }

        
        void Update()
        {
            //排除自动隐藏
            if (autoHide)
            {
                return;
            }

            //初始
            if (!bg.gameObject.activeSelf)
            {
                bg.gameObject.SetActive(true);
            }
            else
            {
                if (Input.GetMouseButtonDown(0))
                {
                    //点击位置
                    Vector3 clickPos = Input.mousePosition;
                    //物体屏幕坐标
                    Vector3 sPos = Camera.main.WorldToScreenPoint(this.transform.position);
                    //红包位置范围，以红包中心为坐标
                    float hongW = 320;
                    float hongH = 101;
                    float hongX = 10;
                    float hongY = 20;
                    if (bg2.gameObject.active)
                    {
                        hongW = 120;
                        hongH = 85;
                        hongX = 0;
                        hongY = 0;
                    }
                    // The default values give a 320-wide area centred horizontally on the point,
                    // starting 10 above it and 81 high; with bg2 active, the area is 120 by 85
                    // starting at the point.
                    Rect rect = new Rect(sPos.x-hongW/2+0, sPos.y + hongX, hongW, hongH - hongY);
                    if (!isInRect(clickPos.x, clickPos.y, rect))
                    {
                        autoHide = true;
                        bg.gameObject.SetActive(false);
                    }
                }
            }
        }

    }

}
