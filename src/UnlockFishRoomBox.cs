/*
 * Window offering the room that a weapon unlocks. Init shows the marker that matches the weapon
 * id. Go2Room picks the room for that weapon, turns on quick start, leaves the current game and
 * raises the static isUnlockNewRoom flag.
 */
using Fish;
using UnityEngine;

public class UnlockFishRoomBox : WindowBase
{
    public static bool isUnlockNewRoom = false;
    public GameObject closeBtn;
    private int weaponId = 2114;
    public GameObject times_300show;
    public GameObject times_3000show;
    public GameObject times_8000show;
    //roomId  29001海底禁渔区  28002移动海滩  28003沙漠 28004试炼场 28005炸弹岛
    public void Init(int paramId = 2114)
    {
        weaponId = paramId;
        // Ids other than these three show no marker.
        times_300show.SetActive(weaponId == 2114);
        times_3000show.SetActive(weaponId == 2127);
        times_8000show.SetActive(weaponId == 2134);
    }

    public void Go2Room()
    {
        // Any id other than 2114 and 2127 goes to 28005.
        if(weaponId == 2114)
            Logic.enterRoomId = 28002;
        else if (weaponId == 2127)//2127冰塔
            Logic.enterRoomId = 28003;
        else//2134炸弹
            Logic.enterRoomId = 28005;

        RoomList.inst.autoQuickStart = true;
        NetSender.LeaveGame();

        // Static, so other code can still read it after this window is gone.
        isUnlockNewRoom = true;
    }

    public void CloseBtnEvent()
    {
        CloseWindow();
    }
}
