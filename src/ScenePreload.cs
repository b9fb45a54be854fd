/*
 * Drives the preload scene. Start loads the login background and syncs the manifest, and only
 * after that callback does LoadLoading sync a fixed list of asset bundles. When that sync ends,
 * the loading view syncs the "lobby" group and then loads the boot scene. LoadLoadingNew syncs
 * three groups and loads login through SceneLoading instead.
 */
using System.Diagnostics;
using Fish;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ScenePreload : MonoBehaviour
{
    public Loading loading;
   
    void LoadLoadingNew()
    {
        loading.Sync(()=>{
            SceneLoading.LoadScene("login");
        },"base", "login", "lobby");
    }

    private void Start()
    {
        Global.currentScene = "preload";
        UnityEngine.Debug.LogWarning("begin to sync manifest");

        loading.LoadBg("login");

        Res.SyncManifest((bool success)=>{
            UnityEngine.Debug.LogWarningFormat("sync manifest return {0}", success);
            LoadLoading();
        });
    }

    private void LoadLoading()
    {
        Res.SyncAssetBundle(
            (float progress)=>{
            },
            (bool success)=>{
                // Runs whatever value success has.
                loading.Sync(()=>{
                    SceneManager.LoadScene("boot");
                }, "lobby");
            },
            "config", "atlas_common", "atlas_login", "ui_base", "ui_login", "audio_fmod", "lua_tolua", "lua_app");
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
