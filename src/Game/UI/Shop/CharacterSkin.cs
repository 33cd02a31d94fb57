/*
 * Shop tile for one character skin that switches between a price label with an unlock button and a
 * select toggle. OnEnable wires both controls and refreshes the tile from CharacterSkinManager. A
 * locked tile also runs a coroutine that pulses the unlock button once the player can afford it
 * and refreshes the tile when the skin becomes unlocked. Buying either unlocks and selects the
 * skin or opens the no-points offer.
 */
using System.Collections;
using System.Globalization;
using Game.Skins;
using UnityEngine;
using UnityEngine.UI;

namespace Game.UI.Shop
{
    [DisallowMultipleComponent]
    public sealed class CharacterSkin : MonoBehaviour
    {
        [SerializeField]
        CharacterSkinId m_skinId;
        /// <summary>
        /// Price in points, compared against UserPointsValue on click and on every frame in
        /// UpdateRoutine.
        /// </summary>
        [SerializeField]
        int m_needPointsToUnlock;
        [SerializeField]
        Image m_tableImage = null;
        [SerializeField]
        Button m_unlockButton = null;
        [SerializeField]
        Toggle m_selectToggle = null;


        void OnEnable()
        {
            m_unlockButton.onClick.AddListener(OnUnlockButtonClickEventHandler);
            m_selectToggle.onValueChanged.AddListener(OnSelectToggleValueChangedEventHandler);
            UpdateUI();
        }

        void OnDisable()
        {
            // Once the listener is removed, isOn is reset, so the next OnEnable starts from off
            // and UpdateUI turns it on only for the current skin.
            m_unlockButton.onClick.RemoveListener(OnUnlockButtonClickEventHandler);
            m_selectToggle.onValueChanged.RemoveListener(OnSelectToggleValueChangedEventHandler);
            m_selectToggle.isOn = false;
        }



        CharacterSkinId SkinId { get { return m_skinId; } }


        void UpdateUI()
        {
            CharacterSkinManager characterSkinManager = CharacterSkinManager.Instance;

            if (characterSkinManager.IsSkinUnlocked(SkinId))
            {
                CharacterSkinId currentCharacterSkinId = characterSkinManager.CurrentSkinId;

                m_tableImage.gameObject.SetActive(false);
                m_unlockButton.gameObject.SetActive(false);
                m_selectToggle.gameObject.SetActive(true);
                // The listener is already attached, so switching the toggle on here raises
                // onValueChanged and calls ChangeSkin with the id that is already current.
                m_selectToggle.isOn = currentCharacterSkinId == SkinId;
            }
            else
            {
                m_tableImage.gameObject.SetActive(true);
                m_unlockButton.gameObject.SetActive(true);
                m_selectToggle.gameObject.SetActive(false);

                Text needPointsText = m_tableImage.GetComponentInChildren<Text>();
                if (needPointsText != null)
                {
                    // Zero is written literally because the "#,#" format prints nothing for 0;
                    // other values get comma grouping under the invariant culture, for example
                    // 12500 becomes 12,500.
                    if (m_needPointsToUnlock == 0)
                        needPointsText.text = "0\nтапов";
                    else
                        needPointsText.text = string.Format(CultureInfo.InvariantCulture, "{0:#,#}\nтапов", m_needPointsToUnlock);
                }

                Text unlockButtonText = m_unlockButton.GetComponentInChildren<Text>();
                if (unlockButtonText != null)
                {
                    unlockButtonText.text = "РАЗБЛОКИРОВАТЬ";
                }

                // Each refresh of a locked tile starts its own routine, and the routine ends
                // itself once the skin is unlocked.
                StartCoroutine(UpdateRoutine());
            }
        }

        void OnUnlockButtonClickEventHandler()
        {
            GameplaySceneController controller = GameplaySceneController.Instance;

            // Points are compared here but never deducted in this handler.
            if (controller.UserPointsValue < m_needPointsToUnlock)
            {
                controller.ShowNoPointsToUnlockCharacterSkinPanel(SkinId);
            }
            else
            {
                CharacterSkinManager characterSkinManager = CharacterSkinManager.Instance;
                characterSkinManager.UnlockSkin(SkinId);
                characterSkinManager.ChangeSkin(SkinId);
            }
        }

        void OnSelectToggleValueChangedEventHandler(bool value)
        {
            // Only switching on selects the skin; switching off is ignored.
            if (value)
            {
                CharacterSkinManager characterSkinManager = CharacterSkinManager.Instance;
                characterSkinManager.ChangeSkin(SkinId);
            }
        }

        IEnumerator UpdateRoutine()
        {
            RectTransform rectTransform = m_unlockButton.transform as RectTransform;
            // Starting in the shrinking direction means a scale of 1 drops just below 1 on the
            // first frame, and then the direction flips to growing.
            bool scaleUp = false;

            while (true)
            {
                CharacterSkinManager characterSkinManager = CharacterSkinManager.Instance;

                if (characterSkinManager.IsSkinUnlocked(SkinId))
                {
                    UpdateUI();
                    yield break;
                }

                GameplaySceneController controller = GameplaySceneController.Instance;

                // While the skin is affordable, the scale moves at 0.3 per second between about
                // 1.0 and 1.1; at 60 fps each frame changes it by about 0.005, so one sweep takes
                // about a third of a second. When points fall short, the scale stays at its last
                // value.
                if (controller.UserPointsValue >= m_needPointsToUnlock)
                {
                    Vector3 scale = rectTransform.localScale;

                    if (scaleUp)
                    {
                        scale.x += 0.3f * Time.deltaTime;
                        scale.y += 0.3f * Time.deltaTime;

                        if (scale.x > 1.1f)
                            scaleUp = false;
                    }
                    else
                    {
                        scale.x -= 0.3f * Time.deltaTime;
                        scale.y -= 0.3f * Time.deltaTime;

                        if (scale.x < 1f)
                            scaleUp = true;
                    }

                    rectTransform.localScale = scale;
                }

                yield return null;
            }
        }
    }
}
