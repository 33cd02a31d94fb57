/*
 * Tracks which item skins the player owns and which one is shown, stores both in ProfileAssistant,
 * and swaps the model under Item. The public ChangeSkin maps an id to a resource name and saves
 * the id as an integer index. The private overload fetches that resource from the "Skins/Items"
 * group and either applies it at once or shows the loading panel and loads it asynchronously. The
 * load handler receives events only while the component is enabled. It replaces Item's children
 * with a fresh instance and hides the loading panel one second later. Initialize needs
 * ProfileAssistant.Instance and restores the saved skin.
 */
using System.Collections;
using Game.Assistants;
using UnityEngine;
using VALMELIO.Resources;

namespace Game.Skins
{
    [DisallowMultipleComponent]
    public sealed class ItemSkinManager : MonoBehaviour
    {
        /// <summary>
        /// When true, IsSkinUnlocked reports every id as unlocked without reading the profile
        /// flags; CheatPanel turns it on through DebugMode.
        /// </summary>
        [SerializeField]
        bool m_debugMode = false;
        /// <summary>
        /// Parent of the displayed item model; the load handler destroys all of its children and
        /// parents the new instance here.
        /// </summary>
        [SerializeField]
        GameObject m_item = null;
        /// <summary>
        /// Name of the most recently requested resource; the load handler compares every finished
        /// load against it, so only the latest request is applied.
        /// </summary>
        string m_resourceName;


        /// <summary>
        /// Set in Awake and cleared in OnDestroy only if it still points at this component, so
        /// destroying an older instance does not clear a newer one's registration.
        /// </summary>
        public static ItemSkinManager Instance { get; private set; }
        public bool DebugMode { get { return m_debugMode; } set { m_debugMode = value; } }
        GameObject Item { get { return m_item; } }
        public bool IsInitialized { get; private set; }
        /// <summary>
        /// Starts at the enum's default value and is set by ChangeSkin as soon as a load is
        /// requested, not when the load finishes.
        /// </summary>
        public ItemSkinId CurrentSkinId { get; set; }


        void Awake()
        {
            Instance = this;
        }

        void OnDestroy()
        {
            if (Instance == this) Instance = null;
        }

        /// <summary>
        /// The handler is subscribed only while the component is enabled, so loads that finish
        /// while it is disabled never reach it.
        /// </summary>
        void OnEnable()
        {
            ResourceEvents.OnResourceLoadedEvent += OnResourceLoadedEventHandler;
        }

        void OnDisable()
        {
            ResourceEvents.OnResourceLoadedEvent -= OnResourceLoadedEventHandler;
        }

        /// <summary>
        /// The profile's stored index is mapped back to an id; for example, 13 becomes BARBELL1,
        /// and any value outside 1 to 29 becomes DEFAULT.
        /// </summary>
        public void Initialize()
        {
            IsInitialized = true;

            ProfileAssistant profileAssistant = ProfileAssistant.Instance;
            ItemSkinId id = IntToItemSkinId(profileAssistant.CurrentItemSkinIndex);

            // If the restored id equals CurrentSkinId, ChangeSkin returns before loading anything.
            ChangeSkin(id);
        }

        public void Release()
        {
            IsInitialized = false;
        }

