/*
 * Folds and unfolds a list of quick-synthesize buttons, one for each star level that can currently
 * be merged. Hatch.Instance.quickMap supplies counts by star, and each level below 7 with at least
 * two entries gets a button that targets the next star. ClearChild hides the first child of
 * tParent and destroys the rest, and InitData reuses btnPrefab for the first button and clones it
 * under tParent for the others. isFold starts true. Unfolding refreshes the map and rebuilds the
 * buttons, while picking one folds the list and raises "hatch_start_quick_synthesize" with the
 * target star.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class HatchQuickSynthesize : MonoBehaviour
    {
        private void ClearChild()
        {
            int childCount = tParent.childCount;
            for (int i = 0; i < childCount; i++)
            {
                if (i == 0)
                {
                    tParent.GetChild(i).gameObject.SetActive(false);
                }
                else
                {
                    Destroy(tParent.GetChild(i).gameObject);
                }
            }
        }

        public void InitData()
        {
            var num = 0;
            foreach (var keyValuePair in Hatch.Instance.quickMap)
            {
                if (keyValuePair.Key < 7 && keyValuePair.Value >= 2)
                {
                    // synStar is declared inside the loop, so each lambda captures its own value;
                    // a key of 2 with a count of 3 makes a button for star 3.
                    var synStar = keyValuePair.Key + 1;
                    if (num++ == 0)
                    {
                        btnPrefab.SetActive(true);
                        btnPrefab.transform.Find("Image").GetComponent<Image>().sprite = Asset.LoadSprite("atlas_hatch", string.Format("hatch_batch_{0}star", synStar));
                        // Only the reused template keeps its listeners between rebuilds, so it
                        // alone is cleared to stop one click firing several times.
                        btnPrefab.GetComponent<Button>().onClick.RemoveAllListeners();
                        btnPrefab.GetComponent<Button>().onClick.AddListener(() =>
                        {
                            OnBtnQuickBtnCell(synStar);
                        });
                    }
                    else
                    {
                        var gameObject = Instantiate(btnPrefab, tParent);
                        gameObject.transform.Find("Image").GetComponent<Image>().sprite = Asset.LoadSprite("atlas_hatch", string.Format("hatch_batch_{0}star", synStar));
                        gameObject.GetComponent<Button>().onClick.AddListener(() =>
                        {
                            OnBtnQuickBtnCell(synStar);
                        });
                    }
                }
            }
        }

        public void OnBtnQuickBtnCell(int star)
        {
            // A click is ignored while folded, which also blocks a second start once the first
            // click has folded the list.
            if (isFold)
            {
                return;
            }
            isFold = true;
            ClearChild();
            EventCenter.Trigger("hatch_start_quick_synthesize", new object[]
            {
                star
            });
        }

        public void OnBtnQuickSynthes()
        {
            if (isFold)
            {
                isFold = false;
                ClearChild();
                Hatch.Instance.CheckQuickSynthesize();
                InitData();
                return;
            }
            isFold = true;
            ClearChild();
        }
        
        public GameObject btnPrefab;

        public Transform tParent;

        private bool isFold = true;
    }
}
