/*
 * Binds a Lua script to a GameObject: Awake loads luafile through LuaUtils.DoFile, which returns
 * the path of a per-object Lua table, and each later Unity callback calls the same-named function
 * on that table. Init calls the table's Awake, and OnDestroy calls OnDestroy before dropping the
 * table.
 */
using UnityEngine;
using Fish;
using Newtonsoft.Json.Linq;

namespace Fish
{
    public class LuaComponent : MonoBehaviour
    {
        public string luafile;

        private string className;

        void Awake()
        {
            this.className = LuaUtils.DoFile(this.luafile, gameObject);
        }

        public void Init(JObject jobj)
        {
            LuaUtils.Call(string.Format("{0}.Awake", this.className), gameObject);
        }

        void Start()
        {
            LuaUtils.Call(string.Format("{0}.Start", this.className), gameObject);
        }

        void OnEnable()
        {
            LuaUtils.Call(string.Format("{0}.OnEnable", this.className), gameObject);
        }

        void OnDisable()
        {
            LuaUtils.Call(string.Format("{0}.OnDisable", this.className), gameObject);
        }

        void OnDestroy()
        {
            LuaUtils.Call(string.Format("{0}.OnDestroy", this.className), gameObject);
            LuaUtils.RemoveTable(gameObject, this.className);
        }
    }
}
