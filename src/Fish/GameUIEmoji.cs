/*
 * Handles table chat. The panel sends either typed text or an emoji id through NetSender. Incoming
 * table_chat events show a text bubble or an emoji animation near the sender's seat for five
 * seconds. Each seat holds at most one display object in emojiInst: a new message replaces the old
 * one, and a leaving player's object is destroyed. A touch listener, enabled once the panel
 * finishes opening, closes the panel on a touch, and a cooldown advanced in Update limits how
 * often emojis can be sent.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
	public class GameUIEmoji : MonoBehaviour
	{
		public GameObject button;
		public GameObject panel;

		public GameObject emojiPrefab;
		public GameObject msgPrefab;

		public InputField chatContent;

		/// <summary>
		/// Indexed by absolute seat id, so seat ids must fall in 0 to 4.
		/// </summary>
		private GameObject[] emojiInst = new GameObject[5];

		private GameObject effectRoot;

		private TouchListener listener;

		/// <summary>
		/// Starts equal to the cooldown. Because sending needs the timer to be strictly greater,
		/// Update adds one frame before the first emoji is allowed.
		/// </summary>
		private float timer = cdTime;

		private const float cdTime = 3f;

		private void Start()
		{
			EventCenter.Listen("table_chat", OnEventTableChat);
			EventCenter.Listen("player_leave", OnEventPlayerLeave);

			listener = new TouchListener();
			// The listener does not swallow touches, so they still reach other handlers. It stays
			// disabled until ShowPanel finishes its animation.
			listener.swallow = false;
			listener.enable = false;
			listener.onTouchBegin += OnTouchBegin;
			TouchEngine.Add(listener);

			effectRoot = GameObject.FindGameObjectWithTag("EffectRoot");
		}

		private void OnDestroy()
		{
			EventCenter.Ignore("table_chat", OnEventTableChat);
			EventCenter.Ignore("player_leave", OnEventPlayerLeave);
			TouchEngine.Remove(listener);
		}

		public bool OnTouchBegin(Vector2 ptUI)
		{
			ClosePanel();
			// Returning false leaves the touch unconsumed.
			return false;
		}

		public void OnClick()
		{
			if (panel.activeSelf)
			{
				ClosePanel();
			}
			else
			{
				ShowPanel();
			}
		}

		public void OnClickSend()
		{
			if (chatContent.text != null && chatContent.text.Length > 0)
			{
				NetSender.SendChatMsg(chatContent.text);
				chatContent.text = "";
				ClosePanel();
			}
		}

		private void ShowPanel()
		{
			// Snaps the scale to zero, shows the panel, pops it to 1.1 over 0.1 seconds, settles
			// it at 1 over 0.05 seconds, and only then enables the touch listener.
			panel.RunAction(
				GAction.Sequence(
					GAction.ScaleTo(0f, 0, 0, 1),
					GAction.Show(),
					GAction.ScaleTo(0.1f, 1.1f, 1.1f, 1),
					GAction.ScaleTo(0.05f, 1, 1, 1),
					GAction.CallFunc(delegate()
					{
						listener.enable = true;
					})
				)
			);
		}

		private void ClosePanel()
		{
			panel.SetActive(false);
		}

		public void SelectEmoji(int id)
		{
			// Sending is allowed once more than 3 seconds have passed since the last emoji;
			// otherwise a tip is shown and the timer is not reset.
			if (timer > cdTime)
			{
				NetSender.SendEmoji(id.ToString());
				ClosePanel();
				timer = 0;
			}
	        else
	        {
				MessageTip2.Inst.Show(Config.Str("string_fayantaipinfanle"), MessageTip2.MessageTypes.skill);
	        }
		}

		private void OnEventTableChat(params object[] arr)
		{
			MsgTableChat msg = (MsgTableChat)arr[0];

			int seatId = msg.seatId;

			// For emoji messages, msg holds the emoji id as text; a non-numeric value makes
			// int.Parse throw.
			if (msg.isFace > 0)
			{
				int id = int.Parse(msg.msg);
				PlayChatEmoji(seatId, id);
			}
			else
			{
				PlayChatMsg(seatId, msg.msg);
			}
		}

		private void OnEventPlayerLeave(params object[] arr)
		{
			// Index 1 carries the seat id as a boxed int.
			int seatId = (int)arr[1];
			if (emojiInst[seatId] != null)
			{
				Destroy(emojiInst[seatId]);
			}
		}

		private void PlayChatMsg(int seatId, string msg)
		{
			if (effectRoot == null) return;

			if (emojiInst[seatId] != null)
			{
				Destroy(emojiInst[seatId]);
			}

			int relativeSeat = Position.GetRelativeSeat(seatId);
			Vector2 vec = Position.GetSeatPositionUI(relativeSeat);
			// Relative seats above 2 place the bubble 200 units below the seat position; other
			// seats place it 200 units above.
			vec.y += relativeSeat > 2 ? -200 : 200;

			GameObject go = GameObject.Instantiate<GameObject>(msgPrefab, effectRoot.transform);
			if (go == null) return;
			emojiInst[seatId] = go;
			go.SetActive(true);
			go.transform.localPosition = vec;
			Text text = go.transform.GetComponentInChildren<Text>();
			text.text = msg;

			StartCoroutine(UpdateChatMsgContentSize(go, text));

			// The object is destroyed after 5 seconds. Its slot then holds a destroyed object,
			// which Unity's null check treats as null.
			Destroy(go, 5f);
		}

		private IEnumerator UpdateChatMsgContentSize(GameObject go, Text text)
		{
			// Waits one frame before reading the text's size.
			yield return null;

			Vector2 size = text.gameObject.GetComponent<RectTransform>().sizeDelta;
			// Pads the text size by 50 by 24 and enforces a minimum of 169 by 92. For example,
			// text of 100 by 30 becomes 150 by 54, which is then raised to 169 by 92.
			float width = size.x + 50;
			float height = size.y + 24;
			if (width < 169)
			{
				width = 169;
			}
			if (height < 92)
			{
				height = 92;
			}
			go.GetComponent<RectTransform>().sizeDelta = new Vector2(width, height);
		}

		private void PlayChatEmoji(int seatId, int id)
		{
			if (effectRoot == null) return;

			if (emojiInst[seatId] != null)
			{
				Destroy(emojiInst[seatId]);
			}

			int relativeSeat = Position.GetRelativeSeat(seatId);
			Vector2 vec = Position.GetSeatPositionUI(relativeSeat);
			vec.y += relativeSeat > 2 ? -200 : 200;

			GameObject go = GameObject.Instantiate<GameObject>(emojiPrefab, effectRoot.transform);
			if (go == null) return;
			emojiInst[seatId] = go;
			go.SetActive(true);
			go.transform.localPosition = vec;
			Animator ani = go.GetComponentInChildren<Animator>();
			// The animator state name is built from the id, so id 3 plays "chat_emoji_3".
			ani.Play("chat_emoji_" + id);
			Destroy(go, 5f);
		}

		private void Update()
		{
			// Once the cooldown has passed, the timer stops growing.
			if (timer > cdTime) return;
			timer += Time.deltaTime;
		}
	}
}
