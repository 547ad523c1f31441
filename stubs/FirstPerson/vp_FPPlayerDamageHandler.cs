// Stand-in for the first-person kit's player damage handler: Damage() takes the damage from its health.
using UnityEngine;

public class vp_FPPlayerDamageHandler : MonoBehaviour
{
	public float MaxHealth = 10;
	public float CurrentHealth;

	void Awake()
	{
		CurrentHealth = MaxHealth;
	}

	public void Damage(vp_DamageInfo info)
	{
		CurrentHealth -= info.Damage;
	}
}