        /// <summary>
        /// DebugMode is checked first, so while it is on the profile is never read.
        /// </summary>
        public bool IsSkinUnlocked(ItemSkinId id)
        {
            if (DebugMode)
                return true;

            ProfileAssistant profileAssistant = ProfileAssistant.Instance;

            switch (id)
            {
                // DEFAULT and DUMBBELL1 count as unlocked without reading a profile flag; every
                // other listed id reads its own flag, and an id not listed falls through to false.
                case ItemSkinId.DEFAULT: return true;
                case ItemSkinId.DUMBBELL1: return true;
                case ItemSkinId.DUMBBELL2: return profileAssistant.Dumbbell2ItemSkinUnlocked;
                case ItemSkinId.DUMBBELL3: return profileAssistant.Dumbbell3ItemSkinUnlocked;
                case ItemSkinId.DUMBBELL4: return profileAssistant.Dumbbell4ItemSkinUnlocked;

                case ItemSkinId.BALOONS: return profileAssistant.BaloonsItemSkinUnlocked;
                case ItemSkinId.WATERMELONS: return profileAssistant.WatermelonsItemSkinUnlocked;
                case ItemSkinId.BAGS: return profileAssistant.BagsItemSkinUnlocked;
                case ItemSkinId.PROTEIN: return profileAssistant.ProteinItemSkinUnlocked;
                case ItemSkinId.WEIGHT10: return profileAssistant.Weight10ItemSkinUnlocked;
                case ItemSkinId.WEIGHT50: return profileAssistant.Weight50ItemSkinUnlocked;
                case ItemSkinId.WEIGHT100: return profileAssistant.Weight100ItemSkinUnlocked;
                case ItemSkinId.BOTTLES: return profileAssistant.BottlesItemSkinUnlocked;
                case ItemSkinId.BARBELL1: return profileAssistant.Barbell1ItemSkinUnlocked;
                case ItemSkinId.BARBELL2: return profileAssistant.Barbell2ItemSkinUnlocked;
                case ItemSkinId.BARBELL3: return profileAssistant.Barbell3ItemSkinUnlocked;
                case ItemSkinId.MUTTON: return profileAssistant.MuttonItemSkinUnlocked;
                case ItemSkinId.PENGUINS: return profileAssistant.PenguinsItemSkinUnlocked;
                case ItemSkinId.TOR_BARBELL: return profileAssistant.TorBarbellItemSkinUnlocked;
                case ItemSkinId.LAMA: return profileAssistant.LamaItemSkinUnlocked;
                case ItemSkinId.GIFTS: return profileAssistant.GiftsItemSkinUnlocked;
                case ItemSkinId.CATS: return profileAssistant.CatsItemSkinUnlocked;
                case ItemSkinId.BOAT: return profileAssistant.BoatItemSkinUnlocked;
                case ItemSkinId.ANCHOR: return profileAssistant.AnchorItemSkinUnlocked;
                case ItemSkinId.POMPONS: return profileAssistant.PomponsItemSkinUnlocked;
                case ItemSkinId.CAR: return profileAssistant.CarItemSkinUnlocked;
                case ItemSkinId.DOLPHIN: return profileAssistant.DolphinItemSkinUnlocked;
                case ItemSkinId.ICE: return profileAssistant.IceItemSkinUnlocked;
                case ItemSkinId.UFO: return profileAssistant.UFOItemSkinUnlocked;
                case ItemSkinId.PLANET: return profileAssistant.PlanetItemSkinUnlocked;
            }
            return false;
        }

