/*
 * Switches between a download prompt and a progress view. Progress is drawn as a radial fill, with
 * an end marker rotated to match. Once the object is destroyed, the destroyed flag makes every
 * call do nothing.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class DownloadView : MonoBehaviour {
    public GameObject download;         // 下载提示界面
    public GameObject waiting;          // 下载进度界面
    public Image progress;              // 下载进度
    public RectTransform end;           // 下载终点
    public TextMeshProUGUI sizeText;    // 文件大小
    /// <summary>
    /// Set in OnDestroy so that late calls from code still holding this view are ignored.
    /// </summary>
    bool destroyed = false;

	// Use this for initialization
	void Start () {
        destroyed = false;
    }

    // Update is called once per frame
    void Update () {
    }

    private void OnDestroy() {
        destroyed = true;
    }

    public void ShowDownload() {
        if (!destroyed) {
            download.SetActive(true);
            waiting.SetActive(false);
        }
    }

    public void ShowWaiting(int size) {
        if (!destroyed) {
            // Rounds bytes up to whole MB: 1 byte gives 1, 1048576 gives 1, 1048577 gives 2, and 0
            // gives 0.
            int sizeInMB = (size + 1024 * 1024 - 1) / (1024 * 1024);    // 字节数向上取整MB

            download.SetActive(false);
            waiting.SetActive(true);
            if (sizeText != null) {
                sizeText.text = sizeInMB.ToString() + "\nMB";
            }
        }
    }

    public void SetProgress(float ratio) {
        if (!destroyed) {
            progress.fillAmount = ratio;
            // The 0.03 floor applies only to the marker, not the fill: ratio 0 puts the marker at
            // -10.8 degrees and ratio 0.5 at -180.
            if (ratio < 0.03) {
                ratio = 0.03f;
            }
            end.localRotation = Quaternion.Euler(0, 0, -360 * ratio);
        }
    }
}
