/*
 * A tabbed window. Start connects each toggle under the group to OnSelectTab with its own index,
 * selects the first tab and sets the frame height. Selecting a tab shows or hides the element with
 * the same index. For tab 0 it also picks which of that element's first two children to show,
 * based on the room id.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
	public class GameFishBook : WindowBase
	{
		public UIToggleGroupFnt group;
		public GameObject[] elements;

		public RectTransform frameTran;

		private void Start()
		{
			group.Refresh();
			for (int i = 0, max = group.transform.childCount; i < max; i++)
			{
				// Each iteration gets its own copy of the index, so every closure reports its own
				// tab and not the final loop value.
				int ii = i;
				group.transform.GetChild(i).GetComponent<Toggle>().onValueChanged.AddListener(delegate (bool value)
				{
					OnSelectTab(ii, value);
				});
			}
			// Setting isOn fires onValueChanged only when the value actually changes.
			SelectTab(0);

			InitFrame();
		}

		private void SelectTab(int index)
		{
			if (index < group.transform.childCount)
			{
				group.transform.GetChild(index).GetComponent<Toggle>().isOn = true;
			}
		}

		private void OnSelectTab(int index, bool isOn)
		{
			// Expects elements to have at least as many entries as the group has toggles.
			GameObject obj = elements[index].gameObject;
			obj.SetActive(isOn);

			if (index == 0)
			{
				// Rooms with an id of 280060000 or above show child 0; other rooms show child 1.
				if (Game.roomId >= 280060000)
				{
					obj.transform.GetChild(0).gameObject.SetActive(true);
					obj.transform.GetChild(1).gameObject.SetActive(false);
				}
				else
				{
					obj.transform.GetChild(0).gameObject.SetActive(false);
					obj.transform.GetChild(1).gameObject.SetActive(true);
				}
			}
		}

		private void InitFrame()
		{
			if (Game.roomId >= 280060000)
			{
				frameTran.SetSizeDeltaHeight(550);
			}
			else
			{
				frameTran.SetSizeDeltaHeight(550);
			}
		}

		public void CallFish(string str)
		{

		}

		public void CallFish2(string str)
		{

		}
	}
}