        /// <summary>
        /// Sets the matching profile flag to true, and repeating the call just writes true again.
        /// DEFAULT has no flag, and IsSkinUnlocked never reads the DUMBBELL1 flag written here.
        /// Points are neither checked nor spent, and the shown skin does not change, so callers
        /// follow it with ChangeSkin.
        /// </summary>
        public void UnlockSkin(ItemSkinId id)
        {
            Debug.Log(string.Format("UnlockSkin() - {0}", id.ToString()));

            ProfileAssistant profileAssistant = ProfileAssistant.Instance;

            switch (id)
            {
                case ItemSkinId.DEFAULT: break;
                case ItemSkinId.DUMBBELL1: profileAssistant.Dumbbell1ItemSkinUnlocked = true; break;
                case ItemSkinId.DUMBBELL2: profileAssistant.Dumbbell2ItemSkinUnlocked = true; break;
                case ItemSkinId.DUMBBELL3: profileAssistant.Dumbbell3ItemSkinUnlocked = true; break;
                case ItemSkinId.DUMBBELL4: profileAssistant.Dumbbell4ItemSkinUnlocked = true; break;
                case ItemSkinId.BALOONS: profileAssistant.BaloonsItemSkinUnlocked = true; break;
                case ItemSkinId.WATERMELONS: profileAssistant.WatermelonsItemSkinUnlocked = true; break;
                case ItemSkinId.BAGS: profileAssistant.BagsItemSkinUnlocked = true; break;
                case ItemSkinId.PROTEIN: profileAssistant.ProteinItemSkinUnlocked = true; break;
                case ItemSkinId.WEIGHT10: profileAssistant.Weight10ItemSkinUnlocked = true; break;
                case ItemSkinId.WEIGHT50: profileAssistant.Weight50ItemSkinUnlocked = true; break;
                case ItemSkinId.WEIGHT100: profileAssistant.Weight100ItemSkinUnlocked = true; break;
                case ItemSkinId.BOTTLES: profileAssistant.BottlesItemSkinUnlocked = true; break;
                case ItemSkinId.BARBELL1: profileAssistant.Barbell1ItemSkinUnlocked = true; break;
                case ItemSkinId.BARBELL2: profileAssistant.Barbell2ItemSkinUnlocked = true; break;
                case ItemSkinId.BARBELL3: profileAssistant.Barbell3ItemSkinUnlocked = true; break;
                case ItemSkinId.MUTTON: profileAssistant.MuttonItemSkinUnlocked = true; break;
                case ItemSkinId.PENGUINS: profileAssistant.PenguinsItemSkinUnlocked = true; break;
                case ItemSkinId.TOR_BARBELL: profileAssistant.TorBarbellItemSkinUnlocked = true; break;
                case ItemSkinId.LAMA: profileAssistant.LamaItemSkinUnlocked = true; break;
                case ItemSkinId.GIFTS: profileAssistant.GiftsItemSkinUnlocked = true; break;
                case ItemSkinId.CATS: profileAssistant.CatsItemSkinUnlocked = true; break;
                case ItemSkinId.BOAT: profileAssistant.BoatItemSkinUnlocked = true; break;
                case ItemSkinId.ANCHOR: profileAssistant.AnchorItemSkinUnlocked = true; break;
                case ItemSkinId.POMPONS: profileAssistant.PomponsItemSkinUnlocked = true; break;
                case ItemSkinId.CAR: profileAssistant.CarItemSkinUnlocked = true; break;
                case ItemSkinId.DOLPHIN: profileAssistant.DolphinItemSkinUnlocked = true; break;
                case ItemSkinId.ICE: profileAssistant.IceItemSkinUnlocked = true; break;
                case ItemSkinId.UFO: profileAssistant.UFOItemSkinUnlocked = true; break;
                case ItemSkinId.PLANET: profileAssistant.PlanetItemSkinUnlocked = true; break;
            }
        }

