/*
 * Drives one consumable item button. A click on an unlocked item with stock toggles selection,
 * which puts the camera in TARGET mode and shows a cover. A click on an item with zero stock opens
 * the shop on its item tab instead. While the item is selected, the next press is raycast against
 * the UI: a hit on the "cover" object spawns the item and starts a drag, and any other UI hit
 * deselects. Releasing the drag activates the item, takes one from the stored count and saves the
 * item data.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Unit.Item;
using Gameplay;

namespace Gameplay {
    public class ItemButton : BaseButton {
        public GameObject cover;
        public GameObject textBox;
        public Text quantity;
        public Image myImage;
        public BaseItem myItem;
        public Sprite lockImage;
        /// <summary>
        /// isSelect means chosen and waiting for a press; targeting means a spawned item is
        /// following the pointer.
        /// </summary>
        bool isSelect;
        bool targeting;
        bool locked;
        public GraphicRaycaster gr;
        public ShopPopupController shopPopup;
        /// <summary>
        /// The item instance being dragged, taken from ItemSpawner when a drag starts.
        /// </summary>
        BaseItem temp;
        void Start() {
            Init();
        }

        public override void OnClick() {
            // A null myItem sets locked in Init, so the && stops before myItem.id is read.
            if(!locked && Singleton<UserData>.Instance.UserItemData.quantityOfItem[myItem.id] > 0) {
                Debug.Log(isSelect);
                isSelect = !isSelect;
                Debug.Log(isSelect);
                myImage.sprite=isSelect? myItem.selectedSprite: myItem.normalSprite;
                if(isSelect) {
                    CameraController.Instance.cameraState = CameraController.CAMERA_STATE.TARGET;
                    cover.SetActive(true);
                    Debug.Log("target");
                } else {
                    CameraController.Instance.cameraState = CameraController.CAMERA_STATE.FREE;
                    cover.SetActive(false);
                    Debug.Log("free");
                }
                SingletonMonoBehaviour<UISoundManager>.Instance.PlaySFXUIItemSelect();
            } else if(!locked && Singleton<UserData>.Instance.UserItemData.quantityOfItem[myItem.id] == 0) {
                shopPopup.currentShop = ShopPopupController.SHOP.ITEM;
                shopPopup.Show();
            }
        }

        void Update() {
            if(isSelect) {
                if(Input.GetMouseButtonDown(0)) {
                    PointerEventData touchData = new PointerEventData(null);
                    touchData.position = Input.mousePosition;
                    List<RaycastResult> raycast = new List<RaycastResult>();
                    gr.Raycast(touchData, raycast);
                    // A press that hits no UI element leaves the item selected, though the cover
                    // is still hidden below.
                    if(raycast.Count > 0) {
                        // Only a press on the cover starts a drag. Any other UI hit returns the
                        // camera to FREE and deselects the item.
                        if(raycast[0].gameObject.tag != "cover") {
                            CameraController.Instance.cameraState = CameraController.CAMERA_STATE.FREE;
                            Deselect();
                        } else {
                            targeting = true;
                            // The spawned item is initialised before it follows the pointer.
                            temp = ItemSpawner.Instance.GetItem(myItem.id);
                            temp.Init();
                        }
                    }
                    cover.SetActive(false);
                }
            }

            if(targeting) {
                if(Input.GetMouseButton(0)) {
                    Vector3 newPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                    // z is forced to 0 so the item stays on the 2D plane whatever the camera's
                    // depth.
                    temp.transform.position = new Vector3(newPos.x, newPos.y, 0);
                }

                else if(Input.GetMouseButtonUp(0)) {
                    CameraController.Instance.cameraState = CameraController.CAMERA_STATE.FREE;
                    temp.ActiveItem();
                    targeting = false;
                    isSelect = false;
                    Debug.Log("cho nay");
                    myImage.sprite = myItem.normalSprite;
                    Singleton<UserData>.Instance.UserItemData.quantityOfItem[myItem.id] -= 1;
                    quantity.text = Singleton<UserData>.Instance.UserItemData.quantityOfItem[myItem.id].ToString();
                    SingletonMonoBehaviour<UserDataManager>.Instance.WriteItemData();
                }
            }
        }

        /// <summary>
        /// Camera state and the cover are not touched here, so the caller in Update handles both.
        /// </summary>
        void Deselect() {
            isSelect = false;
            myImage.sprite = myItem.normalSprite;
        }

        /// <summary>
        /// A button with no item counts as locked; otherwise GameData.itemLock for the item id
        /// decides, and a locked button shows lockImage with its count box hidden.
        /// </summary>
        public void Init() {
            if(!myItem) {
                locked = true;
            } else {
                locked = Singleton<GameData>.Instance.itemLock[myItem.id];
            }
            if(locked) {
                myImage.sprite = lockImage;
                textBox.SetActive(false);
            } else {
                myImage.sprite = myItem.normalSprite;
                textBox.SetActive(true);
            }
        }
    }
}
