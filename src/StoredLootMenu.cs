using UnityEngine;

public class StoredLootMenu : MonoBehaviour
{
    public GUISkin mySkin;
    public int selected = -1;
    /// <summary>
    /// Uses window ID 8, so it must not share an ID with other windows drawn at the same time.
    /// </summary>
    private Rect windowRect = new Rect(Screen.width / 2 - 400, 0, 400, 550);
    private bool GuiOn = false;
    private InfoLootMenu infoLootMenu;
    private int row = 0;
    private int column = 0;
    private Bank bank;


    public void ShowGui(bool toggle)
    {
        GuiOn = toggle;
    }

    // Find the proper references.
    void Start()
    {
        infoLootMenu = GameObject.Find("Info Loot Menu").GetComponent<InfoLootMenu>();
        bank = GameObject.Find("Bank").GetComponent<Bank>();
    }

    // forbid the window to go too far away, to make sure it's always reclickable
    Rect ClampToScreen(Rect r)
    {
        r.x = Mathf.Clamp(r.x, -r.width + 32, Screen.width - 32);
        r.y = Mathf.Clamp(r.y, -r.height + 32, Screen.height - 32);
        return r;
    }

    private void ShowLootButtons(bool blocked)
    {
        column = 0;
        row = 0;
        // Lays out 48-pixel buttons seven per row on a 50-pixel grid.
        for (int i = 0; i < bank.loot.Length; i++)
        {
            // Each loot value's name is used as the GUI style, so the skin needs a style for every
            // loot name.
            if (GUI.Button(new Rect(23 + 50 * column, 60 + 50 * row, 48, 48), string.Empty, bank.loot[i].ToString()))
            {
                if (!blocked)
                {
                    LootPressed(i);
                }
            }
            if (selected == i)
            {
                GUI.Label(new Rect(19 + 50 * column, 56 + 50 * row, 56, 56), string.Empty, "Selected");
            }
            column++;
            if (column >= 7)
            {
                row++;
                column = 0;
            }
        }
    }

    public void LootPressed(int j)
    {
        infoLootMenu.currentLoot = bank.loot[j];

        // Pressing the selected item again clears the selection to -1, but currentLoot stays set
        // to it.
        if (selected != j)
        {
            selected = j;
        }
        else
        {
            selected = -1;
        }
        audio.Play();
    }

    // Make the contents of the window
    private void DoMyWindow(int windowID)
    {
        GUILayout.BeginVertical();
        GUILayout.Label("Loot Menu");

        ShowLootButtons(false);

        GUILayout.EndVertical();
        // Make the window draggable
        GUI.DragWindow(new Rect(0, 0, 10000, 10000));
    }


    private void OnGUI()
    {
        if (GuiOn)
        {
            // GUISkin is enabled on the children too
            GUI.skin = mySkin;
            // Register the windows
            windowRect = ClampToScreen(GUI.Window(8, windowRect, DoMyWindow, string.Empty));

            GUI.BeginGroup(new Rect(0, 0, 100, 100));
            // End the group we started above. This is very important to remember!
            GUI.EndGroup();
        }
    }
}
