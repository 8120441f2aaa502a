/*
 * One action button of TowerOption. Update swaps in a not-enough sprite when gold falls below the
 * button's cost, and presses go through a two-step confirm routed to TowerOption's main or normal
 * action methods. Locked buttons open the tower shop in main-action mode and otherwise show a lock
 * notice.
 */
using UnityEngine;
using UnityEngine.UI;

public class TowerButton : MonoBehaviour
{
    public bool isLock = false;
    public bool isConfirm = false;
    public Image icon;
    public Text cost;
    public Sprite lockImage;
    public Sprite confirmImage;
    public Sprite mainConfirmImage;
    public Sprite OriginImage;
    public Sprite notEnoughImage;
    public Button myButton;
    public TowerOption.ButtonAction myAction;
    public GameObject costBoard;
    public Gameplay.ShopPopupController shop;
    /// <summary>
    /// Tracks the last affordability state so the sprite is swapped only when it changes, not every
    /// frame.
    /// </summary>
    bool notEnough = false;
    /// <summary>
    /// Price set by SetCost and compared with gold each frame.
    /// </summary>
    int iCost;

    void Update()
    {
        // Locked and SELL buttons skip the check. With a cost of 150, gold at 120 shows the
        // not-enough sprite and gold at 150 restores it, since only a cost above gold counts.
        if (!isLock && myAction != TowerOption.ButtonAction.SELL)
        {
            if (iCost > Singleton<Gameplay.GameData>.Instance.Gold)
            {
                if (!notEnough)
                {
                    icon.sprite = notEnoughImage;
                }
                notEnough = true;
            }
            else
            {
                if (notEnough)
                {
                    icon.sprite = OriginImage;
                }
                notEnough = false;
            }
        }
    }

    void OnEnable()
    {
        isConfirm = false;

        if (isLock)
        {

            icon.sprite = lockImage;
            costBoard.SetActive(false);
        }
        else
        {
            // notEnough is cleared here, and Update checks it again on the next frame.
            notEnough = false;
            icon.sprite = OriginImage;
            costBoard.SetActive(true);
        }
    }

    public void OnPressed()
    {
        if (!isLock)
        {
            // A press while gold is short shows the notification and leaves the confirm state
            // unchanged.
            if (notEnough)
            {
                TowerOption.instance.ShowNotEnoughGoldNotification();
            }
            else
            {
                // The first press selects and marks the button, and the second performs the action
                // and clears the mark; isMainAction picks the Main variants and the confirm
                // sprite.
                if (!isConfirm)
                {

                    if (TowerOption.instance.isMainAction)
                        icon.sprite = mainConfirmImage;
                    else
                    {
                        icon.sprite = confirmImage;
                    }

                    isConfirm = true;
                    if (TowerOption.instance.isMainAction)
                        TowerOption.instance.SelectMainAction(myAction);
                    else
                    {
                        TowerOption.instance.SelectAction(myAction);
                    }
                }
                else
                {
                    if (TowerOption.instance.isMainAction)
                        TowerOption.instance.MakeMainAction(myAction);
                    else
                    {
                        TowerOption.instance.MakeAction(myAction);
                    }

                    isConfirm = false;
                }
            }
          
        }
        else
        {
            if (TowerOption.instance.isMainAction)
            {
                shop.currentShop = Gameplay.ShopPopupController.SHOP.TOWER;
                shop.Show();
            }
            else
                TowerOption.instance.ShowLockNotification();
        }
    }

    public void SetCost(int price)
    {
        iCost = price;
        cost.text = string.Empty + price;
    }
}
