namespace Fish
{
    /// <summary>
    /// The player's mail box. The list and read replies both carry the whole list; a good one is
    /// handed to the mail view with "mail_update".
    /// </summary>
    public class Mail
    {
        public static Mail inst = new Mail();

        public void SetMailData(MsgMail msg)
        {
            // code is -1 when the reply has none; a positive code is a failure.
            if (msg.code > 0)
                return;
            EventCenter.Trigger("mail_update", msg);
        }
    }
}
