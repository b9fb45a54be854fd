using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    // Token: 0x02001523 RID: 5411
    public class HatchQuickSynthesize : MonoBehaviour
    {
        // Token: 0x060086AE RID: 34478 RVA: 0x003F311C File Offset: 0x003F131C
        private void ClearChild()
        {
            int childCount = tParent.childCount;
            // Child 0 is the reusable template and is only hidden; every later child is destroyed.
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

        // Token: 0x060086AF RID: 34479 RVA: 0x003F3170 File Offset: 0x003F1370
        public void InitData()
        {
            var num = 0;
            foreach (var keyValuePair in Hatch.Instance.quickMap)
            {
                // Stars 1–6 that have at least two eggs get a button that merges them into the
                // next star.
                if (keyValuePair.Key < 7 && keyValuePair.Value >= 2)
                {
                    var synStar = keyValuePair.Key + 1;
                    // The first match reuses the template, and its listeners are cleared first so
                    // repeated opens don't stack callbacks. Clones come from the template after
                    // this setup, so they inherit its listener state.
                    if (num++ == 0)
                    {
                        btnPrefab.SetActive(true);
                        btnPrefab.transform.Find("Image").GetComponent<Image>().sprite = Asset.LoadSprite("atlas_hatch", string.Format("hatch_batch_{0}star", synStar));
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

        // Token: 0x060086B0 RID: 34480 RVA: 0x003F13AE File Offset: 0x003EF5AE
        public void OnBtnQuickBtnCell(int star)
        {
            // A cell click only acts while the list is open. It closes the list and starts the
            // merge.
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

        // Token: 0x060086B1 RID: 34481 RVA: 0x003F3284 File Offset: 0x003F1484
        public void OnBtnQuickSynthes()
        {
            // Opening the list recomputes the merge map before building buttons.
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
        
        // Token: 0x040073EC RID: 29676
        public GameObject btnPrefab;

        // Token: 0x040073ED RID: 29677
        public Transform tParent;

        // Token: 0x040073EE RID: 29678
        private bool isFold = true;
    }
}
