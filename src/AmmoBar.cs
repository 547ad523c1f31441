/*
 * Keeps a GUITexture ammo bar over its parent in viewport space and splits a fixed pixel height
 * between a filled part and a UsedAmmoBar child.
 */
using UnityEngine;

[RequireComponent(typeof(GUITexture))]
public class AmmoBar : MonoBehaviour
{	
	public float height = 64.0f;
	private Transform usedAmmoBar;
	
	public Vector3 offset = Vector3.up * 4.0f;
	
	void Awake ()
	{
		usedAmmoBar = transform.Find ("UsedAmmoBar");
	}
	
	void Update () 
	{
		transform.position = Camera.main.WorldToViewportPoint(transform.parent.position + offset);
	}
	
	public void SetAmmo(float currentAmmo, float maxAmmo)
	{
		Rect r = guiTexture.pixelInset;
		// Example with height 64 and 16 of 64 rounds: filled height 16, used part 48 high at y 32
		// − 48 = −16.
		r.height = height * currentAmmo / maxAmmo;
		guiTexture.pixelInset = r;
		
		r = usedAmmoBar.guiTexture.pixelInset;
		r.height = height * (1-(currentAmmo / maxAmmo));
		r.y = height / 2.0f - height * (1-(currentAmmo / maxAmmo));
		usedAmmoBar.guiTexture.pixelInset = r;
	}
}
