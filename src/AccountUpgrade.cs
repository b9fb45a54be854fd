/*
 * Binds a mobile number to the current user. The send button validates the number, asks the SDK
 * for a verification code and starts a 60-second cooldown. The confirm button validates the number
 * and code before asking the SDK to bind them to Me.userId. The cooldown lives in cdExpireTime and
 * btnSend.interactable, which Update reads every frame to count down and swap the buttons back.
 * After the bind callback runs, the parsed number goes into Me.mobile and the panel destroys
 * itself.
 */
using Fish;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class AccountUpgrade : MonoBehaviour {
    public Text tips;
    public InputField mobileIF;
    public InputField passwdIF;
    public InputField vcode;
    public Button btnSend;
    public Text sendDisableTxt;
    public Button btnSendDisable;
    public Button btnOk;
    public Button btnClose;
    /// <summary>
    /// Time.time at which the send cooldown ends; it only matters while btnSend is not
    /// interactable.
    /// </summary>
    private float cdExpireTime;

    void Start() {
        tips.text = "您正在绑定用户ID: " + Me.userId.ToString();
    }

    void Update() {
        if (!btnSend.interactable) {
            // The cast truncates, so 59.7 seconds left shows as 59. Below one second left reads as
            // 0, which already restores the send button.
            int left = (int)(cdExpireTime - Time.time);
            if (left > 0) {
                sendDisableTxt.text = string.Format("{0}秒", left);
            }
            else {
                btnSend.interactable = true;
                btnSend.gameObject.SetActive(true);
                btnSendDisable.gameObject.SetActive(false);
            }
        }
    }

    public void OnClickSendBtn() {
        if (mobile_check()) {
            // The cooldown starts only when the SDK invokes this delegate, so the button stays
            // usable until then.
            Framework4Unity.Instance.sdkInterface.getV5LoginVerifyCode(mobileIF.text, delegate () {
                cdExpireTime = Time.time + 60;              // 判断60秒的阻塞解除（属于网络正常，验证码下发预计10秒）
                btnSend.interactable = false;
                btnSend.gameObject.SetActive(false);
                btnSendDisable.gameObject.SetActive(true);
            });
        }
        
    }

    public void OnClickOkBtn() {
        if (mobile_check() && vcode_check()) {
            Framework4Unity.Instance.sdkInterface.bindMobile(mobileIF.text, vcode.text, Me.userId.ToString(), delegate () {
                // TryParse writes 0 into Me.mobile if the text does not parse.
                long.TryParse(mobileIF.text, out Me.mobile);
                MessageTip.Inst.Show("升级账号成功", 2);
                Destroy(gameObject);
            });
        }
    }

    public void OnClickCloseBtn() {
        Destroy(gameObject);
    }

    public void OnPasswdEndEdit() {
    }

    public void OnMobileEndEdit() {
        mobile_check();
    }

    /// <summary>
    /// For single-line text this passes when the code has at least six characters and contains a
    /// digit: "123456" passes, while "12345" and "abcdef" fail.
    /// </summary>
    bool vcode_check() {
        string input = vcode.text;
        string pattern = @"
            (?=.*[0-9])                     #必须包含数字
            .{6}                         #6个字符
            ";
        Regex pwdRegex = new Regex(pattern, RegexOptions.IgnorePatternWhitespace);
        bool type_pwd = pwdRegex.IsMatch(input);
        if (!type_pwd) {
            MessageBox.Inst.Show("验证码输入错误");
            return false;
        }
        return true;
    }

    /// <summary>
    /// Needs a leading 1 followed by at least ten digits, e.g. "13800138000"; characters after
    /// those are not checked.
    /// </summary>
    bool mobile_check() {
        if (!Regex.IsMatch(mobileIF.text, "^[1]+\\d{10}")) {
            MessageBox.Inst.Show("手机号码格式不正确");
            return false;
        }
        return true;
    }
}
