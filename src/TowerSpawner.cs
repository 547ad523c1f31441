/*
 * On start, clones every tower in the list at its own position and rotation, activates each clone
 * and switches on its TurretAim.
 */
using UnityEngine;

public class TowerSpawner : MonoBehaviour
{
    public GameObject[] towers;
    private ExportData exportData;

    void Start ()
    {
        exportData = GameObject.FindGameObjectWithTag("ExportData").transform.GetComponent<ExportData>();

        for (int i = 0; i < towers.Length; i++)
        {
            Transform towerClone = Instantiate(towers[i].transform, towers[i].transform.position, towers[i].transform.rotation) as Transform;
            // Activating the clone makes the copy appear even if the source object is inactive.
            towerClone.gameObject.SetActive(true);
            TurretAim turretAim = towerClone.GetComponent<TurretAim>();
            turretAim.SwitchEnable(true);
        }
    }
}
