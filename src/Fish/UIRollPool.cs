/*
 * Drives a Text counter that rises every frame. Init sets the starting value, Set changes the
 * target, and Update adds step to curr and shows the result through Utils.GetGainNumberString.
 * Step sizes are integer divisions by Application.targetFrameRate; for example, 1000 / 60 gives 16
 * per frame.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    /// <summary>
    /// 数值效果器
    /// </summary>
    public class UIRollPool : MonoBehaviour
    {
        private Text pool;
        private long curr = 0;
        private long next = 0;
        private long step = 0;
        private bool reset = false;
        
        // 初始化数值
        public void Init(long value)
        {
            curr = next = value;
            // 每帧加成为每秒20次刷新
            step = 1000 / Application.targetFrameRate;
        }
        
        // 动态设置数值
        public void Set(long value)
        {
            next = value;
            // 增值，加大整体速率
            if (next > curr)
            {
                // A higher target doubles the per-frame step, giving 33 at 60 fps. curr is not
                // moved to next.
                step = 2000 / Application.targetFrameRate;
            }
            else if(next == curr)
            {
                step = 1000 / Application.targetFrameRate;
            }
            else    // 减值，需重置速度，防范步进状态下减值失败
            {
                // A lower target restarts the count from 0 with a step of value / targetFrameRate.
                // At 60 fps a value of 6000 climbs by 100 per frame and reaches the target in 60
                // frames.
                curr = 0;
                next = value;
                step = next / Application.targetFrameRate;
                reset = true;
            }
        }
        
        private void Start()
        {
            pool = GetComponent<Text>();
        }

        private void Update()
        {
            // Ends the catch-up phase once the next step would reach next, returning to the base
            // step. curr is never capped at next, so the display keeps rising after the target.
            if (reset && curr + step >= next)
            {
                step = 1000 / Application.targetFrameRate;
                reset = false;
            }
            curr += step;
            pool.text = Utils.GetGainNumberString(curr);
        }
    }
}
