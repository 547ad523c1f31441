/*
 * Shows either the basic or the advanced tower group and swaps them whenever the SwitchTowers
 * button is pressed.
 */
using UnityEngine;

public class SwitchTowers : MonoBehaviour 
{
	public GameObject basic;
	public GameObject advanced;
	
	/// <summary>
	/// Starts true so the Toggle in Start shows the basic group first.
	/// </summary>
	private bool advancedShown = true;

	void Start () 
	{
		Toggle();
	}
	
	void Update ()
	{
		if (CrossPlatformInput.GetButtonDown ("SwitchTowers"))
		{
			Toggle();
		}
	}
	
	public void Toggle ()
	{
		advancedShown = !advancedShown;
		
		basic.SetActive(!advancedShown);
		advanced.SetActive(advancedShown);
	}
}
