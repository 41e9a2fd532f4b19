/*
 * Keeps an object inactive until the player first moves right of the trigger transform, then
 * switches it to active once. Awake caches the player and the camera shake, Start applies the
 * inactive state, and Update compares the x positions each frame.
 */
using UnityEngine;

/**
 * 激活触发器，玩家越过触发物体后激活
 */
public abstract class ActiveTrigger : MonoBehaviour 
{
	protected bool isActived;

	/**
	 * 触发的物体
	 */
	public Transform trigger;
	/**
	 * 监听的玩家
	 */
	protected Transform player;
	private CameraShake cameraShake;

	protected abstract void Inactive();
	protected abstract void Active();

	protected virtual void Awake()
	{
        GameObject playerObj = GameObject.FindWithTag("Player");

		if (playerObj) {
			player = playerObj.transform; 
		} 

		cameraShake = Camera.main.GetComponentInParent<CameraShake>();
	}

	protected void Start()
	{
		Inactive ();
	}

	private void Update()
	{
		if (!isActived) {
			// The test is strictly greater, so an equal x does not fire. isActived is never
			// cleared, so Active runs at most once.
			if (player.position.x > trigger.position.x) {
				isActived = true;
				Active ();
			}
		}
	}

	public void StartShakeLight()
	{
		cameraShake.shakeLight = true;
	}

	public void StopShakeLight()
	{
		cameraShake.shakeLight = false;
	}

	public void StartShakeHeavy()
	{
		cameraShake.shakeHeavy = true;
	}

	public void StopShakeHeavy()
	{
		cameraShake.shakeHeavy = false;
	}

}
