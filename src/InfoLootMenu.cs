/*
 * Shows a draggable GUI window describing one loot type. At startup it gathers the LootDictionary
 * components under the "Loot Types" object. Whenever currentLoot changes, it finds the matching
 * entry and flattens up to three effects into two argument arrays. OnGUI draws the window only
 * while ShowGui has switched it on, formatting those arrays into an effect summary and an optional
 * scrollable detail list. After SetTowerType has been given a tower, an extra button passes the
 * loot type to SelectTower for installation. The shared field i carries the found entry's index
 * from UpdateLootStats into GetTrigger.
 */
using UnityEngine;

public class InfoLootMenu : MonoBehaviour
{
    public GUISkin mySkin;
    public LootType currentLoot;
    private bool GuiOn = false;
    private LootType lastLoot;
    private Transform lootParent;
    private LootDictionary[] lootDictionary;
    public bool details = true;
    /// <summary>
    /// Starts at the horizontal middle of the screen when the component is created; OnGUI writes
    /// the dragged and clamped position back here each frame.
    /// </summary>
    private Rect windowRect = new Rect(Screen.width / 2, 0, 400, 550);
    /// <summary>
    /// Its three placeholders are filled from argsTop in first, second, third effect order.
    /// </summary>
    private string displayTop = "1st Effect: {0}\n2nd Effect: {1}\n3th Effect: {2}";
    /// <summary>
    /// The 21 placeholders must line up with the 21 entries of argsBottom: six stats, each given as
    /// first/second/third, then the three trigger strings. The {n:0} format rounds numbers to whole
    /// values.
    /// </summary>
    private string displayBottom = "Strength: {0:0}% / {1:0}% / {2:0}%\nChance: {3:0}% / {4:0}% / {5:0}%\nDuration: {6:0} / {7:0} / {8:0}\nAreaOfEffect: {9:0} / {10:0} / {11:0}\nCooldown: {12:0} / {13:0} / {14:0}\nStacking: {15:0} / {16:0} / {17:0}\nTrigger 1st:{18}\nTrigger 2nd:{19}\nTrigger 3th:{20}";
    private Vector2 scrollPosition;

    /// <summary>
    /// Serves as the fill counter in Start, then as the selected entry's index in lootDictionary,
    /// set by UpdateLootStats and read by GetTrigger. GetTrigger must therefore only run after the
    /// search has positioned it.
    /// </summary>
    private int i;
    private bool hasSecondaryEffect;
    private bool hasThirdEffect;
    private string firstEffect;
    private string secondEffect;
    private float secondChance;
    private float secondStrength;
    private float secondAreaOfEffect;
    private float secondDuration;
    private float secondCooldown;
    private float secondStacking;
    private string secondTrigger;
    private string thirdEffect;
    private float thirdChance;
    private float thirdStrength;
    private float thirdAreaOfEffect;
    private float thirdDuration;
    private float thirdCooldown;
    private float thirdStacking;
    private string thirdTrigger;
    private int additionalEffects;
    private TurretAim turretAim = null;
    private SelectTower selectTower = null;

    private object[] argsTop;
    private object[] argsBottom;

    //switches the gui on
    public void ShowGui(bool toggle)
    {
        GuiOn = toggle;
    }

    /// <summary>
    /// A non-null tower makes DoMyWindow show the install button naming that tower's type and
    /// level.
    /// </summary>
    public void SetTowerType(TurretAim tower)
    {
        turretAim = tower;
    }

    // Use this for initialization
    void Start()
    {
        lootParent = GameObject.Find("Loot Types").transform;
        i = 0;
        // Creates one slot per child, assuming every child of "Loot Types" carries a
        // LootDictionary; a child without one leaves its slot null.
        lootDictionary = new LootDictionary[lootParent.childCount];
        Debug.Log("lootParent.childCount = " + lootParent.childCount);
        foreach (Transform child in lootParent)
        {
            lootDictionary[i] = child.GetComponent<LootDictionary>();
            i++;
        }
        Debug.Log("i = " + (i-1));
        currentLoot = LootType.Chill;
        // Fills argsTop and argsBottom right away so the window has arguments to format from its
        // first frame.
        UpdateLootStats();
    }

    // Update is called once per frame
    void Update()
    {
        // Rebuilds the cached text arguments only when the selection has changed since the last
        // frame, not on every Update.
        if (lastLoot != currentLoot)
        {
            UpdateLootStats();
            lastLoot = currentLoot;
        }
    }
    
