/*
 * Shows a retry dialog chosen from three prefabs in Resources. Each public method differs only in
 * the prefab name. The shared helper instantiates the prefab under the parent, finds the green
 * button at "Frame/BtnGreen", and on click runs the callback and then destroys the dialog.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class HotfixMessageBoxMgr
{
    public static void ShowMessageBox1(Transform parent, Action onClickTry) {
        string prefabPath = "MessageBox1";
        ShowMessageBox(prefabPath, parent, onClickTry);
    }

    public static void ShowMessageBox2(Transform parent, Action onClickTry) {
        string prefabPath = "MessageBox2";
        ShowMessageBox(prefabPath, parent, onClickTry);
    }
    
    public static void ShowMessageBox3(Transform parent, Action onClickTry) {
        string prefabPath = "MessageBox3";
        ShowMessageBox(prefabPath, parent, onClickTry);
    }


    private static void ShowMessageBox(string prefabName, Transform parent, Action onClickTry)
    {
        GameObject prefabPath = Resources.Load<GameObject>(prefabName);
        GameObject boxGameObj = UnityEngine.Object.Instantiate(prefabPath);
        // Passing false keeps the prefab's local layout instead of preserving its world position.
        boxGameObj.transform.SetParent(parent, false);
        // tryButton 按钮
        Button tryButton = boxGameObj.transform.Find("Frame/BtnGreen").GetComponent<Button>();
        tryButton.onClick.AddListener(() =>
        {
            // The callback runs before the dialog is destroyed.
            onClickTry?.Invoke();
            UnityEngine.Object.Destroy(boxGameObj);
        });
    }
}