        /// <summary>
        /// The early return means that selecting the skin that is already current costs nothing,
        /// even while its load is still pending.
        /// </summary>
        public void ChangeSkin(ItemSkinId id)
        {
            if (id == CurrentSkinId)
                return;

            switch (id)
            {
                // DEFAULT and DUMBBELL1 load the same model but are saved under different indices,
                // 0 and 1.
                case ItemSkinId.DEFAULT: ChangeSkin("Dumbbell1"); break;
                case ItemSkinId.DUMBBELL1: ChangeSkin("Dumbbell1"); break;
                case ItemSkinId.DUMBBELL2: ChangeSkin("Dumbbell2"); break;
                case ItemSkinId.DUMBBELL3: ChangeSkin("Dumbbell3"); break;
                case ItemSkinId.DUMBBELL4: ChangeSkin("Dumbbell4"); break;
                case ItemSkinId.BALOONS: ChangeSkin("Baloons"); break;
                case ItemSkinId.WATERMELONS: ChangeSkin("Watermelons"); break;
                case ItemSkinId.BAGS: ChangeSkin("Bags"); break;
                case ItemSkinId.PROTEIN: ChangeSkin("Protein"); break;
                case ItemSkinId.WEIGHT10: ChangeSkin("Weight10"); break;
                case ItemSkinId.WEIGHT50: ChangeSkin("Weight50"); break;
                case ItemSkinId.WEIGHT100: ChangeSkin("Weight100"); break;
                case ItemSkinId.BOTTLES: ChangeSkin("Bottles"); break;
                case ItemSkinId.BARBELL1: ChangeSkin("Barbell1"); break;
                case ItemSkinId.BARBELL2: ChangeSkin("Barbell2"); break;
                case ItemSkinId.BARBELL3: ChangeSkin("Barbell3"); break;
                case ItemSkinId.MUTTON: ChangeSkin("Mutton"); break;
                case ItemSkinId.PENGUINS: ChangeSkin("Penguins"); break;
                case ItemSkinId.TOR_BARBELL: ChangeSkin("TorBarbell"); break;
                case ItemSkinId.LAMA: ChangeSkin("Lama"); break;
                case ItemSkinId.GIFTS: ChangeSkin("Gifts"); break;
                case ItemSkinId.CATS: ChangeSkin("Cats"); break;
                case ItemSkinId.BOAT: ChangeSkin("Boat"); break;
                case ItemSkinId.ANCHOR: ChangeSkin("Anchor"); break;
                case ItemSkinId.POMPONS: ChangeSkin("Pompons"); break;
                case ItemSkinId.CAR: ChangeSkin("Car"); break;
                case ItemSkinId.DOLPHIN: ChangeSkin("Dolphin"); break;
                case ItemSkinId.ICE: ChangeSkin("Ice"); break;
                case ItemSkinId.UFO: ChangeSkin("UFO"); break;
                case ItemSkinId.PLANET: ChangeSkin("Planet"); break;
            }

            // This is written right after the load is requested, so CurrentSkinId and the saved
            // index already name the new skin while its asset may still be loading.
            CurrentSkinId = id;

            ProfileAssistant profileAssistant = ProfileAssistant.Instance;
            int index = ItemSkinIdToInt(id);

            profileAssistant.CurrentItemSkinIndex = index;
        }

        void ChangeSkin(string resourceName)
        {
            ResourceManager resourceManager = VALMELIO.Resources.ResourceManager.Instance;
            Resource resource = resourceManager.GetResource("Skins/Items", resourceName);
            // This must be set before the handler runs, because the already-loaded branch calls
            // the handler synchronously, and a stale name would make it unload this resource as
            // outdated.
            m_resourceName = resourceName;

            // An asset that is already loaded replaces Item's children at once.
            if (resource.IsLoaded)
            {
                OnResourceLoadedEventHandler(resource);
            }
            else
            {
                // Only the asynchronous path shows the loading panel; the event raised when
                // LoadAsync finishes drives the handler, which hides the panel one second after
                // the swap.
                GameplaySceneController controller = GameplaySceneController.Instance;
                controller.ShowLoadingPanel();

                resource.LoadAsync();
            }
        }

        /// <summary>
        /// Inverse of ItemSkinIdToInt for 1 to 29; 0, negatives and anything above 29 all map to
        /// DEFAULT, so an out-of-range saved index restores the default skin.
        /// </summary>
        ItemSkinId IntToItemSkinId(int index)
        {
            switch (index)
            {
                case 1: return ItemSkinId.DUMBBELL1;
                case 2: return ItemSkinId.DUMBBELL2;
                case 3: return ItemSkinId.DUMBBELL3;
                case 4: return ItemSkinId.DUMBBELL4;
                case 5: return ItemSkinId.BALOONS;
                case 6: return ItemSkinId.WATERMELONS;
                case 7: return ItemSkinId.BAGS;
                case 8: return ItemSkinId.PROTEIN;
                case 9: return ItemSkinId.WEIGHT10;
                case 10: return ItemSkinId.WEIGHT50;
                case 11: return ItemSkinId.WEIGHT100;
                case 12: return ItemSkinId.BOTTLES;
                case 13: return ItemSkinId.BARBELL1;
                case 14: return ItemSkinId.BARBELL2;
                case 15: return ItemSkinId.BARBELL3;
                case 16: return ItemSkinId.MUTTON;
                case 17: return ItemSkinId.PENGUINS;
                case 18: return ItemSkinId.TOR_BARBELL;
                case 19: return ItemSkinId.LAMA;
                case 20: return ItemSkinId.GIFTS;
                case 21: return ItemSkinId.CATS;
                case 22: return ItemSkinId.BOAT;
                case 23: return ItemSkinId.ANCHOR;
                case 24: return ItemSkinId.POMPONS;
                case 25: return ItemSkinId.CAR;
                case 26: return ItemSkinId.DOLPHIN;
                case 27: return ItemSkinId.ICE;
                case 28: return ItemSkinId.UFO;
                case 29: return ItemSkinId.PLANET;
                default: return ItemSkinId.DEFAULT;
            }
        }

