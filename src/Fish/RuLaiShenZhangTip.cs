using DG.Tweening;
using Fish;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
namespace Fish
{
	/// <summary>
	/// Holds the prefab references for the palm-strike tip. There is no logic here.
	/// </summary>
	public class RuLaiShenZhangTip : MonoBehaviour
	{
		/// <summary>
		/// 线性动态光效
		/// </summary>
		public GameObject particleObj1;

		/// <summary>
		/// 单向箭头特效
		/// </summary>
		public GameObject particleObj2;

		/// <summary>
		/// 得分面板
		/// </summary>
		public GameObject titlePic;
	}
}