    private void UpdateLootStats()
    {
        i = 0;
        // Linear search by loot type that stops at the last index, so when no entry matches, the
        // last entry is shown. For example, with three entries and no match, i ends at 2.
        while (i < lootDictionary.Length - 1 && lootDictionary[i].lootType != currentLoot)
        {
            Debug.Log("lootDictionary[" + i + "].lootType = " + lootDictionary[i].lootType + ", currentLoot = " + currentLoot);
            i++;
        }

        // The length of effectType decides whether the second and third slots are read from the
        // per-effect arrays. Index 0 is always read, so effectType needs at least one element.
        hasSecondaryEffect = lootDictionary[i].effectType.Length >= 2;
        hasThirdEffect = lootDictionary[i].effectType.Length >= 3;
        firstEffect = lootDictionary[i].effectType[0].ToString();
        additionalEffects = lootDictionary[i].effectType.Length - 2;
        if (additionalEffects < 0)
        {
            additionalEffects = 0;
        }

        if (hasThirdEffect )
        {
            thirdEffect = lootDictionary[i].effectType[2].ToString();
            thirdChance = lootDictionary[i].chance[2];
            thirdStrength = lootDictionary[i].strength[2];
            thirdAreaOfEffect = lootDictionary[i].areaOfEffect[2];
            thirdDuration = lootDictionary[i].duration[2];
            thirdCooldown = lootDictionary[i].cooldown[2];
            thirdStacking = lootDictionary[i].stacking[2];
            thirdTrigger = GetTrigger(2);
        }
        else
        {
            // A missing effect shows as "None" with zero stats and an empty trigger, so the fixed
            // three-column format still has values.
            thirdEffect = "None";
            thirdChance = 0f;
            thirdStrength = 0f;
            thirdAreaOfEffect = 0f;
            thirdDuration = 0f;
            thirdCooldown = 0f;
            thirdStacking = 0f;
            thirdTrigger = string.Empty;
        }

        if (hasSecondaryEffect)
        {
            secondEffect = lootDictionary[i].effectType[1].ToString();
            secondChance = lootDictionary[i].chance[1];
            secondStrength = lootDictionary[i].strength[1];
            secondAreaOfEffect = lootDictionary[i].areaOfEffect[1];
            secondDuration = lootDictionary[i].duration[1];
            secondCooldown = lootDictionary[i].cooldown[1];
            secondStacking = lootDictionary[i].stacking[1];
            secondTrigger = GetTrigger(1);
        }
        else
        {
            secondEffect = "None";
            secondChance = 0f;
            secondStrength = 0f;
            secondAreaOfEffect = 0f;
            secondDuration = 0f;
            secondCooldown = 0f;
            secondStacking = 0f;
            secondTrigger = string.Empty;
        }

        argsTop = new object[] {firstEffect, secondEffect, thirdEffect};
        // Strength and chance are multiplied by 100 for the percent columns, so a strength of 0.25
        // prints as "25%". The first effect's values are read straight from the entry.
        argsBottom = new object[] {100*lootDictionary[i].strength[0], 100*secondStrength, 100*thirdStrength,
                                   100*lootDictionary[i].chance[0], 100*secondChance, 100*thirdChance,
                                   lootDictionary[i].duration[0], secondDuration, thirdDuration,
                                   lootDictionary[i].areaOfEffect[0], secondAreaOfEffect, thirdAreaOfEffect,
                                   lootDictionary[i].cooldown[0], secondCooldown, thirdCooldown, 
                                   lootDictionary[i].stacking[0], secondStacking, thirdStacking,
                                   GetTrigger(0), secondTrigger, thirdTrigger};
    }

