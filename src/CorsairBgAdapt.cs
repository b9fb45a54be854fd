using UnityEngine;

public class CorsairBgAdapt : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        // Maximum supported aspect ratio is 2:1; wider screens stretch the background
        // horizontally, e.g. 2.2 gives x scale 1.1.
        float rate = 30f / 15f;
        var screenRate = (float)Screen.width / Screen.height;
        if (screenRate > rate)//当前宽高比大于最大宽高比，重新设置缩放
        {
            transform.localScale = new Vector3(screenRate / rate, 1, 1);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
