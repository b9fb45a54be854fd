/*
 * Panel that starts the "shanyan" login. Clicking hides the panel and asks the SDK for that login
 * type. Each "shanyan_show_failed" event brings the panel back: the first failure only reshows it,
 * and later ones also show a tip.
 */
using Fish;
using UnityEngine;

public class LoginByShanyan : MonoBehaviour
{
    public GameObject backBtn;

    private int retryCount;

    // Use this for initialization
    void Start()
    {
        retryCount = 0;
        // Registered with EventCenter rather than tied to enable, so the handler still runs while
        // the panel is hidden and can reactivate it; OnDestroy removes it.
        EventCenter.Listen("shanyan_show_failed", OnShowShanyanFailed);
    }

    void OnDestroy()
    {
        EventCenter.Ignore("shanyan_show_failed", OnShowShanyanFailed);
    }

    void OnEnable()
    {
        transform.localScale = new Vector3(0.2f, 0.2f, 1f);
        gameObject.RunAction(
            GAction.Sequence(
                GAction.ScaleTo(0.08f * 2, 1.1f, 1.1f, 1f).Ease(EaseType.QuadOut),
                GAction.ScaleTo(0.1f * 2, 1.0f, 1.0f, 1f).Ease(EaseType.QuadIn)
            )
        );
    }

    private void OnShowShanyanFailed(params object[] parms)
    {
        // Reset only in Start, so it counts failures over the panel's whole lifetime.
        retryCount += 1;
        gameObject.SetActive(true);
        if (retryCount > 1)
        {
            MessageTip.Inst.Show("未获取到本机号码，请重试或选择其他方式登录", 2);
        }
    }

    public void OnClickShanyan()
    {
        gameObject.SetActive(false);
        Framework4Unity.Instance.sdkInterface.loginByType("shanyan");
    }

    // Update is called once per frame
    void Update()
    {

    }
}
