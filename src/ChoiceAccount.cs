/*
 * Pops the account-choice panel open with a scale animation and fills its item slots from
 * Global.userList, selecting the first entry. Clicking a slot moves the single selection there.
 * Confirming logs in through the SDK with the selected slot's token.
 */
using Fish;
using Newtonsoft.Json.Linq;
using UnityEngine;

public class ChoiceAccount : MonoBehaviour
{
    public ChoiceAccountItem[] userList;

    void OnEnable()
    {
        transform.localScale = new Vector3(0.2f, 0.2f , 1f);
        // Scales from 0.2 up to 1.1 over 0.16 s, then settles at 1.0 over 0.2 s.
        gameObject.RunAction(
            GAction.Sequence(
                GAction.ScaleTo(0.08f*2, 1.1f, 1.1f, 1f).Ease(EaseType.QuadOut),
                GAction.ScaleTo(0.1f*2, 1.0f, 1.0f, 1f).Ease(EaseType.QuadIn)
            )
        );

        JArray userList0 = Global.userList;

        // With no list nothing is refreshed, so the slots keep whatever data they last had.
        if (userList0 != null)
        {
            int index = 0;
            // At most five accounts are shown: with seven accounts only entries 0 to 4 fill slots,
            // and entry 0 starts selected.
            for (; index < userList0.Count && index < 5; ++index)
            {
                this.userList[index].SetData((JObject)userList0[index]);
                if (index == 0)
                {
                    this.userList[index].selected = true;
                }
                else
                {
                    this.userList[index].selected = false;
                }
            }
            // Slots past the filled ones are hidden through SetData(null).
            for (; index < userList.Length; ++index)
            {
                this.userList[index].SetData(null);
            }
        }
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnConfirm()
    {
        for (int i = 0; i < userList.Length; ++i)
        {
            // Only the first selected slot is used.
            if (userList[i].selected)
            {
                Choice(userList[i].userId, userList[i].token);
                break;
            }
        }
    }

    public void OnClickChoice(int index)
    {
        for (int i = 0; i < userList.Length; ++i)
        {
            // An index outside the slot range leaves nothing selected.
            userList[i].selected = (i == index);
        }
    }

    private void Choice(int userId, string token)
    {
        // Only the token is passed on to the login; userId is not used.
        Framework4Unity.Instance.sdkInterface.loginByToken(token);
    }
}
