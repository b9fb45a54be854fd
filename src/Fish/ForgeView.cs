/*
 * Drives the cannon forging panel. InitData reads the four crystal counts from Bag and the next
 * step's costs from Config.GetForge(Me.weaponId), then fills the labels. OnBtnForge checks those
 * cached counts, locks the button and sends the forge request. The reply arrives as a
 * "weapon_forge" event in OnEvtWeaponForge, which records success or the error text and starts a
 * timed effect chain through Invoke. On failure the chain ends in OnForgeFail; on success it sets
 * the animator's aniType to 1, and OnForgeSuccess or SkipEffect then unlock the button, reload the
 * data and refresh the linked WeaponPrivilege 0.4 s later. Event listeners and the preview cannon
 * exist only between OnEnable and OnDisable.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace Fish
{
	public class ForgeView : MonoBehaviour
	{
		public Button btnForge;
		public Image selected;
		public Text curForgeWeapon;
		public Text forgeText;
		public TextMeshProUGUI forgeFailText;
		public Text redNum;
		public Text blueNum;
		public Text yellowNum;
		public Text purpleNum;
		public TextMeshProUGUI weaponFunction1;
		public TextMeshProUGUI weaponFunction2;
		/// <summary>
		/// InitData sets this text from forge.eldstone, and OnBtnUseRawCrystal parses it back as an
		/// int to compare it with textRawNum.
		/// </summary>
		public Text labRawCrystalNum;		// 需要原晶石
		public Text textRawNum;				// 原晶石
		public Text curWeapon;
		public Text needDiamondText;
		public GameObject battery;		// 炮台

		/// <summary>
		/// Either 0 or 1. It is sent unchanged with the forge request and reset to 0 after a
		/// successful reply or a reply with reason 2.
		/// </summary>
		public int isUseRawCrystal;			// 是否在用

		public int curForgeWeaponId;
		
		/// <summary>
		/// OnForgeFail shows this message. It is replaced by the server's errorInfo text when the
		/// reply's reason has an entry.
		/// </summary>
		public string info = Config.Str("string_duanzaoshibai");
		
		public Animator ani;		// 动画机

		/// <summary>
		/// OnEvtWeaponForge sets this before the effect chain starts, and OnForgeEffect reads it 2
		/// s later.
		/// </summary>
		public bool isSuccess;		// 是否成功

		/// <summary>
		/// The preview cannon is created under battery in OnEnable, shaken in OnAddParticleStage2
		/// and destroyed in OnDisable.
		/// </summary>
		WeaponBase	weapon;
		
		public GameObject bub1;
		public GameObject bub2;
		public GameObject bub3;
		public GameObject bub4;
		
		public Transform bg;
		public Transform btn1;
		public Transform btn2;
		public Transform btn3;
		public Transform btn4;
		
		GameObject btnObj1;
		GameObject btnObj2;
		GameObject btnObj3;
		GameObject btnObj4;
		
		GameObject particle1;
		GameObject particle2;

		public int		testGunId = 1;
		
		/// <summary>
		/// InitData caches the costs of the next forge step and the counts held. OnBtnForge
		/// compares these cached values instead of reading the bag again.
		/// </summary>
		int costRed;
		int costBlue;
		int costYellow;
		int costPurple;
		
		int haveRed;
		int haveBlue;
		int haveYellow;
		int havePurple;
		
		/// <summary>
		/// Stays true until InitData first gets past the cost checks, so the shortage bubbles pop
		/// at most once per component lifetime. The max-level return and the missing-config returns
		/// leave it true.
		/// </summary>
		bool isShow = true;

		public GameObject manji;
		public GameObject manjiSp;
		
		void InitData()
		{
			BagItemInfo redInfo = Bag.inst.GetItemInfoById(3114);
			BagItemInfo blueInfo = Bag.inst.GetItemInfoById(3112);
			BagItemInfo yellowInfo = Bag.inst.GetItemInfoById(3113);
			BagItemInfo purpleInfo = Bag.inst.GetItemInfoById(3111);
			haveRed = redInfo == null ? 0 : redInfo.count;
			haveBlue = blueInfo == null ? 0 : blueInfo.count;
			haveYellow = yellowInfo == null ? 0 : yellowInfo.count;
			havePurple = purpleInfo == null ? 0 : purpleInfo.count;
			
			// 满级
			if (Me.weaponId >= PlayerInfo.WeaponInfo.maxWeaponId)
			{
				// At the top weapon there is no next cost, so each label shows the held count
				// followed by "/--". The function line is hidden and manji is swapped for manjiSp.
				redNum.text = string.Format("{0}/--", haveRed);
				blueNum.text = string.Format("{0}/--", haveBlue);
				yellowNum.text = string.Format("{0}/--", haveYellow);
				purpleNum.text = string.Format("{0}/--", havePurple);
				curForgeWeapon.text = string.Format("--");
				
				curWeapon.text = Config.GetWeapon(Me.weaponId).multiple.ToString();
				needDiamondText.text = "0";

				weaponFunction1.gameObject.SetActive(false);
				manji.SetActive(false);
				manjiSp.SetActive(true);
				return;
			}

			Config.Forge forge = Config.GetForge(Me.weaponId);
			// Without a forge entry for the current weapon, the labels keep whatever values they
			// had before.
			if(forge == null)return;

			selected.gameObject.SetActive(false);

			Config.Weapon nextWeapon = Config.GetWeapon(forge.weapon_unlock);
			if (nextWeapon == null)	
				return;
			
			curForgeWeapon.text = nextWeapon.multiple.ToString();	// 目标炮台倍数

			curWeapon.text = Config.GetWeapon(Me.weaponId).multiple.ToString();
			
			costRed = forge.redcrystal;
			costBlue = forge.bluecrystal;
			costYellow = forge.yellowcrystal;
			costPurple = forge.purplecrystal;
			
			labRawCrystalNum.text = forge.eldstone.ToString();			// 升级特殊需要原晶石

			// 红小魔石需要的数量进行比较
			CheckLabNum(redNum, costRed, haveRed, bub1, isShow);
			// 蓝小魔石需要的数量进行比较
			CheckLabNum(blueNum, costBlue, haveBlue, bub2, isShow);
			// 黄小魔石需要的数量进行比较
			CheckLabNum(yellowNum, costYellow, haveYellow, bub3, isShow);
			// 紫小魔石需要的数量进行比较
			CheckLabNum(purpleNum, costPurple, havePurple, bub4, isShow);
			
			isShow = false;
			
			// 20 is the diamond amount that OnEvtWeaponForge deducts on success and on reason 1.
			// Only the text color changes here.
			if (HandlerPlayerProperty.inst.diamond < 20)
			{
				needDiamondText.color = Color.red;
			}

			// The arena bonus line is filled only when room 28010 is listed. For weapon 2136 the
			// current bonus shows as 0% instead of being read from Config.GetWeaponForge.
			if (RoomList.inst.GetRoomInfo(28010) != null)
			{
				if (Me.weaponId == 2136)
				{
					weaponFunction1.text = "<color=#F3E51D>炮台能力:</color><color=#46FFFFFF>竞技场结算加成提升" + forge.score_multiple + "%</color>  <color=#77EF52FF>(当前提升0%)</color>";
				}
				else
				{
					weaponFunction1.text = "<color=#F3E51D>炮台能力:</color><color=#46FFFFFF>竞技场结算加成提升" + forge.score_multiple + "%</color>  <color=#77EF52FF>(当前提升" + Config.GetWeaponForge(Me.weaponId).scoreMultiple + "%)</color>";
				}
			}
			else
			{
				weaponFunction1.gameObject.SetActive(false);	// 默认配置取消显示
			}
		}
		
		// 检测铸炮magic足不足
		private void CheckLabNum(Text text, int needNum, int havaNum, GameObject gObject, bool isShowBub)
		{
			// Example: having 3 and needing 5 gives a red 3 followed by a white /5, and the bubble
			// pops if isShowBub is set. Having 5 and needing 5 counts as enough, so the text is
			// all white.
			if (havaNum < needNum)	//魔石不足
			{
				if (isShowBub)
				{
					ShowBub(gObject);
				}
				
				text.text = "<color=#ea3232>" + havaNum + "</color><color=white>/" + needNum + "</color>";
			}
			else
			{
				text.text = "<color=white>" + havaNum + "</color><color=white>/" + needNum + "</color>";
			}
		}

		void OnEnable()
		{
			// InitData runs on every enable, so reopening the panel picks up bag changes made
			// while it was hidden.
			InitData();

			BagItemInfo info = Bag.inst.GetItemInfoById(3115);
			if (info != null)
			{
				textRawNum.text = info.count.ToString();
			}
			else
			{
				textRawNum.text = "0";
			}
			
			// Three prefab names are tried in turn: cannon_ plus gunCrgId, then cannon_ plus
			// gunCrgId and gunLevel, then cannon_1. Only the first attempt passes false as the
			// last argument.
			weapon = Asset.LoadPrefab<WeaponBase>(battery.transform, "ui_weapon", "cannon_" + Weapon.inst.gunCrgId, false);
			if (weapon == null)
			{
				string cannonName = string.Format("cannon_{0}_{1}", Weapon.inst.gunCrgId, Weapon.inst.gunLevel);
				weapon = Asset.LoadPrefab<WeaponBase>(battery.transform, "ui_weapon", cannonName, true);
			}
			
			if(weapon == null)
				weapon = Asset.LoadPrefab<WeaponBase>(battery.transform, "ui_weapon", "cannon_" + 1, true);
			
			// These listeners are removed in OnDisable, so replies that arrive while the panel is
			// disabled do not reach it.
			EventCenter.Listen("weapon_forge", OnEvtWeaponForge);
			EventCenter.Listen("get_gift_store",OnEvtGiftStore);
			EventCenter.Listen("get_new_gift_store",OnEvtGiftStore);
		}

		void OnDisable()
		{
			if (weapon != null)
			{
				Destroy(weapon.gameObject);
				weapon = null;
			}
			
			EventCenter.Ignore("weapon_forge", OnEvtWeaponForge);
			EventCenter.Ignore("get_gift_store",OnEvtGiftStore);
			EventCenter.Ignore("get_new_gift_store",OnEvtGiftStore);
		}

		/// <summary>
		/// A gift purchase changes the bag, so the counts and costs are reloaded.
		/// </summary>
		void OnEvtGiftStore(object[] obj)
		{
			InitData();	
		}

		public void OnBtnForge()
		{
			// At the top weapon InitData leaves the cost fields untouched, which is why this check
			// comes before the cost comparison.
			if (Me.weaponId >= PlayerInfo.WeaponInfo.maxWeaponId)
			{
				MessageTip.Inst.Show(Config.Str("string_zuigaobeilvwufaduanzao"), 2f);
				return;
			}
			
			// A shortage of any one crystal blocks the request and offers the shop through
			// ShowShopView.
			if (haveRed < costRed || haveBlue < costBlue || haveYellow < costYellow || havePurple < costPurple)
			{
				MessageBox.Inst.ShowWithChangeBtnText(ShowShopView, null, Config.Str("string_shuijingbuzu2"),
					Config.Str("string_qianwangshangcheng"));
				return;
			}

			Audio.PlayEffect("forge_battery", false, null);
			
			// The button stays disabled and grayed until OnForgeFail, OnForgeSuccess or SkipEffect
			// restores it.
			btnForge.enabled = false;
			Utils.SetGray(btnForge.GetComponent<Image>());
			Utils.SetGray(forgeText);
			Utils.SetGray(forgeFailText);
			
			// A positive Game.roomId selects the in-room variant of the request. Both variants
			// carry the raw-crystal flag.
			if (Game.roomId > 0)
			{
				NetSender.WeaponForgeFish(isUseRawCrystal);
			}
			else
			{
				NetSender.WeaponForge(isUseRawCrystal);
			}
		}

		void ShowShopView()
		{
			Shop.ShowWindowWithScrollGift("gift", false, true);
		}

		public void OnBtnUseRawCrystal()
		{
			// Toggles the raw-crystal option. Selecting it requires the needed amount to be no
			// more than the held amount. For example, needing 2 while holding 1 shows the shortage
			// message and leaves the flag at 0.
			if (isUseRawCrystal == 0)
			{
				if (int.Parse(labRawCrystalNum.text) > int.Parse(textRawNum.text))
				{
					MessageBox.Inst.Show(Config.Str("string_yuanjingshibuzu"));
					return;	
				}
				
				isUseRawCrystal = 1;
				forgeFailText.gameObject.SetActive(false);
				selected.gameObject.SetActive(true);
				// The selected state hides forgeFailText and moves forgeText to y 4. The cancel
				// branch and OnEvtWeaponForge restore the y 15 layout.
				forgeText.transform.localPosition = new Vector3(0, 4);
			}
			else	// 取消
			{
				isUseRawCrystal = 0;
				forgeFailText.gameObject.SetActive(true);
				selected.gameObject.SetActive(false);
				forgeText.transform.localPosition = new Vector3(0, 15);
			}
		}

		public void OnEvtWeaponForge(params object[] arr)
		{
			// arr[0] is taken as a MsgWeaponForge. Reason 0 means success and any other value
			// means failure.
			MsgWeaponForge msg = arr[0] as MsgWeaponForge;
			
			if (msg.reason != 0)
			{
				// Reason 2 also clears the raw-crystal selection, the same reset the success
				// branch performs.
				if (msg.reason == 2)
				{
					isUseRawCrystal = 0;
					forgeFailText.gameObject.SetActive(true);
					selected.gameObject.SetActive(false);
					forgeText.transform.localPosition = new Vector3(0, 15);
				}
				
				ShowForgeEffect();
				
				// If the reason has no entry, info keeps its current text.
				string reasonInfo;
				if (msg.errorInfo.TryGetValue(msg.reason, out reasonInfo))
					info = reasonInfo;
				isSuccess = false;
				// Among failures, only reason 1 deducts the 20 diamonds locally.
				if (msg.reason == 1)
				{
					HandlerPlayerProperty.inst.SubtractDiamond(20);
				}
			}
			else if(msg.reason == 0)
			{
				// The new weapon id comes from msg.level. InitData later reads Me.weaponId to show
				// the following step.
				Me.weaponId = msg.level;
				isSuccess = true;
				isUseRawCrystal = 0;
				forgeFailText.gameObject.SetActive(true);
				selected.gameObject.SetActive(false);
				forgeText.transform.localPosition = new Vector3(0, 15);
				HandlerPlayerProperty.inst.SubtractDiamond(20);
				ShowForgeEffect();
			}
		}

		private void ShowForgeEffect()
		{
			// Timeline after the reply: at 0.1 s the gem and flight effects appear; at 0.53 s the
			// cannon shakes and the main effect replaces them; at 2.0 s the result is applied; at
			// 2.5 s the main effect is removed.
			Invoke("OnAddParticleStage1",0.1f);
			Invoke("OnAddParticleStage2",0.53f);
			Invoke("OnForgeEffect",2.0f);
			Invoke("OnForgeEffectEnd",2.5f);
		}
		
		void OnAddParticleStage1()
		{
			particle1 = Asset.LoadPrefab(bg, "ui_effect", "paotai_juli_eff_fly", true);
			btnObj1 = Asset.LoadPrefab(btn1, "ui_effect", "baoshi_1", true);
			btnObj2 = Asset.LoadPrefab(btn2, "ui_effect", "baoshi_2", true);
			btnObj3 = Asset.LoadPrefab(btn3, "ui_effect", "baoshi_3", true);
			btnObj4 = Asset.LoadPrefab(btn4, "ui_effect", "baoshi_4", true);
		}

		void OnAddParticleStage2()
		{
			// Despite the variable name this holds the local position. It is saved so the final
			// MoveTo can put the cannon back.
			Vector3 worldPos = weapon != null ? weapon.transform.localPosition : Vector3.zero;
			
			// Integer Random.Range excludes its upper bound, so it returns -1 or 0, which makes
			// num either -1 or 1 and mirrors the shake direction.
			float num = Random.Range(-1, 1) < 0 ? -1 : 1;
			// Each four-step cycle lasts 0.16 s and drifts by (-num, -num). For num = 1 the steps
			// are (-1,1) + (2,0) + (-1,-2) + (-1,0) = (-1,-1). The closing MoveTo undoes the
			// accumulated drift.
			if (weapon != null)
			weapon.gameObject.RunAction(
				GAction.Sequence(
					GAction.Repeat(
						GAction.Sequence(
							GAction.MoveBy(0.04f, new Vector2(-num * 1, num * 1)).Ease(EaseType.BounceIn),
							GAction.MoveBy(0.04f, new Vector2(num * 2, 0)).Ease(EaseType.BounceIn),
							GAction.MoveBy(0.04f, new Vector2(-num * 1, -num * 2)).Ease(EaseType.BounceIn),
							GAction.MoveBy(0.04f, new Vector2(-num * 1, 0)).Ease(EaseType.BounceIn)), 9),
					GAction.MoveTo(0.03f, worldPos).Ease(EaseType.BackInOut)
				));
			
			particle2 = Asset.LoadPrefab(bg, "ui_effect", "paotai_juli_eff_main", true);

			// The stage-1 objects are destroyed here, about 0.43 s after they were created.
			if (btnObj1)
			{
				Destroy(btnObj1);
				btnObj1 = null;
			}
			
			if (btnObj2)
			{
				Destroy(btnObj2);
				btnObj2 = null;
			}
			
			if (btnObj3)
			{
				Destroy(btnObj3);
				btnObj3 = null;
			}
			
			if (btnObj4)
			{
				Destroy(btnObj4);
				btnObj4 = null;
			}
			
			if (particle1)
			{
				Destroy(particle1);
				particle1 = null;
			}
		}
		
		void OnForgeEffect()
		{
			Debug.Log("OnForgeEffect:" + isSuccess);
			// On success the animator plays state 1, and the button is unlocked only later in
			// OnForgeSuccess or SkipEffect. On failure control goes straight to OnForgeFail.
			if (isSuccess)
			{
				ani.SetInteger("aniType",1);
			}
			else
			{
				OnForgeFail();
			}
		}
		
		void OnForgeEffectEnd()
		{
			// The implicit Unity bool check is also false for an object that has already been
			// destroyed.
			if (particle2)
			{
				Destroy(particle2);
				particle2 = null;
			}
		}

		// 锻造成功
		void OnForgeSuccess()
		{
			Debug.Log("OnForgeSuccess");
			btnForge.enabled = true;
			
			Utils.SetNormal(btnForge.GetComponent<Image>());
			Utils.SetNormal(forgeText);
			Utils.SetNormal(forgeFailText);
			
			// Returns the animator to state 0, then reloads the costs for the new Me.weaponId and
			// the raw-crystal count.
			ani.SetInteger("aniType",0);

			InitData();	
			
			BagItemInfo info = Bag.inst.GetItemInfoById(3115);
			if (info !=null)
			{
				textRawNum.text = info.count.ToString();		
			}
			else
			{
				textRawNum.text = "0";		
			}

			// The privilege list is rebuilt 0.4 s later through the WeaponPrivilege reference.
			Invoke("RefreshPrivilege",0.4f);
		}

		// 锻造失败
		void OnForgeFail()
		{
			Debug.Log("OnForgeFail");
			btnForge.enabled = true;

			Utils.SetNormal(btnForge.GetComponent<Image>());
			Utils.SetNormal(forgeText);
			Utils.SetNormal(forgeFailText);

			// info holds the server's errorInfo text for the reason, or its earlier value when no
			// entry matched.
			MessageTip.Inst.Show(info, 2f);

			BagItemInfo rawInfo = Bag.inst.GetItemInfoById(3115);
			if (rawInfo != null)
			{
				textRawNum.text = rawInfo.count.ToString();
			}
			else
			{
				textRawNum.text = "0";
			}
			
			// The counts and costs are re-read after a failure as well.
			InitData();
		}

		public void ShowBub(GameObject gObject)
		{
			// Shows the bubble, fades it in, holds it through a 5 s delay, fades it out and hides
			// it again. It is reached only through CheckLabNum while isShow is still true.
			gObject.RunAction(
			GAction.Sequence(GAction.Show(),
				GAction.FadeTo(1f, 1f),
				GAction.DelayTime(5f),
				GAction.FadeTo(0.5f, 0f),
				GAction.Hide()));
		}
		
		//跳过过程
		public void SkipEffect()
		{
			Debug.Log("SkipEffect");
			// Performs the same steps as OnForgeSuccess, so the button, animator and labels are
			// restored without waiting for the effect to finish.
			btnForge.enabled = true;

			Utils.SetNormal(btnForge.GetComponent<Image>());
			Utils.SetNormal(forgeText);
			Utils.SetNormal(forgeFailText);
			
			ani.SetInteger("aniType",0);

			InitData();	
			
			BagItemInfo info = Bag.inst.GetItemInfoById(3115);
			if (info !=null)
			{
				textRawNum.text = info.count.ToString();		
			}
			else
			{
				textRawNum.text = "0";		
			}

			Invoke("RefreshPrivilege",0.4f);
		}

		private void RefreshPrivilege()
		{
			// Refresh rebuilds the list from the last message that WeaponPrivilege received.
			privilege.Refresh();
		}

		public WeaponPrivilege privilege;
	}
}
