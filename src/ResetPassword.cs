/*
 * Password reset panel. The send button validates the new password and the number, asks the SDK
 * for a code and starts a 60-second cooldown that Update counts down. The confirm button sends the
 * number, new password and code to the SDK. LoginPanel calls clearText before activating the
 * panel, so that OnEnable empties the input fields.
 */
using Fish;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

public class ResetPassword : MonoBehaviour
{
    public Text mobile;
    public Text new_passwd;
    public InputField new_passwdIF;
    public Text vcode;
    public InputField vcodeIF;
    public Button sendBtn;
    public Button loginBtn;
    public float cdExpireTime;
    public Button sendDisableBtn;
    public Text sendDisableTxt;

    /// <summary>
    /// Once clearText sets it to "clear" it is never reset, so every later enable also empties the
    /// fields.
    /// </summary>
    private string clearFlags;

    void Start()
    {

    }

    void Update()
    {
        // A non-interactable send button marks a running cooldown, which ends at cdExpireTime in
        // Time.time.
        if (!sendBtn.interactable)
        {
            // The cast truncates, so 0.6 s left gives 0, which restores the buttons.
            int left = (int)(cdExpireTime - Time.time);
            if (left > 0)
            {
                sendDisableTxt.text = string.Format("{0}秒", left);
            }
            else
            {
                sendBtn.interactable = true;
                sendBtn.gameObject.SetActive(true);
                sendDisableBtn.gameObject.SetActive(false);
            }
        }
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
        if (clearFlags == "clear")
        {
            new_passwdIF.text = "";
            vcodeIF.text = "";
        }
    }

    public void OnSendVcode()
    {
        // The password is checked first, and && stops at the first failure, so only one message
        // shows.
        if (passwd_check() && mobile_check())
        {
            Framework4Unity.Instance.sdkInterface.getLoginVerifyCode(mobile.text, delegate ()
            {
                cdExpireTime = Time.time + 60;      // 判断60秒的阻塞解除（属于网络正常，验证码下发预计10秒）
                sendBtn.interactable = false;
                sendBtn.gameObject.SetActive(false);
                sendDisableBtn.gameObject.SetActive(true);
            });
        }
    }

    public void OnClickLoginBtn() 
	{
        // Only the password is checked here. The code comes from the vcode Text and the password
        // from new_passwdIF.
        if (passwd_check()){ 
           Framework4Unity.Instance.sdkInterface.sdkResetPassword(mobile.text, new_passwdIF.text, vcode.text);
        }
	}

    public void clearText()
    {
        clearFlags = "clear";
    }

    public void OnPasswdEndEdit() {
        passwd_check();
    }

    public void OnMobileEndEdit() {
        mobile_check();
    }

    bool passwd_check() {
        string input = new_passwdIF.text;
        // Passes when the text contains a digit, a letter and at least six characters: "abc123"
        // passes, while "abcdef" and "ab12" fail.
        string pattern = @"
            (?=.*[0-9])                     #必须包含数字
            (?=.*[a-zA-Z])                  #必须包含小写或大写字母
            .{6,20}                         #至少8个字符，最多30个字符
            ";
        Regex pwdRegex = new Regex(pattern, RegexOptions.IgnorePatternWhitespace | RegexOptions.Multiline);
        bool type_pwd = pwdRegex.IsMatch(input);
        if (!type_pwd) {
            MessageBox.Inst.Show("新密码必须包含字母和数字，6-20字符");
            return false;
        }
        return true;
    }

    bool mobile_check() {
        // Needs a leading 1 followed by at least ten digits; anything after those is not checked.
        if (!Regex.IsMatch(mobile.text, "^[1]+\\d{10}")) {
            MessageBox.Inst.Show("手机号码格式不正确");
            return false;
        }
        return true;
    }
}
