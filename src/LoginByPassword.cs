/*
 * Password login panel that pops in with a scale animation when enabled. It shows the back button
 * only when "shanyan" is set in any of the three Global login type fields. It sends the entered
 * number and password to the SDK.
 */
using System;
using System.Text.RegularExpressions;
using Fish;
using UnityEngine;
using UnityEngine.UI;

public class LoginByPassword : MonoBehaviour 
{
	public GameObject 			backBtn;

	public Text 				mobile;
	public InputField 			password;

    void OnEnable() {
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
		if("shanyan".Equals(Global.loginTypeAuto) || 
			"shanyan".Equals(Global.loginTypeLeft) ||
			"shanyan".Equals(Global.loginTypeRight))
		{
			backBtn.SetActive(true);
		}
		else
		{
			backBtn.SetActive(false);
		}	
	}

	// Update is called once per frame
	void Update () 
	{
		
	}

	public void OnClickLogin()
	{
        BI.Inst.ReportBi(120011);
        // No format check runs before this call, and the third argument is passed empty.
        Framework4Unity.Instance.sdkInterface.sdkLoginWithPassword(mobile.text, password.text, "");
	}

	public void mobile_check(){
		// This check only shows a message; it does not block anything.
		if(!Regex.IsMatch(mobile.text, "^[1]+\\d{10}")){
			MessageBox.Inst.Show("手机号码格式不正确");
		}
	}
}
