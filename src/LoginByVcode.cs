/*
 * Verification-code login panel. Sending a code asks the SDK for one and starts a 60-second
 * cooldown, during which the send button is swapped for a disabled one showing the seconds left.
 * Update restores the send button when the time runs out. The login button checks the number and
 * sends the number and code to the SDK. cdExpireTime and sendBtn.interactable carry the cooldown
 * between the send callbacks and Update.
 */
using Fish;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

public class LoginByVcode : MonoBehaviour
{
	public Text mobile;
	public Text vcode;
	public Button sendBtn;
    public Button sendDisableBtn;
    public Text sendDisableTxt;

	public float cdExpireTime;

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

    // Use this for initialization
    void Start ()
	{
		
	}

	// Update is called once per frame
	void Update ()
	{
		// A non-interactable send button is what marks a running cooldown.
		if (sendBtn && !sendBtn.interactable)
		{
            // The cast truncates: 12.8 s left shows 12, and below 1 s the button is restored.
            int left = (int)(cdExpireTime - Time.time);
            if (left > 0)
            {
                sendDisableTxt.text = string.Format("{0}秒", left);
            }
            else
            {
                sendBtn.interactable = true;
                // Resets the disabled button's label, which the countdown overwrote.
                sendDisableTxt.text = "获取验证码";
                sendDisableBtn.gameObject.SetActive(false);
                sendBtn.gameObject.SetActive(true);
            }
		}
	}

	public void OnSendVcode()
	{
		// Needs a leading 1 followed by at least ten digits; anything after those is not checked.
		if (!Regex.IsMatch(mobile.text, "^[1]+\\d{10}"))
		{
			MessageBox.Inst.Show("手机号码格式不正确");
			return;
		}
        Framework4Unity.Instance.sdkInterface.getLoginVerifyCode(mobile.text, delegate ()
        {
            cdExpireTime = Time.time + 60;      // 判断60秒的阻塞解除（属于网络正常，验证码下发预计10秒）
            sendBtn.interactable = false;
            sendBtn.gameObject.SetActive(false);
            sendDisableBtn.gameObject.SetActive(true);
        });
	}

    /// <summary>
    /// Unlike OnSendVcode, this uses the V5 call and skips the format check.
    /// </summary>
    public void OnV5SendVcode()
    {
        Framework4Unity.Instance.sdkInterface.getV5LoginVerifyCode(mobile.text, delegate ()
        {
            cdExpireTime = Time.time + 60;      // 判断60秒的阻塞解除（属于网络正常，验证码下发预计10秒）
            sendBtn.interactable = false;
            sendBtn.gameObject.SetActive(false);
            sendDisableBtn.gameObject.SetActive(true);
        });
    }

    public void OnClickLoginBtn()
	{
        // Reported before the check, so invalid numbers are counted too.
        BI.Inst.ReportBi(120011);
        if (!Regex.IsMatch(mobile.text, "^[1]+\\d{10}"))
		{
			MessageBox.Inst.Show("手机号码格式不正确");
			return;
		}
		Framework4Unity.Instance.sdkInterface.sdkLoginWithCode(mobile.text, vcode.text);
	}

	public void mobile_check(){
		if(!Regex.IsMatch(mobile.text, "^[1]+\\d{10}")){
			MessageBox.Inst.Show("手机号码格式不正确");
		}
	}
}
