using UnityEngine;

public class StarterMenu : MonoBehaviour
{
    public string level = "Level1";

    public GUISkin mySkin;

    private Rect windowRect = new Rect(Screen.width - 400, 0, 400, 550);
    private ExportData exportData;
    private LoadLevel loadLevel;
    private string display =
        "Version: Alpha (20150301)\n" +
        "Mission: {0:0}\n" +
        "Metal: {1:0}\n" +
        "Bio: {2:0}\n" +
        "Defenses: {3:0}\n" +
        "Buildings: {4:0}/{5:0}\n" +
        "Soldiers: {6:0}/{7:0}\n";

    private object[] args;
    private bool foundExportData;

    // Find the proper references.
	private void Start()
	{
        // The cursor is shown so the menu window can be used.
        Screen.showCursor = true;

        loadLevel = GameObject.Find("Load Level").transform.GetComponent<LoadLevel>();

        // Without export data every progress value is shown as 0.
        if(GameObject.FindGameObjectWithTag("ExportData"))
        {
            foundExportData = true;
        }

        if(foundExportData)
        {
            // Exportdata
            exportData = GameObject.FindGameObjectWithTag("ExportData").transform.GetComponent<ExportData>();

            // Get the amount of buildings we have
	        int buildings = 0;
	        for (int i = 0; i < exportData.buildingTypes.Length; i++)
	        {
	            // Enemy and Unused building types are not counted as the player's buildings.
	            if (exportData.buildingTypes[i] != BuildingType.Enemy && exportData.buildingTypes[i] != BuildingType.Unused)
	            {
	                buildings++;
	            }
	        }

            // Get the finished locations
	        int locations = 0;
	        int currentMission = 0;

	        for (int i = 0; i < exportData.finishedLocations.Length; i++)
	        {
	            if (exportData.finishedLocations[i])
	            {
	                locations++;
	                // The mission shown is the highest index of a finished location, not the
	                // number finished; with none finished it stays 0.
	                if (currentMission < i)
	                {
	                    currentMission = i;
	                }
	            }
	        }

            // The order must match the placeholders {0} to {7} in display.
            args = new object[] { currentMission, exportData.credits, exportData.bio, exportData.totalTowers, buildings, locations, exportData.soldiers, exportData.totalStaff };
        }
        else
        {
            args = new object[] { 0, 0, 0, 0, 0, 0, 0, 0 };
        }
    }
 
    // forbid the window to go too far away, to make sure it's always reclickable
    Rect ClampToScreen(Rect r)
    {
        // At least 32 pixels of the window always stay on screen.
        r.x = Mathf.Clamp(r.x, -r.width + 32, Screen.width - 32);
        r.y = Mathf.Clamp(r.y, -r.height + 32, Screen.height - 32);
        return r;
    }

    // Make the contents of the window
    private void DoMyWindow(int windowID)
    {
        GUILayout.BeginVertical();
        GUILayout.Label("Containment Breach");

        GUILayout.TextArea(string.Format(display, args));
        GUI.Label(new Rect(72, 278, 256, 256), string.Empty, "Minimap");
        if(GUI.Button(new Rect(120, 326, 160, 160), string.Empty, "Play1"))
        {
            loadLevel.Loading(level);
            // The menu removes itself once loading starts, so Play can only be pressed once.
            Destroy(gameObject);
        }
        GUILayout.EndVertical();
        // Make the window draggable
        GUI.DragWindow(new Rect(0, 0, 10000, 10000));
    }

    private void OnGUI()
    {
        // GUISkin is enabled on the children too
        GUI.skin = mySkin;
        // Register the windows
        windowRect = ClampToScreen(GUI.Window(0, windowRect, DoMyWindow, string.Empty));

        GUI.BeginGroup(new Rect(0, 0, 100, 100));
        // End the group we started above. This is very important to remember!
        GUI.EndGroup();
    }
}
