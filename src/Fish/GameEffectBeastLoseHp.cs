/*
 * Shows a floating damage number near a fish. Play puts the text within 50 UI units of the fish
 * and switches its font when the hit belongs to someone other than the local user. It then fades
 * the text in, pops its scale, drifts it 100 units up and fades it out over about one second. The
 * object is destroyed after one second.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace Fish
{
	public class GameEffectBeastLoseHp : MonoBehaviour
	{
		public Text hp;

		public void Play(Vector2 fishPos, long loseHp, long userId)
		{
			this.transform.localPosition = fishPos + new Vector2(Random.Range(-50, 50), Random.Range(-50, 50));
			if (userId != Me.userId)
			{
				hp.font = Asset.LoadFnt("fnt_monster_yellow", "fnt");
			}
			hp.text = string.Format("-{0}", loseHp);

			hp.gameObject.RunAction(GAction.Sequence(
				GAction.FadeTo(0.001f, 1f),
				GAction.Spawn(
					GAction.Sequence(
						GAction.ScaleTo(0.1f, 1.5f, 1.5f, 1),
						GAction.ScaleTo(0.3f, 1, 1, 1)
					),
					GAction.MoveBy(1f, new Vector2(0f, 100f)),
					GAction.Sequence(GAction.DelayTime(0.8f), GAction.FadeTo(0.2f, 0))
				),
				GAction.RemoveSelf()
			));

			this.Invoke("DestroySelf", 1);
		}
		/// <summary>
		/// 摧毁物体
		/// </summary>
		private void DestroySelf()
		{
			Destroy(this.gameObject);
		}
	}
}
