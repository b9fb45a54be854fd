namespace Fish
{
    /// <summary>
    /// Reports the install channel (client id and platform) once a session, when the lobby is
    /// first shown.
    /// </summary>
    public class ChannelUtil
    {
        const int ChannelReportId = 120001;

        public static ChannelUtil Instance { get; } = new ChannelUtil();

        bool reported;

        public void BeginReport()
        {
            if (reported)
                return;
            reported = true;
            BI.Inst.ReportBi(ChannelReportId, "clientId", Global.clientId, "platform", Global.platform);
        }
    }
}
