/*
 * Drives one shop entry for an item skin, showing either a price plate with an unlock button or,
 * once the skin is unlocked, a selection toggle, and it calls ItemSkinManager to unlock and select
 * the skin. OnEnable wires the button and toggle, then builds the view. While the skin is locked,
 * a per-frame coroutine pulses the unlock button whenever the player can afford it, rebuilds the
 * view once the skin becomes unlocked, and then ends.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Globalization;

#region Game.UI.Shop
namespace Game.UI.Shop
{
    [DisallowMultipleComponent]
    public sealed class ItemSkin : MonoBehaviour
    {
        [SerializeField]
        private Skins.ItemSkinId m_skinId;
        [SerializeField]
        private int m_needPointsToUnlock;
        [SerializeField]
        private Image m_tableImage;
        [SerializeField]
        private Button m_unlockButton;
        [SerializeField]
        private Toggle m_selectToggle;

        private void OnEnable()
        {
            this.m_unlockButton.onClick.AddListener(this.OnUnlockButtonClickEventHandler);
            this.m_selectToggle.onValueChanged.AddListener(this.OnSelectToggleValueChangedEventHandler);

            this.UpdateUI();
        }

        private void OnDisable()
        {
            this.m_unlockButton.onClick.RemoveListener(this.OnUnlockButtonClickEventHandler);
            this.m_selectToggle.onValueChanged.RemoveListener(this.OnSelectToggleValueChangedEventHandler);
            // Listeners are already removed at this point, so clearing the toggle does not call
            // ChangeSkin.
            this.m_selectToggle.isOn = false;
        }

        private Skins.ItemSkinId SkinId { get { return this.m_skinId; } }

        private void UpdateUI()
        {
            if (Skins.ItemSkinManager.Instance.IsSkinUnlocked(this.SkinId))
            {
                Skins.ItemSkinId currentSkinId = Skins.ItemSkinManager.Instance.CurrentSkinId;
                if (currentSkinId == Skins.ItemSkinId.Undefined)
                {
                    // With no selection yet, DUMBBELL1 is treated as current, so that entry shows
                    // as selected by default.
                    currentSkinId = Skins.ItemSkinId.DUMBBELL1;
                }

                this.m_tableImage.gameObject.SetActive(false);
                this.m_unlockButton.gameObject.SetActive(false);
                this.m_selectToggle.gameObject.SetActive(true);
                // The listener is attached before UpdateUI runs, so turning the toggle on here can
                // fire the handler, which reselects the skin that is already current.
                this.m_selectToggle.isOn = (currentSkinId == this.SkinId);
            }
            else
            {
                this.m_tableImage.gameObject.SetActive(true);
                this.m_unlockButton.gameObject.SetActive(true);
                this.m_selectToggle.gameObject.SetActive(false);

                Text needPointsText = this.m_tableImage.GetComponentInChildren<Text>();
                if (needPointsText != null)
                {
                    // Zero gets its own text because the "#,#" custom format renders 0 as an empty
                    // string.
                    if (this.m_needPointsToUnlock == 0)
                    {
                        needPointsText.text = "0\nтапов";
                    }
                    else
                    {
                        // Invariant culture fixes the group separator to a comma on every device
                        // locale, e.g. 12000 is shown as "12,000".
                        needPointsText.text = string.Format(CultureInfo.InvariantCulture, "{0:#,#}\nтапов", this.m_needPointsToUnlock);
                    }
                }

                Text unlockText = this.m_unlockButton.GetComponentInChildren<Text>();
                if (unlockText != null)
                {
                    unlockText.text = "РАЗБЛОКИРОВАТЬ";
                }

                // The coroutine ends on its own once the skin is unlocked, after rebuilding this
                // view.
                this.StartCoroutine(this.UpdateRoutine());
            }
        }

        private void OnUnlockButtonClickEventHandler()
        {
            // Compared against this entry's serialized price; with too few points the controller
            // shows a panel for this skin instead of unlocking it.
            if (GameplaySceneController.Instance.UserPointsValue < this.m_needPointsToUnlock)
            {
                GameplaySceneController.Instance.ShowNoPointsToUnlockItemSkinPanel(this.SkinId);
            }
            else
            {
                // Unlocking comes before ChangeSkin so the chosen skin is already marked unlocked;
                // the view switches to the toggle on UpdateRoutine's next frame.
                Skins.ItemSkinManager.Instance.UnlockSkin(this.SkinId);
                Skins.ItemSkinManager.Instance.ChangeSkin(this.SkinId);
            }
        }

        private void OnSelectToggleValueChangedEventHandler(bool value)
        {
            // Only the on transition matters, since a toggle group switching selection also raises
            // false on the toggle being turned off.
            if (value == true)
            {
                Skins.ItemSkinManager.Instance.ChangeSkin(this.SkinId);
            }
        }

        private IEnumerator UpdateRoutine()
        {
            RectTransform rectTransform = this.m_unlockButton.transform as RectTransform;
            bool scaleUp = false;
            while (true)
            {
                if (Skins.ItemSkinManager.Instance.IsSkinUnlocked(this.SkinId))
                {
                    this.UpdateUI();
                    yield break;
                }

                // While the player cannot afford the skin, the button keeps whatever scale it last
                // had.
                if (GameplaySceneController.Instance.UserPointsValue >= this.m_needPointsToUnlock)
                {
                    Vector3 localScale = rectTransform.localScale;
                    if (scaleUp)
                    {
                        localScale.x += 0.3f * Time.deltaTime;
                        localScale.y += 0.3f * Time.deltaTime;
                        if (localScale.x > 1.1f)
                        {
                            scaleUp = false;
                        }
                    }
                    else
                    {
                        localScale.x -= 0.3f * Time.deltaTime;
                        localScale.y -= 0.3f * Time.deltaTime;
                        if (localScale.x < 1.0f)
                        {
                            scaleUp = true;
                        }
                    }

                    rectTransform.localScale = localScale;
                }

                yield return null;
            }
        }
    }
}
#endregion
