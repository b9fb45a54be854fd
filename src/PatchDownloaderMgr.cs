/*
 * Framework module that tracks active patch downloaders. BeginPatchDownload asks PatchManager for
 * a DLC downloader, wires progress and finish callbacks, starts it and adds it to the list.
 * OnUpdate then ticks each downloader and removes it once it succeeds or fails. The size queries
 * create downloaders only to read their totals; those are never started or tracked. Without a
 * PatchManager module, every call reports nothing to download.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using MotionFramework;
using MotionFramework.Console;
using MotionFramework.Event;
using MotionFramework.Resource;
using MotionFramework.Patch;
using MotionFramework.Scene;

/// <summary>
/// 资源补丁下载器
/// </summary>
public class PatchDownloaderMgr : ModuleSingleton<PatchDownloaderMgr>, IModule
{
	/// <summary>
	/// 下载器列表
	/// </summary>
	private readonly List<PatchDownloader> _downloaders = new List<PatchDownloader>();

	void IModule.OnCreate(System.Object createParam)
	{
	}
	void IModule.OnGUI()
	{
		ConsoleGUI.Lable($"PatchDownloader Count : {_downloaders.Count}");
	}
	void IModule.OnUpdate()
	{
		// Iterating backwards lets RemoveAt(i) run without skipping the next element.
		for(int i= _downloaders.Count - 1; i>= 0; --i)
		{
			var downloader = _downloaders[i];
			downloader.Update();
			if (downloader.DownloadStates == EDownloaderStates.Succeed || downloader.DownloadStates == EDownloaderStates.Failed)
			{
				// 终止下载器
				downloader.Forbid();

				// 从列表中移除
				_downloaders.RemoveAt(i);
			}
			// This check uses the local reference, so it still applies to a downloader that was
			// just removed.
			if (downloader.DownloadStates == EDownloaderStates.Init)
			{
				// 理论上不可能走到这里				
				throw new Exception("Should never get here.");
			}
		}
	}

	/// <summary>
	/// 创建补丁下载器
	/// </summary>
	/// <returns>资源下载总大小(单位字节)</returns>
	public long BeginPatchDownload(string[] groupNames, Action<float> OnProgress, Action<bool> OnFinish)
	{
		if (!MotionEngine.Contains(typeof(PatchManager)))
		{
			// Without PatchManager, for instance on the SkipCDN path, finishing is reported as
			// success with 0 bytes.
			OnFinish?.Invoke(true);
			return 0;
        }
        string[] tags = new string[groupNames.Length];
		for (int i = 0; i < groupNames.Length; i++)
		{
			tags[i] = groupNames[i];
		}

		Debug.Log("创建下载器：" + GetTagString(tags));

        int downloadingMaxNumber = 3;
        // With int.MaxValue retries, failed files are retried practically without limit.
        int failedTryAgain = int.MaxValue;
        var downloader = PatchManager.Instance.CreateDLCDownloader(tags, downloadingMaxNumber, failedTryAgain);
		if (downloader.TotalDownloadCount == 0)
		{
			Debug.Log("下载器没有内容需要下载：" + GetTagString(tags));
			OnFinish?.Invoke(true);
			return 0;
        }
        downloader.OnDownloadProgressCallback = (int totalDownloadCount, int currentDownloadCoun, long totalDownloadBytes, long currentDownloadBytes) =>
		{
            // Progress is measured in bytes; for example, 5,000 of 20,000 bytes gives 0.25.
            var progress = (float)currentDownloadBytes / (float) totalDownloadBytes;
            OnProgress?.Invoke(progress);
        };

        downloader.OnDownloadOverCallback = (bool isSucceed) =>
		{
            Debug.Log($"下载器结束：{GetTagString(tags)} = {isSucceed}");
            OnFinish?.Invoke(isSucceed);
		};
		downloader.Download();

		_downloaders.Add(downloader);
		return downloader.TotalDownloadBytes;
	}

	private string GetTagString(string[] tags)
	{
		string str = string.Empty;
		foreach (string tag in tags)
		{
			// Each tag is followed by a dash, so ["base","login"] builds "base-login-", which is
			// then passed to RemoveLastChar.
			str += tag + "-";
		}
		return str.RemoveLastChar();
	}

	/// <summary>
	/// 获取补丁下载根目录大小
	/// </summary>
	public long GetPatchDownloadTotalSize(string[] groupNames)
	{
		if (!MotionEngine.Contains(typeof(PatchManager)))
		{
			return 0;
		}

		var tags = groupNames;
		// The downloader is created with zero limits only to read its total size.
		return PatchManager.Instance.CreateDLCDownloader(tags, 0, 0).TotalDownloadBytes;
	}

	/// <summary>
	/// 创建补丁下载器
	/// </summary>
	/// <returns>资源下载总大小(单位字节)</returns>
	public long GetNeedDownloadTotalSize()
	{
		if (!MotionEngine.Contains(typeof(PatchManager)))
		{
			return 0;
		}

		var tags = new string[]{ "base", "login", "lobby", "activity", "game", "game2", "game3", "game4", "game5" };
		return PatchManager.Instance.CreateDLCDownloader(tags, 0, 0).TotalDownloadBytes;
	}
}
