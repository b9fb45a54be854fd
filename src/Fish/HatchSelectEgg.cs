/*
 * A popup that lists the eggs from Hatch.Instance.eggItems when it starts, reusing eggPrefab for
 * the first entry and cloning it under content_egg for the rest. It closes itself from the close
 * button, or when any "hatch_on_click_egg" event fires while it is enabled.
 */
using UnityEngine;

namespace Fish
{
    public class HatchSelectEgg : MonoBehaviour
    {
        private void OnEnable()
        {
            EventCenter.Listen("hatch_on_click_egg", OnEvtClickPut);
        }

        private void OnDisable()
        {
            EventCenter.Ignore("hatch_on_click_egg", OnEvtClickPut);
        }

        private void OnEvtClickPut(params object[] arr)
        {
            Destroy(base.gameObject);
        }

        private void Start()
        {
            InitEggList();
        }
        
        public void BtnClose()
        {
            Destroy(base.gameObject);
        }

        private void InitEggList()
        {
            var childCount = content_egg.childCount;
            // Children after the first are destroyed and eggPrefab is hidden, so an empty eggItems
            // leaves nothing visible.
            for (var i = childCount - 1; i >= 0; i--)
            {
                if (i <= 0)
                {
                    eggPrefab.SetActive(false);
                }
                else
                {
                    Destroy(content_egg.GetChild(i).gameObject);
                }
            }
            for (var j = 0; j < Hatch.Instance.eggItems.Count; j++)
            {
                var sellItemInfo = Hatch.Instance.eggItems[j];
                // The first egg reuses eggPrefab itself. Instantiate copies the template's active
                // state, so the clones made afterwards are visible because the template was
                // activated first.
                if (j == 0)
                {
                    var component = eggPrefab.GetComponent<HatchEggItem>();
                    if (component != null)
                    {
                        component.SetEggData(sellItemInfo);
                    }
                    eggPrefab.SetActive(true);
                }
                else
                {
                    var gameObject = Instantiate(eggPrefab, content_egg);
                    if (gameObject != null)
                    {
                        gameObject.GetComponent<HatchEggItem>().SetEggData(sellItemInfo);
                    }
                }
            }
        }
        
        public Transform content_egg;

        public GameObject eggPrefab;
    }
}
