/*
 * Each frame, writes the bank's metal, bio and soldier counts into the attached GUIText, after
 * Start has found the Bank, Game Flow and Map objects by name.
 */
using UnityEngine;
using System;

[RequireComponent(typeof(GUIText))]
public class InfoMap : MonoBehaviour
{
    private GameFlow gameFlow;
    private Bank bank;
    private MapControl mapControl;
    private int location;
    private TimeSpan timeSpan;
    private string display = "Metal: {0:0}\nBio: {1:0}\nSoldiers: {2:0}\n";
    private object[] args;

	void Start()
	{
        bank = GameObject.Find("Bank").transform.GetComponent<Bank>();
        gameFlow = GameObject.Find("Game Flow").transform.GetComponent<GameFlow>();
        mapControl = GameObject.Find("Map").transform.GetComponent<MapControl>();
	}

    void Update()
    {
        location = mapControl.selectedLocation;
        // A negative selection is treated as location 0, so the timeToFinish lookup stays in
        // range.
        if (location < 0)
        {
            location = 0;
        }
        timeSpan = mapControl.timeToFinish[location];
        args = new object[] {bank.credits, bank.bio, bank.soldiers};

        guiText.text = string.Format(display, args);
    }
}
