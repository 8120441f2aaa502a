/*
 * Button for one main tower function id with a two-press confirm: the first press selects the
 * function and shows the confirm sprite, and the second applies the change.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainTowerFunction : MonoBehaviour
{
    public bool isConfirm = false;
    public bool isSelected = false;
    public Image icon;
    public Sprite confirmImage;
    public Sprite OriginImage;
    public Sprite SelectedImage;
    public Button myButton;

    public int id;
    void OnEnable()
    {
        // Re-enabling the panel drops any pending confirmation, so the next press selects again.
        isConfirm = false;
        icon.sprite = OriginImage;

    }

    public void OnPressed()
    {
        // A function that is already selected is only re-selected, never changed.
        if (!isSelected)
        {
            if (!isConfirm)
            {
                isConfirm = true;
                icon.sprite = confirmImage;
                TowerOption.instance.OnSelectMainTowerFunction(id);
            }
            else
            {
                TowerOption.instance.ChangeMainTowerFunction(id);
            }
        }
        else
        {
            TowerOption.instance.OnSelectMainTowerFunction(id);
        }
    }
}
