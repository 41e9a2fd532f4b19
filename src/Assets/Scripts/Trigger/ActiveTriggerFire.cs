/*
 * Starts this object's auto rotation once the player passes the trigger. It also plays or stops
 * the child particle systems to follow the child sprite's alpha.
 */
using UnityEngine;
using Toolkit.Transforms;

public class ActiveTriggerFire : ActiveTrigger
{
	private AutoRotation autoRotation;
	private ParticleSystem[] pss;
	private SpriteRenderer sr;
	/// <summary>
	/// The starting value of -1 matches no real alpha, so the first frame at 0 or 1 acts.
	/// </summary>
	private float alpha = -1;

    protected override void Awake()
    {
        base.Awake();

		autoRotation = GetComponent<AutoRotation> ();
		pss = GetComponentsInChildren<ParticleSystem> ();
		sr = GetComponentInChildren<SpriteRenderer> ();
    }

	private void LateUpdate()
	{
		// 每帧都开启或者关闭粒子效果影响性能，这里判断状态改变才操作
		if (alpha != sr.color.a) 
		{
			// Only an exact 0 or 1 switches the particles; any alpha in between leaves them as
			// they were.
			if (sr.color.a == 0) 
			{
				alpha = 0;
                foreach (var ps in pss)
                {
					ps.Stop ();
				}
			}
            else if (sr.color.a == 1)
			{
				alpha = 1;
                foreach (var ps in pss)
                {
					ps.Play();
				}
			}
		}
	}

    protected override void Inactive()
    {
        
    }

    protected override void Active()
    {
        autoRotation.enabled = true;
    }
	
}
