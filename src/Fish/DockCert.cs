using UnityEngine;

namespace Fish
{
    /// <summary>
    /// Real-name button (CertificationButton): shown until the player is verified, then while the
    /// phone-binding countdown runs.
    /// </summary>
    public class DockCert : Dock
    {
        public DockCert() : base("ui_certification", "certification_btn", Position.Top, 10, false) { }

        void Start()
        {
            Refresh();
        }

        void OnEnable()
        {
            EventCenter.Listen("certification_reward", Refresh);
            EventCenter.Listen("bind_phone_reward", Refresh);
        }

        void OnDisable()
        {
            EventCenter.Ignore("certification_reward", Refresh);
            EventCenter.Ignore("bind_phone_reward", Refresh);
        }

        void Refresh(params object[] arr)
        {
            Certificate cert = Certificate.inst;
            if (!cert.isCertification || (!cert.isBindPhone && Certificate.bindNumberleftTime > 0))
                Show();
            else if (visible)
                Hide();
        }
    }
}
