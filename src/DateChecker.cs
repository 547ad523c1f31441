/*
 * On wake, compares the local date with the configured deadline and, if it has passed, makes each
 * listed transform's object active or inactive according to setActive.
 */
using UnityEngine;

public class DateChecker : MonoBehaviour 
{
	public bool setActive;
	public bool result;
	public Transform[] theseWillExpire;
	
	public int deadlineYear = 2015;
	public int deadlineMonth = 03;
	public int deadlineDay = 31;
	
	private void Awake()
	{
		result = CheckDate(System.DateTime.Now, deadlineYear, deadlineMonth, deadlineDay);
		if (result == true)
		foreach (Transform t in theseWillExpire)
			t.gameObject.SetActive(setActive);
	}
	
	private bool CheckDate(System.DateTime datetime, int year, int month, int day)
	{
		int y = datetime.Year;
		int m = datetime.Month;
		int d = datetime.Day;
		
		Debug.Log(y + "." + m + "." + d);
		
		Debug.Log(y + "." + m + "." + d);
		
		// The deadline day itself is not past; only a later day, month or year returns true.
		if (y > year)
			return true;
		else 
			if(y == year && m > month)
				return true;
		else
				if(y == year && m == month && d > day)
					return true;
	
		return false;
	}
}
