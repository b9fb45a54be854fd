using UnityEngine;

namespace Fish
{
    // Token: 0x02001541 RID: 5441
    public class HatchSelectEgg : MonoBehaviour
    {
        // Token: 0x0600873A RID: 34618 RVA: 0x003F6D59 File Offset: 0x003F4F59
        private void OnEnable()
        {
            // Picking any egg closes this chooser.
            EventCenter.Listen("hatch_on_click_egg", OnEvtClickPut);
        }

        // Token: 0x0600873B RID: 34619 RVA: 0x003F6D6C File Offset: 0x003F4F6C
        private void OnDisable()
        {
            EventCenter.Ignore("hatch_on_click_egg", OnEvtClickPut);
        }

        // Token: 0x0600873C RID: 34620 RVA: 0x003F6D7F File Offset: 0x003F4F7F
        private void OnEvtClickPut(params object[] arr)
        {
            Destroy(base.gameObject);
        }

        // Token: 0x0600873D RID: 34621 RVA: 0x003F6D8D File Offset: 0x003F4F8D
        private void Start()
        {
            InitEggList();
        }
        
        // Token: 0x0600873F RID: 34623 RVA: 0x003F6DA0 File Offset: 0x003F4FA0
        public void BtnClose()
        {
            Destroy(base.gameObject);
        }

        // Token: 0x06008740 RID: 34624 RVA: 0x003F6DAE File Offset: 0x003F4FAE
        private void InitEggList()
        {
            var childCount = content_egg.childCount;
            // Child 0 is the template and is only hidden; the rest are destroyed.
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
            // The first egg reuses the template and the others are cloned from it. With an empty
            // egg list the template stays hidden.
            for (var j = 0; j < Hatch.Instance.eggItems.Count; j++)
            {
                var sellItemInfo = Hatch.Instance.eggItems[j];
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
        
        // Token: 0x04007444 RID: 29764
        public Transform content_egg;

        // Token: 0x04007445 RID: 29765
        public GameObject eggPrefab;
    }
}
