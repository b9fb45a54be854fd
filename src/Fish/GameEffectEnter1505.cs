/*
 * Adds three private fields and otherwise keeps the base entrance behaviour.
 */
using DG.Tweening;
using UnityEngine;
namespace Fish
{
	/// <summary>
	/// 麻辣小龙虾进入时增加的效果
	/// </summary>
	public class GameEffectEnter1505 : GameEffectEnter
	{
		private FishView1505 fishView;
		private FishMask fishMask;
		private GameObject maskGo;
	}
}
