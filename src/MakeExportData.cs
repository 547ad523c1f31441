/*
 * Creates the export data object on Awake only if no object tagged ExportData exists.
 */
using UnityEngine;

public class MakeExportData : MonoBehaviour {
	public Transform exportDataPrefab;
	
	void Awake () {
		if (GameObject.FindGameObjectsWithTag("ExportData").Length < 1){
			Instantiate(exportDataPrefab);
		}
		
	}
	
	
}
