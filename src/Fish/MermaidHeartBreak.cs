using UnityEngine;
using UnityEngine.UI;

namespace Fish{
	/// <summary>
	/// Plays the life-lost animation on one of the two hearts.
	/// </summary>
	public class MermaidHeartBreak : MonoBehaviour
	{
		public Animator ani;
		// Start is called before the first frame update
		void Start()
		{

		}

		public void PlayMermaidHeartBreak()
		{
			ani.Play("mermaid_life", 0, 0);
		}
	}
}
