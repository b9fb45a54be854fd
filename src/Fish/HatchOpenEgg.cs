using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    // Token: 0x02001513 RID: 5395
    public class HatchOpenEgg : MonoBehaviour
    {
        // Token: 0x06008656 RID: 34390 RVA: 0x003EFFDE File Offset: 0x003EE1DE
        private void Start()
        {
            // The open sound plays once, when the object first starts.
            Audio.PlayEffect("activity_hatch_openegg");
        }

        // Token: 0x06008657 RID: 34391 RVA: 0x003EFFF7 File Offset: 0x003EE1F7
        public void SetEggIcon(string icon)
        {
            // Icon names are looked up in the hatch atlas.
            egg.sprite = Asset.LoadSprite("atlas_hatch", icon);
        }
        
        // Token: 0x0400738F RID: 29583
        public Image egg;
    }
}
