/*
 * Shows a description popup, either with full tower stats or with only a title line. Instance is
 * set in Start, so it stays null until this component has started. ShowTower and ShowTitle switch
 * sections on or off and then call Show. ChangeTitle, ChangeBody and ChangeStat only rewrite text
 * and leave visibility alone.
 */
using UnityEngine;
using UnityEngine.UI;
using Unit.Tower;

namespace Gameplay {
    public class ActionDescription : BasePopup
    {
        public GameObject title;
        public GameObject body;
        public GameObject towerStat;
        public Text action;
        public Text description;
        public Text damage;
        public Text range;
        public Text speed;
        public Text duration;
        public RectTransform myRectTransform;
        public static ActionDescription Instance;
        public float shortRange;
        public float mediumRange;

        void Start() {
            Instance = this;
        }

        /// <summary>
        /// Both bounds are inclusive: with shortRange 2 and mediumRange 4, a range of 2 gives
        /// "short", 4 gives "medium" and 4.5 gives "long".
        /// </summary>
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

        /// <summary>
        /// Only LiquidTower and ArcherTower report a slow time, and every other tower gives 0.
        /// </summary>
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

        public void ShowTower(BaseTower tower)
        {
            title.SetActive(true);
            body.SetActive(true);
            towerStat.SetActive(true);
            // Rich-text tags show the tower name in bold green.
            action.text = "<color=green><b>" + tower.myName + "</b></color>";
            description.text = tower.description;
            damage.text = tower.damage.ToString();
            range.text = GetRange(tower.rangeRadius);
            speed.text = tower.reloadTime.ToString();
            duration.text = GetSlowTime(tower).ToString() + "s";
            Show();
        }

        public void ShowTitle(string text)
        {
            body.SetActive(false);
            towerStat.SetActive(false);
            title.SetActive(true);
            action.text = text;
            Show();
        }

        public void ChangeTitle(string text)
        {
            action.text = text;
        }

        public void ChangeBody(string text)
        {
            description.text = text;
        }

        /// <summary>
        /// Unlike ShowTower, the duration here gets no "s" suffix.
        /// </summary>
        public void ChangeStat(float _damage, float _range, float _speed, float _duration)
        {
            damage.text = _damage.ToString();
            range.text = GetRange(_range);
            speed.text = _speed.ToString();
            duration.text = _duration.ToString();
        }
    }
}
