/*
 * Switches the shop between three tabs by loading each tab's content prefab from Resources by
 * name, instantiating it beside this object and attaching every toggle inside it to that tab's
 * toggle group. CurrentTabIndex records which tab is shown. OnEnable reloads that tab, OnDisable
 * destroys the content and frees unused assets, and the public toggle handlers switch tabs. A
 * loading panel on GameplaySceneController covers each load.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

#region Game.UI.Shop
namespace Game.UI.Shop
{
    [DisallowMultipleComponent]
    public sealed class Tabs : MonoBehaviour
    {
        [SerializeField]
        private string m_itemSkinsFileName;
        [SerializeField]
        private string m_halloweenCharacterSkinsFileName;
        [SerializeField]
        private string m_christmasCharacterSkinsFileName;
        [SerializeField]
        private ToggleGroup m_itemSkinToggleGroup;
        [SerializeField]
        private ToggleGroup m_characterSkinToggleGroup;

        private void OnEnable()
        {
            // CurrentTabIndex starts at 0, so the first enable loads the item skins tab; later
            // enables reload whichever tab was last chosen, because OnDisable removed its content.
            switch (this.CurrentTabIndex)
            {
                case 0:
                    this.StartCoroutine(this.ChangeTabContentRoutine(this.ItemSkinsFileName, this.ItemSkinToggleGroup));
                    break;
                case 1:
                    this.StartCoroutine(this.ChangeTabContentRoutine(this.HalloweenCharacterSkinsFileName, this.CharacterSkinToggleGroup));
                    break;
                case 2:
                    this.StartCoroutine(this.ChangeTabContentRoutine(this.ChristmasCharacterSkinsFileName, this.CharacterSkinToggleGroup));
                    break;
                default:
                    break;
            }
        }

        private void OnDisable()
        {
            this.UnloadTabContent();
        }

        private string ItemSkinsFileName { get { return this.m_itemSkinsFileName; } }

        private string HalloweenCharacterSkinsFileName { get { return this.m_halloweenCharacterSkinsFileName; } }

        private string ChristmasCharacterSkinsFileName { get { return this.m_christmasCharacterSkinsFileName; } }

        private ToggleGroup ItemSkinToggleGroup { get { return this.m_itemSkinToggleGroup; } }

        private ToggleGroup CharacterSkinToggleGroup { get { return this.m_characterSkinToggleGroup; } }

        private int CurrentTabIndex { get; set; }

        private GameObject CurrentTabContent { get; set; }

        private void UnloadTabContent()
        {
            if (this.CurrentTabContent == null)
            {
                return;
            }

            Object.Destroy(this.CurrentTabContent);
            this.CurrentTabContent = null;
            // Destroying the instance alone leaves the prefab's assets in memory; this call frees
            // those no longer referenced.
            Resources.UnloadUnusedAssets();
        }

        private IEnumerator ChangeTabContentRoutine(string fileName, ToggleGroup toggleGroup)
        {
            GameplaySceneController.Instance.ShowLoadingPanel();

            ResourceRequest resourceRequest = Resources.LoadAsync(fileName);
            // Progress is polled twice a second, so a finished load can be noticed up to half a
            // second late.
            while (!resourceRequest.isDone)
            {
                yield return new WaitForSeconds(0.5f);
            }

            // With a wrong or missing resource name, the old content stays in place and only the
            // loading panel is hidden.
            if (resourceRequest.asset == null)
            {
                GameplaySceneController.Instance.HideLoadingPanel();
                yield break;
            }

            this.UnloadTabContent();
            this.CurrentTabContent = Instantiate(resourceRequest.asset) as GameObject;
            // With worldPositionStays false the prefab keeps its own local layout values under the
            // new parent, and SetAsLastSibling draws it above its siblings.
            this.CurrentTabContent.transform.SetParent(this.transform.parent, false);
            this.CurrentTabContent.transform.SetAsLastSibling();

            // Passing true includes toggles on inactive objects, so they join the group too.
            Toggle[] toggles = this.CurrentTabContent.GetComponentsInChildren<Toggle>(true);
            foreach (Toggle toggle in toggles)
            {
                toggle.group = toggleGroup;
            }

            // Keeps the loading panel up briefly after the content is built.
            yield return new WaitForSeconds(0.5f);
            GameplaySceneController.Instance.HideLoadingPanel();
        }

        public void OnItemSkinsToggleValueChangedEventHandler(bool value)
        {
            // Acting only when a different tab is turned on avoids a reload when the same tab is
            // pressed again or when the old tab's toggle turns off.
            if (value == true && this.CurrentTabIndex != 0)
            {
                this.CurrentTabIndex = 0;
                this.StartCoroutine(this.ChangeTabContentRoutine(this.ItemSkinsFileName, this.ItemSkinToggleGroup));
            }
        }

        public void OnHalloweenCharacterSkinsToggleValueChangedEventHandler(bool value)
        {
            if (value == true && this.CurrentTabIndex != 1)
            {
                this.CurrentTabIndex = 1;
                // Both character tabs use the same toggle group.
                this.StartCoroutine(this.ChangeTabContentRoutine(this.HalloweenCharacterSkinsFileName, this.CharacterSkinToggleGroup));
            }
        }

        public void OnChristmasCharacterSkinsToggleValueChangedEventHandler(bool value)
        {
            if (value == true && this.CurrentTabIndex != 2)
            {
                this.CurrentTabIndex = 2;
                this.StartCoroutine(this.ChangeTabContentRoutine(this.ChristmasCharacterSkinsFileName, this.CharacterSkinToggleGroup));
            }
        }
    }
}
#endregion
