using TMPro;

namespace Fish
{
    /// <summary>
    /// The exchange-code window (ui_lobby/code, lobby menu "btn_code"): the typed code goes to the
    /// server as user fishExCode; Handler.OnCodeViewReward shows the gifts or why it was refused.
    /// </summary>
    public class ExchangeCode : WindowBase
    {
        public TMP_InputField inputCode;

        public void OnBtnOk()
        {
            NetSender.SendFishMsg("user", "fishExCode", "code", inputCode.text);
        }

        public void OnBtnClose()
        {
            CloseWindow();
        }
    }
}
