using UnityEngine;

[RequireComponent(typeof(GUIText))] 
public class ProgressInfoGui : MonoBehaviour {

	ExportData exportData;
	/// <summary>
	/// The placeholders follow the order of args: mission, wave, credits, bio, level, soldiers,
	/// staff. Reordering either one alone mislabels the figures.
	/// </summary>
	string display = "Last game progress:\nWave: {0:0}.{1:0}\nMetal: {2:0}\nBio: {3:0}\nCommander lvl: {4:0}\nSoldiers: {5:0}/{6:0}\n";
	object[] args;

	void Start () {

		InitiateGui();
	}
	
	/// <summary>
	/// This is public so a caller can refresh the text after the ExportData values change.
	/// </summary>
	public void InitiateGui() {
		exportData = GameObject.FindGameObjectWithTag("ExportData").transform.GetComponent<ExportData>();
		
		UpdateGui();
	}
	

	void UpdateGui() {
		args = new object[] {
				exportData.currentMission,  //0
				exportData.wave,  //1
				exportData.credits, //2 
				exportData.bio,  //3
				exportData.wisardLvl, //4 
				exportData.soldiers, //5
				exportData.totalStaff  //6
		};


		guiText.text = string.Format(display, args);
	}
}
