/*
 * Shows one slot in the account list. SetData shows or hides the slot, stores the account's id and
 * token and writes a placeholder label. It then fetches the name and level from the server and
 * rewrites the label when the reply arrives. The selected property keeps the highlight image in
 * step with the stored state.
 */
using System.Collections.Generic;
using Fish;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ChoiceAccountItem : MonoBehaviour
{
    public Image                selectedImg;
    public Text 				userTxt;
    public int 					userId;
    public string               token;
    private bool                state;

    public bool                 selected
    {
        get { return state; }
        // The setter is the only place the highlight image is shown or hidden.
        set { selectedImg.gameObject.SetActive(value); state = value; }
    }

    public void SetData(JObject data)
    {
        if(data == null)
        {
            gameObject.SetActive(false);
            return;
        }
        gameObject.SetActive(true);
        userId = (int)data["id"];
        token = (string)data["token"];

        // Placeholder with an empty name and level 1 until the server reply replaces it.
        userTxt.text = string.Format("{0} ({1}) Lv{2}", userId, "", 1);
        // The sorted dictionary hands the parameters to GetUrlParamsWithCode in key order.
        SortedDictionary<string, string> paramDict = new SortedDictionary<string, string>();
        paramDict.Add("clientId", Global.clientId);
        paramDict.Add("userId", userId.ToString());
        paramDict.Add("time", Utils.GetTimeStamp().ToString());
        paramDict.Add("token", Global.token);
        string param = Utils.GetUrlParamsWithCode(paramDict);

        // A nonzero transport code and a result code other than 0 show different tips; in both
        // cases the label keeps its placeholder.
        Utils.HttpGet(Utils.AdjustUrl(Global.srvUrl) + "fish3d/sales/getUserInfo?" + param, 5000, delegate (int code, string response) {
            if (code == 0)
            {
                var result = (JObject)JObject.Parse(response)["result"];
                if (result != null && (int)result["code"] == 0)
                {
                    string nickname = (string)result["name"];
                    int userLv = (int)result["level"];
                    // userId is read when the reply arrives, so a SetData call made before the
                    // reply changes which id is shown.
                    userTxt.text = string.Format("{0} ({1}) Lv{2}", userId, nickname, userLv);
                }
                else
                {
                    MessageTip.Inst.Show("获取用户信息失败", 2);
                }
            }
            else
            {
                MessageTip.Inst.Show("网络异常，请稍后重试", 2);
            }
        });
    }
    
    void Start()
    {
    }

    void Update()
    {
    }
}
