/*
 * Boots the program under a Harness and drives its Lua state through a LuaComponent on a test
 * view. Each test boots and puts up the view with BootWithLuaView, then runs Lua chunks through
 * the file's Run function. It then checks the file table's flags and result field, or the bound C#
 * objects the chunk touched.
 */
using Fish;
using LuaInterface;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>The Lua state the boot starts (LuaUtils), its bound C# classes, and LuaComponent.</summary>
    public class LuaTests
    {
        // Boots, then puts up a view object whose LuaComponent names the test file (as a view's
        // serialized field would, before Awake); gives the file's table.
        static LuaTable BootWithLuaView(Harness h, out GameObject view)
        {
            h.Launch();
            Assert.True(h.RunUntil(() => Global.inst != null && h.Logged("boot: ")));
            view = new GameObject("lua_view");
            // The object is inactive while the component is added, so luafile is set before
            // LuaComponent's Awake; Unity only runs Awake once the object is activated.
            view.SetActive(false);
            view.AddComponent<LuaComponent>().luafile = "app/test_view";
            view.SetActive(true);
            // One frame lets Start run as well, which the first test checks through the table's
            // started flag.
            h.Frames(1);
            return LuaUtils.GetTable(view, "app/test_view");
        }

        [Fact]
        public void BootBindsEveryClassAndAViewsLuaComponentRunsItsFile()
        {
            using var h = new Harness();
            LuaTable table = BootWithLuaView(h, out GameObject view);

            // The boot log must hold no line saying LuaBinder.Bind was missing, so the binding
            // step was found and run.
            Assert.False(h.Logged("LuaBinder.Bind not found"));
            Assert.Equal(true, table["ran"]);
            Assert.Equal(true, table["started"]);
            ((LuaFunction)table["Run"]).Call("return Fish.RoomList.RoomInfo ~= nil and FmodSound.FmodSoundStudioEmitter ~= nil");
            Assert.Equal(true, table["result"]);
        }

        [Fact]
        public void LuaReadsAndWritesABoundObjectAndCallsItsMethod()
        {
            using var h = new Harness();
            LuaFunction run = (LuaFunction)BootWithLuaView(h, out GameObject view)["Run"];
            GameSound.inst.playNoticeSound = true;
            GameSound.inst.playGiftSound = false;

            // notice reads true (set above), ReSetData runs, and Lua writes notice into
            // playGiftSound; the asserts expect ReSetData to clear playNoticeSound while
            // playGiftSound ends true from Lua's write.
            run.Call(@"local s = Fish.GameSound.inst
                       local notice = s.playNoticeSound
                       s:ReSetData()
                       s.playGiftSound = notice
                       return notice");

            Assert.Equal(true, LuaUtils.GetTable(view, "app/test_view")["result"]);
            Assert.False(GameSound.inst.playNoticeSound);
            Assert.True(GameSound.inst.playGiftSound);
        }

        [Fact]
        public void WrongArgumentsRaiseTheWrapsLuaErrors()
        {
            using var h = new Harness();
            LuaFunction run = (LuaFunction)BootWithLuaView(h, out GameObject view)["Run"];
            GameSound before = GameSound.inst;
            GameSound.inst.playGiftSound = true;

            // Three misuses: one extra argument to ReSetData (counted with the receiver as two), a
            // number for a boolean field, and a string for the GameSound static. Each must raise a
            // LuaException carrying the wrap's message.
            var count = Assert.Throws<LuaException>(() => run.Call("Fish.GameSound.inst:ReSetData(1)"));
            var type = Assert.Throws<LuaException>(() => run.Call("Fish.GameSound.inst.playGiftSound = 1"));
            var receiver = Assert.Throws<LuaException>(() => run.Call("Fish.GameSound.inst = 'x'"));

            Assert.Contains("no overload for method takes '2' arguments", count.Message);
            Assert.Contains("bad argument #2 to 'set_playGiftSound' (boolean expected, got number)", type.Message);
            Assert.Contains("bad argument #2 to 'set_inst' (Fish.GameSound expected, got string)", receiver.Message);
            // The refused writes must leave both the instance and its field as they were.
            Assert.Same(before, GameSound.inst);
            Assert.True(GameSound.inst.playGiftSound);
        }
    }
}
