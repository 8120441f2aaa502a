/*
 * Holds stat text fields with the same range bucketing and slow-time lookup as ActionDescription.
 * Range bounds are inclusive, so a range equal to mediumRange still reads "medium". Towers other
 * than LiquidTower and ArcherTower report a slow time of 0.
 */
using UnityEngine;
using UnityEngine.UI;
using Unit.Tower;

namespace Gameplay
{
    public class UnitInfomationController : BasePopup
    {
        public Text damage;
        public Text range;
        public Text speed;
        public Text duration;
        public float shortRange;
        public float mediumRange;

        public string GetRange(float range)
        {
            if(range <= shortRange) {
                return "short";
            }
            if(range <= mediumRange) {
                return "medium";
            }
            return "long";
        }

        public float GetSlowTime(BaseTower tower)
        {
            if(tower is LiquidTower) {
                return ((LiquidTower)tower).timeSlow;
            }
            if(tower is ArcherTower) {
                return ((ArcherTower)tower).slowTime;
            }
            return 0;
        }
    }
}
