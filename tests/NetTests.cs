/*
 * Boots the program with its game server and connects the socket the way the login does. The tests
 * then check how the client routes the server's messages: pushes reach NetCenter listeners and
 * raise EventCenter events, and an unheard reply falls back to a listener on its bare cmd or to a
 * warning. A dropped connection and a failed reconnect must each raise socket_connect_failed.
 * Every listener a test adds or removes on these static centres is put back in a finally block, so
 * later tests see the usual registrations.
 */
using System;
using Fish;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Tests
{
    /// <summary>The game socket as the program joins it: SDK.GetConn, NetMonitor, NetCenter, Handler.</summary>
    public class NetTests
    {
        static void Boot(Harness h)
        {
            h.Launch();
            Assert.True(h.RunUntil(() => Global.inst != null && h.Logged("boot: ")));
        }

        // What LoginUI.OnGetConnResponse does, with the token the SDK's sign-in leaves (the user id).
        static void ConnectAsLogin(int userId)
        {
            // Both tokens are the user id as a string, which is how the server users in these
            // tests are keyed (Token "4321" for user 4321).
            Me.userId = userId;
            Global.token = Global.jwttoken = userId.ToString();
            // The callback gets a status code and a JSON body; the code must be 0, and the body's
            // ip and port are where NetMonitor connects.
            SDK.GetConn((code, json) =>
            {
                Assert.Equal(0, code);
                JObject body = JObject.Parse(json);
                NetMonitor.Inst.Connect((string)body["ip"], (int)body["port"]);
            });
        }

        [Fact]
        public void LoginConnectionGetsThePushesThroughHandlerToLoginFinish()
        {
            using var h = new Harness(s =>
            {
                // Registering the user under token "4321" makes ConnectAsLogin(4321) sign in as
                // "tester", which the test later checks as Me.name.
                s.Users["4321"] = new GameServer.User { Token = "4321", UserId = 4321, Name = "tester" };
                s.Rooms[3].Name = "tester's room";
            });
            Boot(h);
            object rooms = null;
            bool finished = false;
            Action<object> onRooms = m => rooms = m;
            Action<object[]> onFinish = _ => finished = true;
            NetCenter.Listen("room_list", onRooms);
            EventCenter.Listen("login_finish", onFinish);
            try
            {
                ConnectAsLogin(4321);
                Assert.True(h.RunUntil(() => finished));
            }
            finally
            {
                NetCenter.Ignore("room_list", onRooms);
                EventCenter.Ignore("login_finish", onFinish);
            }

            // The room list pushed during login must carry room 28005 with the name set on
            // Rooms[3]. No log line may mention NetCenter, so no message went unheard.
            Assert.Contains(Assert.IsType<MsgRoomList>(rooms).rooms, r => r.roomId == 28005 && r.roomName == "tester's room");
            Assert.Equal("tester", Me.name);
            Assert.DoesNotContain(h.Log, l => l.Contains("NetCenter"));
        }

        [Fact]
        public void UnheardReplyGoesToItsCmdListenerRawOrIsDroppedWithAWarning()
        {
            using var h = new Harness(s => s.HallNotice = "维护通知");
            Boot(h);
            ConnectAsLogin(4322);
            Assert.True(h.RunUntil(() => NetMonitor.Inst.IsConnected));
            // Handler is the only listener of user_hallNotice: take it away for this test.
            var handler = (Action<object>)Delegate.CreateDelegate(typeof(Action<object>), Handler.inst, "OnMsgHallNotice");
            object raw = null;
            Action<object> onUser = m => raw = m;
            NetCenter.Ignore("user_hallNotice", handler);
            try
            {
                // With no listener on user_hallNotice or on user, the reply is only logged as a
                // warning.
                NetSender.SendHallMsg("user", "hallNotice");
                Assert.True(h.RunUntil(() => h.Logged("Warning: NetCenter: no listener for user_hallNotice")));

                // With a listener on the bare cmd "user", the same reply arrives raw as a JObject,
                // whose result.notice is the HallNotice set on the server.
                NetCenter.Listen("user", onUser);
                NetSender.SendHallMsg("user", "hallNotice");
                Assert.True(h.RunUntil(() => raw != null));
            }
            finally
            {
                NetCenter.Listen("user_hallNotice", handler);
                NetCenter.Ignore("user", onUser);
            }
            Assert.Equal("维护通知", (string)Assert.IsType<JObject>(raw)["result"]["notice"]);
        }

        [Fact]
        public void LostConnectionAndFailedReconnectRaiseConnectFailed()
        {
            using var h = new Harness();
            Boot(h);
            int failed = 0;
            Action<object[]> onFailed = _ => failed++;
            EventCenter.Listen("socket_connect_failed", onFailed);
            try
            {
                ConnectAsLogin(4323);
                Assert.True(h.RunUntil(() => NetMonitor.Inst.IsConnected));
                // Disposing the server's socket drops the connection; the first failure must come
                // from the monitor noticing the loss.
                h.Server.Socket.Dispose();
                Assert.True(h.RunUntil(() => failed == 1));
                Assert.False(NetMonitor.Inst.IsConnected);
                Assert.True(h.Logged("NetMonitor: connection lost"));

                // CheckState tries to reconnect; with the server socket gone it cannot, which
                // raises the event a second time and logs that it cannot connect.
                NetMonitor.Inst.CheckState();
                Assert.True(h.RunUntil(() => failed == 2));
                Assert.True(h.Logged("NetMonitor: cannot connect"));
            }
            finally
            {
                EventCenter.Ignore("socket_connect_failed", onFailed);
            }
        }
    }
}