    /// <summary>
    /// Builds a readable trigger list for effect slot effect of entry i. onAlways wins on its own
    /// and yields " Always.". Otherwise each set flag appends its phrase, starting with a space, in
    /// the order below: onCritical and onKill together give " Critical hit. Killed.", and no flags
    /// give an empty string.
    /// </summary>
    private string GetTrigger(int effect)
    {
        string trigger = string.Empty;

        if (lootDictionary[i].onAlways[effect])
        {
            trigger += " Always.";
        }
        else
        {

            if (lootDictionary[i].onAllyMinionSpawned[effect])
            {
                trigger += " Ally spawned.";
            }
            if (lootDictionary[i].onArmored[effect])
            {
                trigger += " Armored.";
            }
            if (lootDictionary[i].onBoss[effect])
            {
                trigger += " Boss.";
            }
            if (lootDictionary[i].onCooldown[effect])
            {
                // Uses the effect's own cooldown value, so a cooldown of 5 reads " Every 5sec.".
                trigger += " Every " +lootDictionary[i].cooldown[effect] + "sec.";
            }
            if (lootDictionary[i].onCritical[effect])
            {
                trigger += " Critical hit.";
            }
            if (lootDictionary[i].onDamaged[effect])
            {
                trigger += " Tower damaged.";
            }
            if (lootDictionary[i].onDestroyArmor[effect])
            {
                trigger += " Armor destoyed.";
            }
            if (lootDictionary[i].onDestroyed[effect])
            {
                trigger += " Tower destroyed.";
            }
            if (lootDictionary[i].onDot[effect])
            {
                trigger += " Has DOT.";
            }
            if (lootDictionary[i].onEating[effect])
            {
                trigger += " Eating.";
            }
            if (lootDictionary[i].onEnemyMinionSpawned[effect])
            {
                trigger += " Minion spawned.";
            }
            if (lootDictionary[i].onEnrage[effect])
            {
                trigger += " Enraged.";
            }
            if (lootDictionary[i].onKill[effect])
            {
                trigger += " Killed.";
            }
            if (lootDictionary[i].onResurrect[effect])
            {
                trigger += " Resurrected.";
            }
            if (lootDictionary[i].onScreaming[effect])
            {
                trigger += " Screaming.";
            }
            if (lootDictionary[i].onSlowed[effect])
            {
                trigger += " Slowed.";
            }
            if (lootDictionary[i].onSpawnsMinions[effect])
            {
                trigger += " Spawns minions.";
            }
            if (lootDictionary[i].onSpesificCondition[effect])
            {
                // Appends this slot's condition value inside brackets.
                trigger += " Has [" + lootDictionary[i].condition[effect] + "].";
            }
            if (lootDictionary[i].onStun[effect])
            {
                trigger += " Stunned.";
            }
            if (lootDictionary[i].onUnarmored[effect])
            {
                trigger += " Unarmored.";
            }
            if (lootDictionary[i].onWave[effect])
            {
                trigger += " Wave start.";
            }
        }

        return trigger;
    }

    /// <summary>
    /// Keeps at least 32 pixels of the window on screen. A 400-wide window can go left only to x =
    /// -368 and right only to Screen.width - 32; the same rule applies vertically.
    /// </summary>
    Rect ClampToScreen(Rect r)
    {
        r.x = Mathf.Clamp(r.x, -r.width + 32, Screen.width - 32);
        r.y = Mathf.Clamp(r.y, -r.height + 32, Screen.height - 32);
        return r;
    }
 

    //dragable window
    void DoMyWindow(int windowID)
    {
	    GUILayout.BeginVertical();
        // The icon button has no text; its style is looked up in the current skin by the loot
        // type's name, so the skin needs one style per loot type. Clicking it toggles the detail
        // list.
        if (GUI.Button(new Rect(24, 16, 96, 96), string.Empty, currentLoot.ToString()))
        { details = !details; }
        GUILayout.Space(25);
        GUILayout.Label("       " + currentLoot.ToString());
        GUILayout.Space(25);
        GUILayout.TextArea(string.Format(displayTop, argsTop));
        if (details)
        {
            // Negative spaces pull the scroll view and its label closer to the neighbouring
            // controls to tighten the layout.
            GUILayout.Space(-20);
            scrollPosition = GUILayout.BeginScrollView(scrollPosition, false, false);
            GUILayout.Space(-5);
            GUILayout.Label(string.Format(displayBottom, argsBottom), "ScrollText");
            GUILayout.Space(-15);
            GUILayout.EndScrollView();
        }
        else
        {
            // Without details, a decorative skin style fills the space the list would otherwise
            // use.
            GUI.Label(new Rect(70,440, 256, 64), string.Empty, "Deco1");
        }
        

        if (turretAim)
        {
            if (GUILayout.Button("Install on " + turretAim.towerType.ToString() + " lvl." + turretAim.level))
            {
                // SelectTower is found by object name on the first install click and cached for
                // later clicks.
                if (!selectTower)
                {
                    selectTower = GameObject.Find("Select Tower").GetComponent<SelectTower>();
                }
                selectTower.InstallModule(currentLoot);
            }
        }
        GUILayout.EndVertical();
        // A rectangle far larger than any window makes the whole window a drag handle.
        GUI.DragWindow(new Rect(0, 0, 10000, 10000));
    }

    void OnGUI()
    {
        if (GuiOn)
        {
            GUI.skin = mySkin;
            // Window ID 7 identifies this window to the immediate-mode GUI. The returned, possibly
            // dragged rectangle is clamped and stored so the position persists between frames.
            windowRect = ClampToScreen(GUI.Window(7, windowRect, DoMyWindow, string.Empty));
            GUI.BeginGroup(new Rect(0, 0, 100, 100));
            GUI.EndGroup();
        }
    }
}
