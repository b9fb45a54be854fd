/*
 * Plays a drop animation for a competition reward. The main item icon pops in at ptFrom, then
 * copies of it fly one after another along Bezier curves to ptTo while shrinking, and finally the
 * main icon flies there too. When it arrives, the effect triggers "competition_drop_fly_on_pos"
 * with dropCnt and destroys itself. Action callbacks drive the chain and share curStartIndex
 * between steps. dropCnt, ptFrom, ptTo and itemId must be set before Start runs.
 */
using Fish;
using UnityEngine;
using UnityEngine.UI;

public class GameEffectCompetitionDropFly : MonoBehaviour
{
    // dropCnt 道具数量
    [HideInInspector]
    public int dropCnt;
    [HideInInspector]
    public Vector2 ptFrom;
    [HideInInspector]
    public Vector2 ptTo;
    [HideInInspector]
    public int itemId;
    public GameObject[] smallProp;
    public GameObject mainProp;
    public GameObject root;

    /// <summary>
    /// Index of the next small copy to launch.
    /// </summary>
    private int curStartIndex;
    private int endedIndex;
    private int totalSmallPropCnt;
    void Start()
    {
        RefreshUI();
        curStartIndex = 0;
        endedIndex = 0;
        // The main icon stands for one drop, so dropCnt - 1 copies fly, capped at the number of
        // smallProp objects. With 8 objects, dropCnt 5 gives 4 and dropCnt 20 gives 8. dropCnt 0
        // gives -1, which skips straight to the main icon.
        totalSmallPropCnt = dropCnt - 1;
        var arrLen = smallProp.Length;
        totalSmallPropCnt =   totalSmallPropCnt > arrLen ? arrLen : totalSmallPropCnt;
        root.transform.localPosition = ptFrom;
        PropShow();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void RefreshUI()
    {
        // For this id, and for ids with no config entry, the sprites already on the objects are
        // kept.
        if (itemId == 3301)//金币
            return;
        Config.Item itemConfig = Config.GetItem(itemId);
        if (itemConfig == null)
            return;
        string spritename = itemConfig.bigIcon;
        string spriteatlas = "atlas_icon";

        // The main icon and all the copies use the item's big icon from the same atlas.
        mainProp.GetComponent<Image>().sprite = Asset.LoadSprite(spriteatlas, spritename);
        for (int i = 0; i < smallProp.Length; ++i)
        {
            smallProp[i].GetComponent<Image>().sprite = Asset.LoadSprite(spriteatlas, spritename);
        }
    }

    private void PropShow()
    {
        GameObject propObjScale = mainProp.gameObject;
        // Starts from zero scale, overshoots to 1.3 and settles at 1, each step taking 0.1 s, then
        // starts launching the copies.
        propObjScale.transform.localScale = new Vector3(0, 0, 1f);
        propObjScale.RunAction(GAction.Sequence(
            GAction.ScaleTo(0.1f, 1.3f, 1.3f, 1f),
            GAction.ScaleTo(0.1f, 1f, 1f, 1f),
            GAction.CallFunc(this.StartSmallPropMoving))
        );
    }

    private void StartSmallPropMoving()//开始小道具动画
    {
        GameObject self = this.root.gameObject;
        // After the last copy is launched, the main icon waits 0.03 s and then follows.
        if (curStartIndex >= totalSmallPropCnt)
        {
            self.RunAction(GAction.Sequence(
                GAction.DelayTime(0.03f),
                GAction.CallFunc(StartMainPropMoving)
            ));
            return;
        }
        GameObject propObj = smallProp[curStartIndex].gameObject;
        propObj.SetActive(true);
        float allTime = 1f;
        Vector3 d = propObj.transform.localPosition;
        // Both control points sit 30 units above the target: going from (0,0) to ptTo (200,100)
        // gives (-50,130) and (250,130).
        Vector2 ptControl1 = new Vector2(d.x - 50, ptTo.y + 30);
        Vector2 ptControl2 = new Vector2(ptTo.x + 50, ptTo.y + 30);
        var bezierAction = GAction.BezierTo(allTime, propObj.transform.localPosition, ptControl1, ptControl2, ptTo);
        var scaleAction = GAction.ScaleTo(allTime, 0.6f, 0.6f, 1f);
        var z = GAction.Spawn(bezierAction, scaleAction);
        propObj.RunAction(GAction.Sequence(
            z,
            GAction.CallFunc(() => {
                // Moves the copy under this object's transform before its RemoveSelf action runs.
                propObj.transform.SetParent(this.transform);
            }),
            GAction.RemoveSelf())
        );
        // Launches the next copy 0.01 s later, so the copies fly staggered while each one takes 1
        // s.
        self.RunAction(GAction.Sequence(
            GAction.DelayTime(0.01f),
            GAction.CallFunc(() =>
            {
                curStartIndex++;
                StartSmallPropMoving();
            })
        ));

    }

    private void StartMainPropMoving()//开始主道具动画
    {
        GameObject propObj = mainProp.gameObject;
        propObj.SetActive(true);
        float allTime = 1f;
        var d = propObj.transform.localPosition;
        Vector2 ptControl1 = new Vector2(d.x - 50, ptTo.y + 30);
        Vector2 ptControl2 = new Vector2(ptTo.x + 30, ptTo.y + 30);
        var bezierAction = GAction.BezierTo(allTime, propObj.transform.localPosition, ptControl1, ptControl2, ptTo);
        // The main icon shrinks to 0.4 rather than the copies' 0.6, and its second control point
        // is offset by 30 rather than 50.
        var scaleAction = GAction.ScaleTo(allTime, 0.4f, 0.4f, 1f);
        var z = GAction.Spawn(bezierAction, scaleAction);
        propObj.RunAction(GAction.Sequence(
            z,
            GAction.CallFunc(MainPropOnPos)
        ));
    }

    private void MainPropOnPos()
    {
        // Listeners get dropCnt only once the main icon has landed; destroying the game object
        // then ends the effect.
        EventCenter.Trigger("competition_drop_fly_on_pos", dropCnt);
        Destroy(gameObject);
    }
}
