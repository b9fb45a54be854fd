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
            EventCenter.Listen("certification_reward", OnEvtCertified);
            EventCenter.Listen("bind_phone_reward", Refresh);
        }

        void OnDisable()
        {
            EventCenter.Ignore("certification_reward", OnEvtCertified);
            EventCenter.Ignore("bind_phone_reward", Refresh);
        }

        /// <summary>Verified: a button still shown counts the phone-binding time down instead.</summary>
        void OnEvtCertified(params object[] arr)
        {
            Refresh();
            if (go != null)
                go.GetComponent<CertificationButton>().ResetCount();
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
