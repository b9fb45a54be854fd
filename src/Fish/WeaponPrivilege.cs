/*
 * Lists the cannon privileges from the server's MsgWeaponPrivilege. Start requests it with a
 * "weapon_privilege" message, and the matching event stores the reply in msg, building the list
 * only the first time. Later rebuilds go through Refresh, which ForgeView calls after a forge.
 * While the panel is collapsed, a single line rotates through privilegeLoop every 3 s. When
 * msg.countdown is positive, a promotion button with a per-second countdown appears and the
 * WeaponPromotion popup opens with the same message.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;

namespace Fish
{
    public class WeaponPrivilege : MonoBehaviour
    {
        public GameObject btnMore;
        public TextMeshProUGUI loopText;
        public GameObject scrollView;
        public UIScrollView content;
        public Transform arrow;

        public GameObject btnPromotion;
        public UnityEngine.UI.Text countdown;

        /// <summary>
        /// Holds the last reply received. OnTick decrements its countdown field directly, so the
        /// count runs down on the message object itself.
        /// </summary>
        MsgWeaponPrivilege msg;
        int loopIndex;
        /// <summary>
        /// False until the first Refresh finishes. While false, each incoming message triggers
        /// Refresh; afterwards messages are only stored.
        /// </summary>
        bool refreshed;

        public void OnBtnPromotion()
        {
            UIPopup.Load<WeaponPromotion>("ui_lobby", "weapon_promotion", false).SetData(msg);
        }

        public void OnBtnMore()
        {
            // Toggles the list. The collapsed state shows the rotating line, and the expanded
            // state stops its rotation.
            SetPanelVisible(!scrollView.activeSelf);
            if (!scrollView.activeSelf)
            {
                SetLoopText();
                StartLoop();
            }
            else
            {
                StopLoop();
            }
        }

        void Start()
        {
            // btnMore is shown only when the configured top weapon id is above 2149.
            btnMore.SetActive(PlayerInfo.WeaponInfo.maxWeaponId > 2149);

            EventCenter.Listen("weapon_privilege", OnEvtWeaponForge);
            EventCenter.Listen("weapon_gift_buy", OnEvtWeaponGiftBuy);
            NetSender.SendFishMsg("game", "weapon_privilege");
        }

        void OnDestroy()
        {
            EventCenter.Ignore("weapon_privilege", OnEvtWeaponForge);
            EventCenter.Ignore("weapon_gift_buy", OnEvtWeaponGiftBuy);
        }

        void OnEvtWeaponForge(params object[] arr)
        {
            msg = arr[0] as MsgWeaponPrivilege;
            if (!refreshed)
            {
                Refresh();
            }
        }

        public void Refresh()
        {
            if (msg == null)
            {
                return;
            }

            // The panel is made visible while the rows are copied, and its final state is set
            // afterwards.
            StopLoop();
            SetPanelVisible(true);
            content.Clear(false);

            int n = 0;
            // n is declared outside the loop so the locked rows continue the index. With 2
            // unlocked and 3 locked privileges, copies 0 and 1 are unlocked and copies 2 to 4 are
            // locked.
            for (; n < msg.privilegeUnlocked.Count; ++n)
            {
                GameObject go = content.Copy(n);
                Image icon = go.GetComponentInChildren<Image>();
                TextMeshProUGUI text = go.GetComponentInChildren<TextMeshProUGUI>();
                icon.sprite = Asset.LoadSprite("atlas_gun", "gun_icon_select");
                text.text = msg.privilegeUnlocked[n];
                text.color = new Color(0.988f, 0.855f, 0.239f);
            }

            for (int i = 0; i < msg.privilegelocked.Count; ++i)
            {
                GameObject go = content.Copy(n + i);
                Image icon = go.GetComponentInChildren<Image>();
                TextMeshProUGUI text = go.GetComponentInChildren<TextMeshProUGUI>();
                icon.sprite = Asset.LoadSprite("atlas_gun", "gun_icon_locked");
                text.text = msg.privilegelocked[i];
                text.color = new Color(0.624f, 0.741f, 0.945f);
            }

            // The first Refresh leaves the panel collapsed. Later calls expand it when at least
            // one privilege is unlocked.
            SetPanelVisible(refreshed && msg.privilegeUnlocked.Count > 0);
            SetLoopText();
            if (!scrollView.activeSelf)
            {
                StartLoop();
            }

            //是否可点击晋升
            if (msg.countdown > 0)
            {
                // Each Refresh with time left restarts the 1 s ticker and opens the promotion
                // popup again through OnBtnPromotion.
                btnPromotion.SetActive(true);
                countdown.text = Utils.FormatCountdown(msg.countdown);
                CancelInvoke("OnTick");
                InvokeRepeating("OnTick", 1.0f, 1.0f);
                OnBtnPromotion();
            }
            else
            {
                btnPromotion.SetActive(false);
            }

            refreshed = true;
        }

        /// <summary>
        /// A gift purchase stops the countdown and hides the promotion button. WeaponPromotion
        /// closes on the same event.
        /// </summary>
        void OnEvtWeaponGiftBuy(params object[] arr)
        {
            CancelInvoke("OnTick");
            btnPromotion.SetActive(false);
        }

        void SetPanelVisible(bool visible)
        {
            scrollView.SetActive(visible);
            // A y scale of -1 flips the arrow while the panel is collapsed.
            arrow.localScale = new Vector3(1, visible ? 1 : -1, 1);
        }

        void OnTick()
        {
            if (msg.countdown > 0)
            {
                // The post-decrement shows the current value and then lowers it. Starting from 3
                // the text shows 3, 2 and 1, and the next tick at 0 shows 00:00:00 and hides the
                // button.
                countdown.text = Utils.FormatCountdown(msg.countdown--);
            }
            else
            {
                CancelInvoke("OnTick");
                countdown.text = "00:00:00";
                btnPromotion.SetActive(false);
            }
        }

        void SetLoopText()
        {
            if (msg.privilegeLoop.Count > 0)
            {
                // The index is clamped because a newer message may carry fewer loop entries; for
                // example, index 4 with 3 entries becomes 2.
                loopIndex = Mathf.Min(loopIndex, msg.privilegeLoop.Count - 1);
                loopText.text = msg.privilegeLoop[loopIndex];
                loopText.color = new Color(0.988f, 0.855f, 0.239f);
            }
            else if (msg.privilegeUnlocked.Count > 0)
            {
                // Without loop entries, the first unlocked privilege is shown, or else the first
                // locked one, in the locked-row color.
                loopText.text = msg.privilegeUnlocked[0];
                loopText.color = new Color(0.624f, 0.741f, 0.945f);
            }
            else
            {
                loopText.text = msg.privilegelocked[0];
                loopText.color = new Color(0.624f, 0.741f, 0.945f);
            }
        }

        void StartLoop()
        {
            // With one entry or none there is nothing to rotate, so no Loop is scheduled.
            if (msg.privilegeLoop.Count > 1)
            {
                Invoke("Loop", 3.0f);
            }
        }

        void StopLoop()
        {
            CancelInvoke("Loop");
        }

        void Loop()
        {
            // Slides the text up 30 over 0.5 s, jumps it to -30, switches to the next entry with
            // wraparound, then slides it back to 0 over 0.5 s.
            Sequence seq = DOTween.Sequence();
            seq.Append(loopText.rectTransform.DOAnchorPosY(30.0f, 0.5f));
            seq.Append(loopText.rectTransform.DOAnchorPosY(-30.0f, 0.0f));
            seq.AppendCallback(delegate
            {
                loopIndex = (loopIndex + 1) % msg.privilegeLoop.Count;
                loopText.text = msg.privilegeLoop[loopIndex];
            });
            seq.Append(loopText.rectTransform.DOAnchorPosY(0.0f, 0.5f));
            // The next Loop is scheduled 3 s after this one starts, so the text rests about 2 s
            // between slides. StopLoop cancels this pending call.
            Invoke("Loop", 3.0f);
        }
    }
}
