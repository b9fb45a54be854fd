/*
 * Bull boss view with a number panel. Init shows the value from Handler.inst, and a
 * boss_shenniu_update event received while enabled replaces the value and maximum and redraws the
 * number. Update keeps the panel upright.
 */
using UnityEngine;


namespace Fish
{
    public class FishView1525 : FishView
    {

        // 生肖牛价值
        public int value = 300;

        //生肖牛最大价值
        public int maxValue = 5000;

        //牌子上数字
        public TextMesh panelText;
        public GameObject panel;

        private int animIndex = 0;
        private float serverTimeElapse;
        private float fishEnterTime;

        private void OnEnable()
        {
            EventCenter.Listen("boss_shenniu_update", OnEvtFishUpgrade);
        }

        private void OnDisable()
        {
            EventCenter.Ignore("boss_shenniu_update", OnEvtFishUpgrade);
        }

        public override void Init(int fishResId, int fishId, double enterTime, double frozenTime, int pathId)
        {
            base.Init(fishResId, fishId, enterTime, frozenTime, pathId);
            value = Handler.inst.shenniuValue;
            SetPanelText(value);
        }

        private void Update()
        {
            if (panel)
            {
                // Resets the world rotation every frame so the panel stays level however the fish
                // turns.
                panel.transform.rotation = Quaternion.Euler(Vector3.zero);
            }
        }

        private void OnEvtFishUpgrade(params object[] arr)
        {
            // Expects arr as value, then maximum value, each boxed as int.
            int value = (int)arr[0];
            int maxValue = (int)arr[1];

            this.value = value;

            this.maxValue = maxValue;

            SetPanelText(value);
        }

        private void SetPanelText(int value)
        {
            panelText.text = value.ToString();
        }


    }
}
