/*
 * Bridges C# and Lua as a LuaClient subclass whose enabled instance sits in a static field that
 * the Lua-facing helpers read. Lua files are loaded per GameObject into numbered tables under
 * FishLua.insts, which a static map tracks for lookup and removal. Lua callbacks for events and
 * network messages are kept in per-key lists, and one C# handler per key forwards to them; Reset
 * unloads app modules and drops these registrations. The remaining helpers build countdown text,
 * read prefs, confirm purchases and send game messages.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using Fish;
using LuaInterface;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Object = UnityEngine.Object;
using Color = UnityEngine.Color;

namespace Fish
{

    public class LuaUtils : LuaClient
    {
        /// <summary>
        /// Set in OnEnable and cleared in OnDisable; the event, message, DoFile and Reset helpers
        /// dereference it, so they need this component enabled, while Call and RemoveTable do
        /// nothing when it is null.
        /// </summary>
        private static LuaUtils inst;

        /// <summary>
        /// Unity's overloaded == treats a destroyed object as null, so this is true for both null
        /// and destroyed objects.
        /// </summary>
        public static bool IsDestroy(Object o)
        {
            return o == null;
        }

        public static bool IsInvestNewUser()
        {
            // Server time is divided by 1000 before the comparison, and the result is true only
            // while Me.investNewUserEndTS is strictly later.
            long timestamp = Utils.GetServerNowTime() / 1000;
            return Me.investNewUserEndTS - timestamp > 0;
        }

        public static bool IsFromFishGame()
        {
            return SceneLoading.LastSceneName == SceneGame.SCENE_GAME;
        }

        public static int GetFireGunLevel()
        {
            return Me.weaponId;
        }

        public static void SetPlayerPrefsInt(string key, int value)
        {
            PlayerPrefs.SetInt(key, value);
        }

        public static int GetPlayerPrefsInt(string key, int defalutValue)
        {
            return PlayerPrefs.GetInt(key, defalutValue);
        }

        /// <summary>
        /// An empty or whitespace btnName binds root itself; otherwise btnName is a child path for
        /// Transform.Find, and nothing happens if it is not found or has no Button.
        /// </summary>
        public static void BindButton(GameObject root, string btnName, LuaFunction func, object obj = null)
        {
            Transform btnTrans = null;
            if (string.IsNullOrWhiteSpace(btnName))
            {
                btnTrans = root.transform;
            }
            else
            {
                btnTrans = root.transform.Find(btnName);
            }

            if (btnTrans != null)
            {
                var btn = btnTrans.gameObject.GetComponent<Button>();
                if (btn != null)
                {
                    // AddListener stacks, so binding the same button twice makes one click call
                    // func twice; obj is captured and passed on each click.
                    btn.onClick.AddListener(() => {
                        func.Call<object>(obj);
                    });
                }
            }
        }

        // 根据道具 id 获取该道具的数量(种类id)
        public static double GetItemCount(int itemId)
        {
            // Ids 101, 102 and 103 read the gold, diamond and conch fields of
            // HandlerPlayerProperty; any other id is looked up in the bag and counts as 0 when
            // absent.
            if (itemId == 101)
            {
                return HandlerPlayerProperty.inst.gold;
            }
            else if (itemId == 102)
            {
                return HandlerPlayerProperty.inst.diamond;
            }
            else if (itemId == 103)
            {
                return HandlerPlayerProperty.inst.conch;
            }
            else
            {
                BagItemInfo info = Bag.inst.GetItemInfoById(itemId);
                return info != null ? info.count : 0;
            }
        }

        // 计算活动剩余时间
        public static string CalcCountdown(string endTime)
        {
            // ParseExact throws FormatException unless endTime matches the pattern exactly; the
            // result is read as local time and compared with DateTime.Now.
            DateTime dt = DateTime.ParseExact(endTime, "yyyy-MM-dd HH:mm:ss", CultureInfo.CurrentCulture);
            int seconds = (int)(new TimeSpan(dt.Ticks - DateTime.Now.Ticks).TotalSeconds);
            if (seconds <= 0)
            {
                return "";
            }

            // Example: 90061 seconds gives 1 day, 1 hour, 1 minute and 1 second, shown as
            // 1天01:01:01.
            int day = seconds / 86400;
            seconds %= 86400;
            int hour = seconds / 3600;
            seconds %= 3600;
            int minute = seconds / 60;
            seconds %= 60;
            return string.Format("{0}天{1:D2}:{2:D2}:{3:D2}", day, hour, minute, seconds);
        }

        /// <summary>
        /// Week n spans the 7 days starting (n - 1) * 7 days after startTime, with 864000000000
        /// ticks per day, so week 2 runs from day 7 to day 14. The result is empty before that
        /// span, a configured zero-left text after it, and days plus leftover hours inside it.
        /// </summary>
        public static string CalcWeekLeft(string startTime, int week)
        {
            DateTime dt = DateTime.ParseExact(startTime, "yyyy-MM-dd HH:mm:ss", CultureInfo.CurrentCulture);
            long ticksStartTime = dt.Ticks + (week - 1) * 7 * 864000000000; // 开始时间
            long ticksEndTime = ticksStartTime + 7 * 864000000000; // 结束时间
            long now = DateTime.Now.Ticks;
            // 活动未开始
            if (now <= ticksStartTime)
            {
                return "";
            }

            // 活动已结束
            if (now >= ticksEndTime)
            {
                return Config.Str("string_weekzerolefttime");
            }

            // Truncated: 2 days, 5 hours and 59 minutes left shows as 2 days and 5 hours.
            int seconds = (int)(new TimeSpan(ticksEndTime - now).TotalSeconds);
            int day = seconds / 86400;
            int hour = (seconds % 86400) / 3600;
            return string.Format(Config.Str("string_weeklefttime"), day, hour);
        }

        /// <summary>
        /// Uses the same week span as CalcWeekLeft but checks only its end, so a week that has not
        /// started still reports days left.
        /// </summary>
        public static string CalcDayLeft(string startTime, int week)
        {
            DateTime dt = DateTime.ParseExact(startTime, "yyyy-MM-dd HH:mm:ss", CultureInfo.CurrentCulture);
            long ticks = dt.Ticks + (week - 1) * 7 * 864000000000; // 开始时间
            ticks += 7 * 864000000000; // 结束时间
            long now = DateTime.Now.Ticks;
            if (now >= ticks)
            {
                return "";
            }

            // Partial days round up: 90000 seconds is about 1.04 days and shows as 2天, and any
            // positive time under a day shows as 1天.
            int days = Mathf.CeilToInt((int)(new TimeSpan(ticks - now).TotalSeconds) / 86400f);
            return string.Format("{0}天", days);
        }

        public static void SetLayer(Transform root, string layerName)
        {
            root.gameObject.layer = LayerMask.NameToLayer(layerName);
            int count = root.childCount;
            for (int i = 0; i < count; i++)
            {
                SetLayer(root.GetChild(i), layerName);
            }
        }

        public static byte[] DecodeBase64(string source)
        {
            return System.Convert.FromBase64String(source);
        }

        /// <summary>
        /// True only the first time a name is asked about on a local calendar day, because a marker
        /// is then stored under a key made of year/month/day and the name.
        /// </summary>
        public static bool GetWarcraftTipSign(string name)
        {
            string todayRecordKey = $"{DateTime.Now.Year}/{DateTime.Now.Month}/{DateTime.Now.Day}_{name}";
            if (PlayerPrefs.GetString(todayRecordKey, "") == "")
            {
                PlayerPrefs.SetString(todayRecordKey, "nowTime");
                return true;
            }
            return false;
        }

        /// <summary>
        /// endTime holds Unix seconds as text, and int.Parse throws on anything else.
        /// 621355968000000000 is the tick count of the Unix epoch, so subtracting it and dividing
        /// by 10000000 gives the current Unix seconds.
        /// </summary>
        public static string CalcLeftTime(string endTime)
        {
            int endUnixTimeInt = int.Parse(endTime);
            int leftSeconds, day, hour, min, sec;
            DateTime now = DateTime.Now.ToUniversalTime();
            leftSeconds = endUnixTimeInt - (int)((now.Ticks - 621355968000000000) / 10000000);
            if (leftSeconds <= 0)
            {
                return "";
            }
            else
            {
                day = leftSeconds / 86400;
                leftSeconds %= 86400;
                hour = leftSeconds / 3600;
                leftSeconds %= 3600;
                min = leftSeconds / 60;
                leftSeconds %= 60;
                sec = leftSeconds;
            }

            // With a day or more left, only the day count is shown through the configured text;
            // otherwise a newline and hh:mm:ss are returned, e.g. 3725 seconds gives 01:02:05.
            if (day > 0)
            {
                return string.Format(Config.Str("string_Xtian2"), day);
            }
            return string.Format("\n{0:D2}:{1:D2}:{2:D2}", hour, min, sec);
        }

        // 复制内容到剪切板
        public static void CopyToClipboard(string text)
        {
            Framework4Unity.Instance.sdkInterface.WriteClipboard(text);
            MessageTip.Inst.Show("复制成功", 2.0f);
        }

        void OnEnable()
        {
            inst = this;

            // Writes false into the Lua global FishLua.isHW each time the component is enabled.
            inst.luaState["FishLua.isHW"] = false;
        }

        void OnDisable()
        {
            inst = null;
        }

        // Event System
        public static void ListenEvent(string evt, LuaFunction func)
        {
            // Callbacks are grouped per event name, and a callback already in the list is not
            // added twice; they share the one handler OnEvent, and ListenCS is called with it on
            // every call.
            List<LuaFunction> list;
            if (inst._events.ContainsKey(evt))
            {
                list = inst._events[evt];
            }
            else
            {
                list = new List<LuaFunction>();
                inst._events.Add(evt, list);
            }
            if (!list.Contains(func))
            {
                list.Add(func);
            }

            EventCenter.ListenCS(evt, inst.OnEvent);
        }

        public static void IgnoreEvent(string evt, LuaFunction func = null)
        {
            // A null func drops every callback for evt; otherwise only that one goes, and the
            // handler is unregistered once the list is empty.
            if (func == null)
            {
                inst._events.Remove(evt);
                EventCenter.IgnoreCS(evt, inst.OnEvent);
            }
            else if (inst._events.ContainsKey(evt))
            {
                var list = inst._events[evt];
                list.Remove(func);
                if (list.Count == 0)
                {
                    inst._events.Remove(evt);
                    EventCenter.IgnoreCS(evt, inst.OnEvent);
                }
            }
        }

        public static void TriggerEvent(string evt, params object[] args)
        {
            EventCenter.Trigger(evt, args);
        }

        // Message System
        public static void ListenMessage(string cmd, LuaFunction func)
        {
            // Same bookkeeping as ListenEvent, but for network commands through NetCenter with
            // OnMessage as the shared handler.
            List<LuaFunction> list;
            if (inst._msgs.ContainsKey(cmd))
            {
                list = inst._msgs[cmd];
            }
            else
            {
                list = new List<LuaFunction>();
                inst._msgs.Add(cmd, list);
            }
            if (!list.Contains(func))
            {
                list.Add(func);
            }

            NetCenter.ListenCS(cmd, inst.OnMessage);
        }

        public static void IgnoreMessage(string cmd, LuaFunction func = null)
        {
            if (func == null)
            {
                inst._msgs.Remove(cmd);
                NetCenter.IgnoreCS(cmd, inst.OnMessage);
            }
            else if (inst._msgs.ContainsKey(cmd))
            {
                var list = inst._msgs[cmd];
                list.Remove(func);
                if (list.Count == 0)
                {
                    inst._msgs.Remove(cmd);
                    NetCenter.IgnoreCS(cmd, inst.OnMessage);
                }
            }
        }

        /// <summary>
        /// Passes the argument array to each Lua callback for evt in registration order; events
        /// with no callbacks are ignored.
        /// </summary>
        private void OnEvent(string evt, object[] arr)
        {
            if (_events.ContainsKey(evt))
            {
                var list = new List<LuaFunction>(_events[evt]);
                // The loop runs over a copy, so a callback that adds a listener during
                // dispatch is not called this time, and one that removes a listener does not
                // disturb the loop.
                for (int i = 0, count = list.Count; i < count; i++)
                {
                    list[i].Call<object[]>(arr);
                }
            }
        }

        private void OnMessage(string cmd, object obj)
        {
            if (_msgs.ContainsKey(cmd))
            {
                // Copied before the loop for the same reason as in OnEvent, so callbacks may
                // listen or ignore while dispatch runs.
                var list = new List<LuaFunction>(_msgs[cmd]);
                for (int i = 0, count = list.Count; i < count; i++)
                {
                    list[i].Call<object>(obj);
                }
            }
        }

        protected override void OpenLibs()
        {
            base.OpenLibs();
            // Runs after the base libraries so that cjson is added on top of them.
            this.OpenCJson();
        }

        public static void InitBundle()
        {
            // beZip is set before the bundles are added, and both the tolua and app bundles become
            // Lua search locations; ReloadBundle just repeats this.
            LuaFileUtils.Instance.beZip = true;
            LoadBundle("lua_tolua");
            LoadBundle("lua_app");
        }

        public static void ReloadBundle()
        {
            InitBundle();
        }

        private static void LoadBundle(string bundleName)
        {
            AssetBundle ab = Asset.LoadBundle(bundleName);
            LuaFileUtils.Instance.AddSearchBundle(bundleName, ab);
        }

        /// <summary>
        /// Runs a Lua file as a new instance bound to go and returns its table path, or null when
        /// there is no Lua state or go already has this file (logged).
        /// </summary>
        public static string DoFile(string filePath, GameObject go)
        {
            if (inst.luaState != null)
            {
                if (HasTable(go, filePath))
                {
                    Debug.LogError("lua existed");
                    return null;
                }

                List<TableComponent> list;
                tables.TryGetValue(go, out list);
                if (list == null)
                {
                    list = new List<TableComponent>();
                    tables.Add(go, list);
                }

                // tableIndex is read for tableName and incremented only once tablePath is built,
                // so both name the same table, e.g. table1 and FishLua.insts.table1; the static
                // counter is never reset, so names stay unique.
                string tableName = string.Format("table{0}", tableIndex);
                string tablePath = string.Format("FishLua.insts.table{0}", (tableIndex++));

                // This Lua text is prepended to the file, creating an empty instance table and a
                // local this that points to it for the file's code to fill.
                string prefix = string.Format("FishLua.insts['{0}'] = {{}}\nlocal this = FishLua.insts['{0}']", tableName);
                byte[] prefixBytes = Encoding.UTF8.GetBytes(prefix);
                inst.luaState.DoFile(filePath, prefixBytes);

                var luaTable = inst.luaState.GetTable(tablePath, true);

                TableComponent component = new TableComponent();
                component.filePath = filePath;
                component.tablePath = tablePath;
                component.table = luaTable;

                list.Add(component);

                // LuaComponent uses this path as its class name and calls functions such as
                // FishLua.insts.table1.Start.
                return tablePath;
            }

            return null;
        }

        public static bool HasTable(GameObject go, string filePath)
        {
            List<TableComponent> list;
            tables.TryGetValue(go, out list);
            if (list == null)
            {
                return false;
            }

            for (int i = 0, count = list.Count; i < count; i++)
            {
                TableComponent component = list[i];
                if (component.filePath == filePath)
                {
                    return true;
                }
            }

            return false;
        }

        public static LuaTable GetTable(GameObject go, string filePath)
        {
            List<TableComponent> list;
            tables.TryGetValue(go, out list);
            if (list == null)
            {
                return null;
            }

            for (int i = 0, count = list.Count; i < count; i++)
            {
                TableComponent component = list[i];
                // Besides an exact match, a stored path that contains filePath as a substring also
                // matches, and the first such entry in load order wins.
                if (component.filePath == filePath || component.filePath.Contains(filePath))
                {
                    return component.table;
                }
            }

            return null;
        }

        /// <summary>
        /// className is a table path from DoFile: its Lua global is set to nil, the first matching
        /// entry is dropped, and go leaves the map once its list is empty.
        /// </summary>
        public static void RemoveTable(GameObject go, string className)
        {
            if (inst == null || inst.luaState == null)
            {
                return;
            }

            List<TableComponent> list;
            tables.TryGetValue(go, out list);
            if (list == null)
            {
                return;
            }

            for (int i = 0, count = list.Count; i < count; i++)
            {
                TableComponent component = list[i];
                if (component.tablePath == className)
                {
                    inst.luaState[component.tablePath] = null;

                    list.RemoveAt(i);
                    break;
                }
            }

            if (list.Count == 0)
            {
                tables.Remove(go);
            }
        }

        /// <summary>
        /// func is a dotted Lua path such as FishLua.insts.table1.Start; the call is skipped when
        /// there is no enabled instance or Lua state.
        /// </summary>
        public static void Call(string func, object obj)
        {
            if (inst != null && inst.luaState != null)
            {
                inst.CallFunc(func, obj);
            }
        }

        public static void Reset()
        {
            // 只清除app文件，不包括tostring,common，因为这俩里面有很多util方法和常用的东西。如果清理，要手动require各种文件！！！
            string chunk = @"  for key, value in pairs(package.loaded) do
                        if (string.find(key, 'app.') == 1) then
                            package.loaded[key] = nil
                        end
                    end
                ";
            // Clearing these package.loaded entries makes later require calls load the app modules
            // again.
            if (inst.luaState != null)
            {
                inst.luaState.DoString(chunk, "LuaState.cs");
            }
            // 规避热重载和之后热更新前奏的bug
            foreach (var kv in inst._events)
            {
                EventCenter.IgnoreCS(kv.Key, inst.OnEvent);
            }
            // 规避热重载和之后热更新前奏的bug
            foreach (var kv in inst._msgs)
            {
                NetCenter.IgnoreCS(kv.Key, inst.OnMessage);
            }
            // Handlers are unregistered before clearing, since their keys are needed to do so;
            // afterwards no Lua callback remains for any event or message.
            inst._events.Clear();
            inst._msgs.Clear();
        }

        /// <summary>
        /// Lua callbacks per event name and per network command; a key exists only while its list
        /// is non-empty.
        /// </summary>
        private Dictionary<string, List<LuaFunction>> _events = new Dictionary<string, List<LuaFunction>>();
        private Dictionary<string, List<LuaFunction>> _msgs = new Dictionary<string, List<LuaFunction>>();

        static int tableIndex = 1;
        /// <summary>
        /// Maps each GameObject to the Lua instances DoFile loaded for it; it is static and Reset
        /// does not clear it.
        /// </summary>
        static Dictionary<GameObject, List<TableComponent>> tables = new Dictionary<GameObject, List<TableComponent>>();

        /// <summary>
        /// One loaded Lua instance: its source file, the global path of its table and the table
        /// handle.
        /// </summary>
        class TableComponent
        {
            public string filePath;

            public string tablePath;

            public LuaTable table;
        }

        // 购买道具
        public static void Buy(string name, int price, string cmd, string action, string paramName = null, int paramValue = -1)
        {
            // Only conch is checked against price. When it is short, confirming opens the conch
            // shop; otherwise confirming sends cmd and action, adding paramName and paramValue
            // only when paramName is given.
            if (HandlerPlayerProperty.inst.conch < price)
            {
                MessageBox.Inst.Show(delegate { Shop.ShowWindow("conch"); }, null, "您的点券不足，是否前往充值？");
            }
            else
            {
                string info = string.Format("您确定消耗{0}点券购买{1}吗？", price, name);
                MessageBox.Inst.Show(delegate
                {
                    if (paramName != null)
                    {
                        NetSender.SendFishMsg(cmd, action, paramName, paramValue);
                    }
                    else
                    {
                        NetSender.SendFishMsg(cmd, action);
                    }
                }, null, info);
            }
        }

        public static void BuyFishCoin(int count, int price)
        {
            // Same flow as Buy with a fixed command carrying buyCount; the shop route also reports
            // a BI event.
            if (HandlerPlayerProperty.inst.conch < price)
            {
                MessageBox.Inst.Show(delegate { Shop.ShowWindow("conch"); BI.Inst.ReportBi(120079); }, null, Config.Str("string_dianquanbuzu3"));
            }
            else
            {
                string info = string.Format(Config.Str("string_goumaiyuanjingshi"), price);
                MessageBox.Inst.Show(delegate
                {
                    NetSender.SendFishMsg("game", "second_anniversary_buy_egg", "buyCount", count);
                }, null, info);
            }
        }

        public static void BuyPeach(int count, int price)
        {
            if (HandlerPlayerProperty.inst.conch < price)
            {
                MessageBox.Inst.Show(delegate { Shop.ShowWindow("conch"); }, null, Config.Str("string_dianquanbuzu3"));
            }
            else
            {
                string info = string.Format(Config.Str("string_goumaiyuanjingshi"), price);
                MessageBox.Inst.Show(delegate
                {
                    NetSender.SendFishMsg("game", "disturb_sky_buy_peach", "count", count);
                }, null, info);
            }
        }

        /// <summary>
        /// While true, LuckyStrikeDraw ignores further calls.
        /// </summary>
        public static bool isLuckyStrikeDraw = false;
        public static void LuckyStrikeDraw(int type)
        {
            if (!isLuckyStrikeDraw)
            {
                isLuckyStrikeDraw = true;
                NetSender.LuckyStrikeDraw(type);
                // Schedules ResetLuckyStrikeDraw by name after 2 seconds, and draws stay ignored
                // until it clears the flag.
                LuaClient.Instance.Invoke("ResetLuckyStrikeDraw", 2.0f);
            }
        }

        private void ResetLuckyStrikeDraw()
        {
            isLuckyStrikeDraw = false;
        }

        // 开礼包(1, 2, 3)
        public static void LuckyStrikeBox(int index)
        {
            NetSender.SendFishMsg("game", "second_anniversary_lottery_lock_box_reward", "index", index);
        }

        // 定制检查框
        public static void ThemeSetRemind(int rewardId, bool isOn)
        {
            // Built with WrapTableMsg rather than WrapFishMsg, then sent as a JObject with both
            // parameters set.
            NetSender.JObjectWrapper obj = NetSender.WrapTableMsg("activity_fish", "theme_set_moduletip");
            obj.SetParam("theme_exchange_id", rewardId);
            obj.SetParam("isOn", isOn);
            NetCenter.Send(obj.jobj);
        }

        // 定制任务领取
        public static void ThemeGet(int taskId)
        {
            NetSender.SendFishMsg("activity_fish", "theme_get_task_reward", "theme_task_id", taskId);
        }

        // 定制兑换
        public static void ThemeExchange(int rewardId)
        {
            NetSender.SendFishMsg("activity_fish", "theme_exchange_reward", "theme_exchange_id", rewardId);
        }

        // 白菜神投筹码
        public static void BaicaishenPut(int[] indexes, bool isFree)
        {
            NetSender.JObjectWrapper obj = NetSender.WrapFishMsg("game", "baicaishen_put_in");
            obj.SetParam("is_free", isFree);
            obj.SetParam("put_in_indexs", indexes);
            NetCenter.Send(obj.jobj);
        }

        public static void GotoVIP()
        {
            // Passes 1 when super_vip is positive, or when it is -1 and vipLevel is at least 3:
            // super_vip -1 with level 3 gives 1, while super_vip 0 always gives 0.
            if (Me.super_vip > 0 || (Me.super_vip == -1 && Me.vipLevel >= 3))
            {
                Framework4Unity.Instance.sdkInterface.ShowElva("1", Me.vipLevel);
            }
            else
            {
                Framework4Unity.Instance.sdkInterface.ShowElva("0", Me.vipLevel);
            }
        }

        public static void JumpToNewDice(int diceNum, int baseChip)
        {
            UIPopup.Load<WarcraftDiceSetData>("ui_warcraft", "warcraft_dice").Init(diceNum, baseChip);
        }

        public static void JumpToWarcraftFreeCoinRoulette(int diceNum, int baseChip)
        {
            UIPopup.Load<WarcraftFreeCoinRouletteSetData>("ui_warcraft", "roulette").InitData(diceNum, baseChip);
        }
    }
}
