/*
 * Shows the device battery's capacity and voltage on screen, and samples the current once per
 * second so that OnGUI can derive power and hours of play from it.
 */
using UnityEngine;

public class BatteryDisplay : MonoBehaviour
{
    private float e;
    private float t;

    void OnGUI()
    {
        GUILayout.Label(string.Format("<size=80>电池总容量{0}毫安, 电压{1}伏</size>", AndroidBattery.TotalCapacity, AndroidBattery.Voltage));
        GUILayout.Label(string.Format("<size=80>实时电流{0}毫安, 实时功率{1}, 满电量能玩{2}小时</size>", e, (int)(e * AndroidBattery.Voltage), (AndroidBattery.TotalCapacity / e).ToString("f2")));
    }

    void Update()
    {
        // Update refreshes the sampled current only when more than one second has passed since the
        // last sample, and OnGUI redraws from that value.
        if(Time.time - t > 1)
        {
            t = Time.time;
            e = AndroidBattery.Electricity ;
        }
    }
}
