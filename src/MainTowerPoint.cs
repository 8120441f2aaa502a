/*
 * Opens the tower option panel on click: an empty point shows the main tower choices, and a built
 * one shows its tower's options and range circle.
 */
using Gameplay.Map;
using UnityEngine;

public class MainTowerPoint : TowerPointController
{
   
    public override void OnMouseClick()
    {
        if (!isBuild)
        {
           
            if (!tower)
            {
                TowerOption.instance.gameObject.SetActive(true);
                TowerOption.instance.CallMainTowerOption(this);
            }
            else
            {
                TowerOption.instance.tpc = this;

                TowerOption.instance.gameObject.SetActive(true);
                ((MainTower)tower).ShowOption(TowerOption.instance);
                // The range circle's size is the base scale times the tower's radius, so a radius
                // of 3 makes it three times larger.
                range.transform.localScale = baseScale * tower.rangeRadius;
                range.transform.position = transform.position;
                range.SetActive(true);
            }
        }
    }
}
