/*
 * Hides the appleLogin and wechatLogin buttons when the SDK reports them unavailable. It then lays
 * out the remaining active login buttons in a row centred on x = 0, 154 units apart, keeping each
 * button's y.
 */
using Fish;
using UnityEngine;

public class LoginTypes : MonoBehaviour
{
    // 苹果登录
    public GameObject appleLogin;
    // 微信登录
    public GameObject wechatLogin;
    // 登录方式的容器
    public GameObject[] loginTypes;

    void Start()
    {
        if(appleLogin != null  && !Framework4Unity.Instance.sdkInterface.CanAppleLogin())
        {
            appleLogin.SetActive(false);
        }

        if(wechatLogin != null && !Framework4Unity.Instance.sdkInterface.isWXAppInstalled())
        {
            wechatLogin.SetActive(false);
        }

        // 1. 计算可用的登入方式个数
        var itemCount = 0;
        // Counts after the hiding above, so buttons just hidden are not counted.
        foreach (var type in loginTypes)
        {
            if(type.active)
            {
                itemCount ++;
            }
        }
        // 2. 计算每个登录方式的偏移量并重置远点位置
        var offsetX = 154;
        // Three buttons give 308, so x = -154, 0 and 154. Two give 154, so x = -77 and 77. One
        // button sits at 0.
        var offsetXAll = (itemCount - 1) * offsetX;
        var curIdx = 0;
        foreach (var type in loginTypes)
        {
            if (type.active)
            {
                var rectTrans = type.GetComponent<RectTransform>();
                // 以中点为圆心居中布局
                rectTrans.anchoredPosition = new Vector2(-offsetXAll / 2 + curIdx * offsetX, rectTrans.anchoredPosition.y);
                ++curIdx;
            }
        }
    }

    void Update()
    {

    }
}
