// Stand-in for the first-person kit's damage info: an amount of damage (its source and originator are not kept).
using UnityEngine;

public class vp_DamageInfo
{
	public float Damage;

	public vp_DamageInfo(float damage, Transform source, Transform originalSource)
	{
		Damage = damage;
	}
}
