using UnityEngine;

namespace Fish
{
    /// <summary>
    /// Summon skill button: asks for a summoned fish group (magicLamp). A seat's summon
    /// (skill_summon) plays the summon effect from its gun to the middle of the table.
    /// </summary>
    public class DockGameUISummon : DockGameUIButton
    {
        public DockGameUISummon() : base("btnSummon", Position.Right, 3, true) { }

        protected override void OnClick()
        {
            if (Game.playing)
                NetSender.SkillSummon();
        }

        void OnEnable()
        {
            EventCenter.Listen("skill_summon", OnEvtSummon);
        }

        void OnDisable()
        {
            EventCenter.Ignore("skill_summon", OnEvtSummon);
        }

        void OnEvtSummon(object[] arr)
        {
            if (GameEffect.inst != null)
                GameEffect.inst.Summon(Fish.Position.GetFirePositionUI(Fish.Position.GetRelativeSeat((int)arr[0])), Vector3.zero);
        }
    }
}