        /// <summary>
        /// Gives the integer stored in the profile; DEFAULT and any id not listed return 0, which
        /// IntToItemSkinId turns back into DEFAULT. A new skin needs the same number in both
        /// mappings.
        /// </summary>
        int ItemSkinIdToInt(ItemSkinId id)
        {
            switch (id)
            {
                case ItemSkinId.DUMBBELL1: return 1;
                case ItemSkinId.DUMBBELL2: return 2;
                case ItemSkinId.DUMBBELL3: return 3;
                case ItemSkinId.DUMBBELL4: return 4;
                case ItemSkinId.BALOONS: return 5;
                case ItemSkinId.WATERMELONS: return 6;
                case ItemSkinId.BAGS: return 7;
                case ItemSkinId.PROTEIN: return 8;
                case ItemSkinId.WEIGHT10: return 9;
                case ItemSkinId.WEIGHT50: return 10;
                case ItemSkinId.WEIGHT100: return 11;
                case ItemSkinId.BOTTLES: return 12;
                case ItemSkinId.BARBELL1: return 13;
                case ItemSkinId.BARBELL2: return 14;
                case ItemSkinId.BARBELL3: return 15;
                case ItemSkinId.MUTTON: return 16;
                case ItemSkinId.PENGUINS: return 17;
                case ItemSkinId.TOR_BARBELL: return 18;
                case ItemSkinId.LAMA: return 19;
                case ItemSkinId.GIFTS: return 20;
                case ItemSkinId.CATS: return 21;
                case ItemSkinId.BOAT: return 22;
                case ItemSkinId.ANCHOR: return 23;
                case ItemSkinId.POMPONS: return 24;
                case ItemSkinId.CAR: return 25;
                case ItemSkinId.DOLPHIN: return 26;
                case ItemSkinId.ICE: return 27;
                case ItemSkinId.UFO: return 28;
                case ItemSkinId.PLANET: return 29;

            }
            return 0;
        }

        /// <summary>
        /// Reacts to every finished load, so the group name filter keeps other resource groups from
        /// replacing the item, and a load that a later ChangeSkin overtook is dropped.
        /// </summary>
        void OnResourceLoadedEventHandler(Resource resource)
        {
            // Every resource group raises this event, so loads from other groups pass through
            // untouched and are not unloaded here.
            if (resource.Group.Name != "Skins/Items")
                return;
            // A stale load is unloaded without being shown; for example, Bags finishing after Cats
            // was requested.
            if (resource.Name != m_resourceName)
            {
                resource.Unload();
                return;
            }

            Transform item = Item.transform;

            // Destroy is deferred until the end of the frame, so childCount stays constant during
            // this loop and every old child is reached by index.
            for (int i = 0; i < item.childCount; ++i)
            {
                Transform child = item.GetChild(i);

                Destroy(child.gameObject);
            }

            // The copy is made first, and Unload is called on the resource only afterward.
            GameObject model = Instantiate(resource.Asset) as GameObject;
            // Passing false keeps the asset's local position, rotation and scale relative to Item
            // instead of preserving a world pose.
            model.transform.SetParent(item, false);

            resource.Unload();

            // This runs on both the immediate and the asynchronous path, so HideLoadingPanel is
            // called even when no panel was shown.
            StartCoroutine(WaitRoutine());
        }

        IEnumerator WaitRoutine()
        {
            // Keeps the loading panel up for one more second after the model swap.
            yield return new WaitForSeconds(1);

            GameplaySceneController controller = GameplaySceneController.Instance;
            controller.HideLoadingPanel();
        }
    }
}
