/*
 * Connecting indicator that stays hidden for the first second after being enabled. After that it
 * spins its icon clockwise, one full turn per second, until disabled.
 */
using MotionFramework.Utility;
using UnityEngine;

public class LoginConnectting : MonoBehaviour
{
    public const float RotateSpeed = 360f;
	public GameObject	RotateBg;
	public Transform		RotateTrans;

	private Timer		_delayTimer;
	private float		_rotateTimer;

	void Awake()
	{
		_delayTimer = Timer.CreateOnceTimer(1f);
	}

    private void OnEnable()
    {
        // Restarting on every enable means each enable waits a full second again before showing.
        ResetInfo();
    }

    void Update()
	{
		// 延迟显示连接中界面
		if (_delayTimer.Update(Time.deltaTime))
		{
			RotateBg.SetActive(true);
		}

		// 旋转动画
		if (RotateBg.activeSelf)
		{
			_rotateTimer += Time.deltaTime;
			// Turns at 360 degrees per second: after 0.25 s the angle is 90, applied as -90 on z.
			float angle = _rotateTimer * RotateSpeed;
			RotateTrans.eulerAngles = new Vector3(0f, 0f, -angle);
		}
	}
	public void ResetInfo()
	{
        RotateBg.SetActive(false);
        _delayTimer.Reset();
		_rotateTimer = 0f;
	}
}
