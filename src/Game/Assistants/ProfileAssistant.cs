/*
 * Exposes the current profile's skin state as typed properties on a MonoBehaviour that is
 * reachable through a static Instance. The state covers which item, character and background skin
 * is selected and which item and character skins are unlocked. Each property fetches its named
 * FieldInt or FieldBool from ProfilesManager's current profile the first time it is read, caches
 * that object, and from then on reads and writes only the cached object. Setters compare through
 * their own getter first, so a write also triggers the first fetch, and they call
 * SaveCurrentProfile only when the value differs. Awake registers the component as Instance and
 * OnDestroy unregisters it, so properties are reachable through Instance only between those two
 * calls.
 */
namespace Game.Assistants {
	using UnityEngine;

	using Cyvatix.Deprecated.Profiles;

    #region ProfileAssistant

    /// <summary>
    /// DisallowMultipleComponent only stops a second ProfileAssistant on the same GameObject.
    /// Copies on other GameObjects can still exist, and Instance then refers to whichever of them
    /// ran Awake last.
    /// </summary>
    [DisallowMultipleComponent]
	public sealed class ProfileAssistant : MonoBehaviour {
		/// <summary>
		/// Cached handle to the profile field named "CurrentItemSkinIndex". It stays null until
		/// CurrentItemSkinIndex is first read, and nothing in this class resets it. It therefore
		/// keeps referring to the field of the profile that was current at that first read.
		/// </summary>
		private FieldInt m_currentItemSkinIndex = null;
		/// <summary>
		/// Unlock-flag caches for the 29 item skins, one per property in the ItemSkins region. Each
		/// is filled by its own getter and is independent of the others, so reading one flag loads
		/// only that flag's field, not the whole set.
		/// </summary>
		private FieldBool m_dumbbell1ItemSkinUnlocked = null;
		private FieldBool m_dumbbell2ItemSkinUnlocked = null;
		private FieldBool m_dumbbell3ItemSkinUnlocked = null;
		private FieldBool m_dumbbell4ItemSkinUnlocked = null;
		private FieldBool m_baloonsItemSkinUnlocked = null;
		private FieldBool m_watermelonsItemSkinUnlocked = null;
		private FieldBool m_bagsItemSkinUnlocked = null;
		private FieldBool m_proteinItemSkinUnlocked = null;
		private FieldBool m_weight10ItemSkinUnlocked = null;
		private FieldBool m_weight50ItemSkinUnlocked = null;
		private FieldBool m_weight100ItemSkinUnlocked = null;
		private FieldBool m_bottlesItemSkinUnlocked = null;
		private FieldBool m_barbell1ItemSkinUnlocked = null;
		private FieldBool m_barbell2ItemSkinUnlocked = null;
		private FieldBool m_barbell3ItemSkinUnlocked = null;
		private FieldBool m_muttonItemSkinUnlocked = null;
		private FieldBool m_penguinsItemSkinUnlocked = null;
		private FieldBool m_torBarbellItemSkinUnlocked = null;
		private FieldBool m_lamaItemSkinUnlocked = null;
		private FieldBool m_giftsItemSkinUnlocked = null;
		private FieldBool m_catsItemSkinUnlocked = null;
		private FieldBool m_boatItemSkinUnlocked = null;
		private FieldBool m_anchorItemSkinUnlocked = null;
		private FieldBool m_pomponsItemSkinUnlocked = null;
		private FieldBool m_carItemSkinUnlocked = null;
		private FieldBool m_dolphinItemSkinUnlocked = null;
		private FieldBool m_iceItemSkinUnlocked = null;
		private FieldBool m_ufoItemSkinUnlocked = null;
		private FieldBool m_planetItemSkinUnlocked = null;

		/// <summary>
		/// Cache for the selected character skin. Its profile key is "CurrentSkinIndex" rather than
		/// the property's name, so that literal must be kept when the property or this field is
		/// renamed.
		/// </summary>
		private FieldInt m_currentCharacterSkinIndex = null;
		/// <summary>
		/// These 20 character flags are looked up under keys without the word Character. For
		/// example, ClownCharacterSkinUnlocked reads the entry "ClownSkinUnlocked". The string in
		/// each getter decides which profile entry is used; these field names do not.
		/// </summary>
		private FieldBool m_beetlejuiceCharacterSkinUnlocked = null;
		private FieldBool m_clownCharacterSkinUnlocked = null;
		private FieldBool m_devilCharacterSkinUnlocked = null;
		private FieldBool m_draculaCharacterSkinUnlocked = null;
		private FieldBool m_executionerCharacterSkinUnlocked = null;
		private FieldBool m_frankensteinCharacterSkinUnlocked = null;
		private FieldBool m_freddyCharacterSkinUnlocked = null;
		private FieldBool m_ghostCharacterSkinUnlocked = null;
		private FieldBool m_jackCharacterSkinUnlocked = null;
		private FieldBool m_japanGirlCharacterSkinUnlocked = null;
		private FieldBool m_jasonCharacterSkinUnlocked = null;
		private FieldBool m_kittyCharacterSkinUnlocked = null;
		private FieldBool m_lectorCharacterSkinUnlocked = null;
		private FieldBool m_mexicoCharacterSkinUnlocked = null;
		private FieldBool m_poorCharacterSkinUnlocked = null;
		private FieldBool m_scarecrowCharacterSkinUnlocked = null;
		private FieldBool m_screamCharacterSkinUnlocked = null;
		private FieldBool m_skeletonCharacterSkinUnlocked = null;
		private FieldBool m_witchCharacterSkinUnlocked = null;
		private FieldBool m_zombieCharacterSkinUnlocked = null;

		/// <summary>
		/// From here, the 35 character flags use keys spelled exactly like their property names,
		/// such as "BearCharacterSkinUnlocked". The two key styles in this class cannot be derived
		/// from one another, so the getter's literal must be checked when a skin is added or
		/// renamed.
		/// </summary>
		private FieldBool m_babaYagaCharacterSkinUnlocked = null;
		private FieldBool m_bearCharacterSkinUnlocked = null;
		private FieldBool m_chineseCharacterSkinUnlocked = null;
		private FieldBool m_christmasAngelCharacterSkinUnlocked = null;
		private FieldBool m_christmasElfCharacterSkinUnlocked = null;
		private FieldBool m_christmasTreeCharacterSkinUnlocked = null;
		private FieldBool m_cowboyCharacterSkinUnlocked = null;
		private FieldBool m_deerCharacterSkinUnlocked = null;
		private FieldBool m_fairyWinxCharacterSkinUnlocked = null;
		private FieldBool m_fatherFrostCharacterSkinUnlocked = null;
		private FieldBool m_finnTheHumanCharacterSkinUnlocked = null;
		private FieldBool m_foxCharacterSkinUnlocked = null;
		private FieldBool m_gnomeCharacterSkinUnlocked = null;
		private FieldBool m_jackSparrowCharacterSkinUnlocked = null;
		private FieldBool m_kungFuPandaCharacterSkinUnlocked = null;
		private FieldBool m_minionCharacterSkinUnlocked = null;
		private FieldBool m_monkeyCharacterSkinUnlocked = null;
		private FieldBool m_musketeerCharacterSkinUnlocked = null;
		private FieldBool m_narutoCharacterSkinUnlocked = null;
		private FieldBool m_ninjaTurtleCharacterSkinUnlocked = null;
		private FieldBool m_rabbitCharacterSkinUnlocked = null;
		private FieldBool m_robinHoodCharacterSkinUnlocked = null;
		private FieldBool m_sailorMoonCharacterSkinUnlocked = null;
		private FieldBool m_santaClausCharacterSkinUnlocked = null;
		private FieldBool m_snowMaidenCharacterSkinUnlocked = null;
		private FieldBool m_snowWhiteCharacterSkinUnlocked = null;
		private FieldBool m_snowflakeCharacterSkinUnlocked = null;
		private FieldBool m_snowmanCharacterSkinUnlocked = null;
		private FieldBool m_southParkCharacterSkinUnlocked = null;
		private FieldBool m_spidermanCharacterSkinUnlocked = null;
		private FieldBool m_squirrelCharacterSkinUnlocked = null;
		private FieldBool m_stormTrooperCharacterSkinUnlocked = null;
		private FieldBool m_teletubbyPoCharacterSkinUnlocked = null;
		private FieldBool m_transformerCharacterSkinUnlocked = null;
		private FieldBool m_unicornCharacterSkinUnlocked = null;

		/// <summary>
		/// Backgrounds have only a selected index in this class; there are no background unlock
		/// flags next to it.
		/// </summary>
		private FieldInt m_currentBackgroundSkinIndex = null;

		/// <summary>
		/// Assigns Instance with no check. If two components exist, the one whose Awake runs later
		/// overwrites the earlier one. Before any Awake has run, Instance is null, and a caller
		/// that dereferences it gets a NullReferenceException.
		/// </summary>
		private void Awake() {
			Instance = this;
		}

		/// <summary>
		/// Runs when this component or its GameObject is destroyed, so the static reference does
		/// not keep pointing at a destroyed object.
		/// </summary>
		private void OnDestroy() {
			// The identity check matters when two copies existed. Suppose A woke, then B woke and
			// took Instance. Destroying A leaves B registered. Without the check, A's OnDestroy
			// would set Instance to null while B is still alive.
			if (Instance == this) Instance = null;
		}

		/// <summary>
		/// Only Awake and OnDestroy in this class can change it. Because it is static, it is one
		/// value shared across scenes, and it is null whenever no registered ProfileAssistant is
		/// alive.
		/// </summary>
		public static ProfileAssistant Instance { get; private set; }

		/// <summary>
		/// Resolved anew through the ProfilesManager global singleton on every access. The getters
		/// below use it only while their cache is null, so after a property's first read, a later
		/// switch of the manager's CurrentProfile does not reach that property.
		/// </summary>
		private Profile CurrentProfile { get { return Cyvatix.Core.SingletonGlobal<ProfilesManager>.Instance.CurrentProfile; } }

		#region Methods

		#region ItemSkins

		/// <summary>
		/// Selected item skin index. Neither accessor checks a range: assigning -1, or a number
		/// past the last skin, is stored and saved exactly as given. Callers must keep the value
		/// within whatever range its readers expect.
		/// </summary>
		public int CurrentItemSkinIndex {
			get {
				// The first read looks the field up by key and stores the result; later reads skip
				// the lookup. If the manager's CurrentProfile is null at this point, the GetField
				// call throws NullReferenceException and the cache stays null, so the next read
				// tries the lookup again.
				if (m_currentItemSkinIndex == null) {
					m_currentItemSkinIndex = CurrentProfile.GetField<FieldInt>("CurrentItemSkinIndex");
				}
				// Returns the cached object's Value at the moment of the call, not a number
				// captured at lookup time.
				return m_currentItemSkinIndex.Value;
			}
			set {
				// The comparison goes through the property, not the field, and that is what loads
				// the cache when a set happens before any read. If the field were compared
				// directly, a first-time set would dereference null and throw.
				if (CurrentItemSkinIndex != value) {
					// The new value is placed on the cached field object before the save call
					// below, so it is in place when SaveCurrentProfile runs.
					m_currentItemSkinIndex.Value = value;
					// A save happens once per changing set, right away. Setting the index from 2
					// to 5 saves once; setting it to 5 again returns at the comparison and does
					// not save.
					Cyvatix.Core.SingletonGlobal<ProfilesManager>.Instance.SaveCurrentProfile();
				}
			}
		}

		/// <summary>
		/// Unlock flag for one item skin, under a key that matches the property name. It follows
		/// the same pattern as the index above: fetched on the first get, saved only when it
		/// changes, and read through the getter by every set.
		/// </summary>
		public bool Dumbbell1ItemSkinUnlocked {
			get {
				if (m_dumbbell1ItemSkinUnlocked == null) {
					// The key is a plain string with no compile-time link to the property.
					// Renaming the property, or this field, leaves the lookup pointing at the same
					// entry, and editing the literal points it at a different one.
					m_dumbbell1ItemSkinUnlocked = CurrentProfile.GetField<FieldBool>("Dumbbell1ItemSkinUnlocked");
				}
				return m_dumbbell1ItemSkinUnlocked.Value;
			}
			set {
				if (Dumbbell1ItemSkinUnlocked != value) {
					m_dumbbell1ItemSkinUnlocked.Value = value;
					Cyvatix.Core.SingletonGlobal<ProfilesManager>.Instance.SaveCurrentProfile();
				}
			}
		}

		/// <summary>
		/// Trace for this flag: the stored value is false and a caller sets true. The getter
		/// fetches the field and returns false, the field becomes true, and one save runs. A second
		/// set to true reads true and returns without saving.
		/// </summary>
		public bool Dumbbell2ItemSkinUnlocked {
			get {
				if (m_dumbbell2ItemSkinUnlocked == null) {
					m_dumbbell2ItemSkinUnlocked = CurrentProfile.GetField<FieldBool>("Dumbbell2ItemSkinUnlocked");
				}
				return m_dumbbell2ItemSkinUnlocked.Value;
			}
			set {
				if (Dumbbell2ItemSkinUnlocked != value) {
					m_dumbbell2ItemSkinUnlocked.Value = value;
					Cyvatix.Core.SingletonGlobal<ProfilesManager>.Instance.SaveCurrentProfile();
				}
			}
		}

		/// <summary>
		/// Assigning the value the flag already holds costs only a read of the cached field and
		/// never calls SaveCurrentProfile. Code that reasserts flags repeatedly therefore causes no
		/// extra saves.
		/// </summary>
		public bool Dumbbell3ItemSkinUnlocked {
			get {
				if (m_dumbbell3ItemSkinUnlocked == null) {
					m_dumbbell3ItemSkinUnlocked = CurrentProfile.GetField<FieldBool>("Dumbbell3ItemSkinUnlocked");
				}
				return m_dumbbell3ItemSkinUnlocked.Value;
			}
			set {
				if (Dumbbell3ItemSkinUnlocked != value) {
					m_dumbbell3ItemSkinUnlocked.Value = value;
					Cyvatix.Core.SingletonGlobal<ProfilesManager>.Instance.SaveCurrentProfile();
				}
			}
		}

		/// <summary>
		/// The setter does not restrict direction. Assigning false to an unlocked flag locks it
		/// again and saves that change just like an unlock.
		/// </summary>
		public bool Dumbbell4ItemSkinUnlocked {
			get {
				if (m_dumbbell4ItemSkinUnlocked == null) {
					m_dumbbell4ItemSkinUnlocked = CurrentProfile.GetField<FieldBool>("Dumbbell4ItemSkinUnlocked");
				}
				return m_dumbbell4ItemSkinUnlocked.Value;
			}
			set {
				if (Dumbbell4ItemSkinUnlocked != value) {
					m_dumbbell4ItemSkinUnlocked.Value = value;
					Cyvatix.Core.SingletonGlobal<ProfilesManager>.Instance.SaveCurrentProfile();
				}
			}
		}

		/// <summary>
		/// The key spells "Baloons" exactly as the property does. The lookup depends only on this
		/// literal, so the literal must keep matching the stored entry even if the property is
		/// renamed.
		/// </summary>
		public bool BaloonsItemSkinUnlocked {
			get {
				if (m_baloonsItemSkinUnlocked == null) {
					m_baloonsItemSkinUnlocked = CurrentProfile.GetField<FieldBool>("BaloonsItemSkinUnlocked");
				}
				return m_baloonsItemSkinUnlocked.Value;
			}
			set {
				if (BaloonsItemSkinUnlocked != value) {
					m_baloonsItemSkinUnlocked.Value = value;
					Cyvatix.Core.SingletonGlobal<ProfilesManager>.Instance.SaveCurrentProfile();
				}
			}
		}

		/// <summary>
		/// Each changing set triggers its own SaveCurrentProfile call. Unlocking three skins one
		/// after another, each from false to true, runs three saves, one per property assignment.
		/// </summary>
		public bool WatermelonsItemSkinUnlocked {
			get {
				if (m_watermelonsItemSkinUnlocked == null) {
					m_watermelonsItemSkinUnlocked = CurrentProfile.GetField<FieldBool>("WatermelonsItemSkinUnlocked");
				}
				return m_watermelonsItemSkinUnlocked.Value;
			}
			set {
				if (WatermelonsItemSkinUnlocked != value) {
					m_watermelonsItemSkinUnlocked.Value = value;
					Cyvatix.Core.SingletonGlobal<ProfilesManager>.Instance.SaveCurrentProfile();
				}
			}
		}

		/// <summary>
		/// The cache holds a reference to the FieldBool object, so later reads return that object's
		/// current Value. They do not re-query the profile.
		/// </summary>
		public bool BagsItemSkinUnlocked {
			get {
				if (m_bagsItemSkinUnlocked == null) {
					m_bagsItemSkinUnlocked = CurrentProfile.GetField<FieldBool>("BagsItemSkinUnlocked");
				}
				return m_bagsItemSkinUnlocked.Value;
			}
			set {
				if (BagsItemSkinUnlocked != value) {
					m_bagsItemSkinUnlocked.Value = value;
					Cyvatix.Core.SingletonGlobal<ProfilesManager>.Instance.SaveCurrentProfile();
				}
			}
		}

		/// <summary>
		/// The getter has a side effect only on its first call: the lookup and caching. After that,
		/// reading this flag touches neither the profile nor the manager.
		/// </summary>
		public bool ProteinItemSkinUnlocked {
			get {
				if (m_proteinItemSkinUnlocked == null) {
					m_proteinItemSkinUnlocked = CurrentProfile.GetField<FieldBool>("ProteinItemSkinUnlocked");
				}
				return m_proteinItemSkinUnlocked.Value;
			}
			set {
				if (ProteinItemSkinUnlocked != value) {
					m_proteinItemSkinUnlocked.Value = value;
					Cyvatix.Core.SingletonGlobal<ProfilesManager>.Instance.SaveCurrentProfile();
				}
			}
		}

		/// <summary>
		/// The Weight10, Weight50 and Weight100 flags have separate keys and caches. Setting one
		/// does not set the others, and nothing in this class enforces an order in which they
		/// become true.
		/// </summary>
		public bool Weight10ItemSkinUnlocked {
			get {
				if (m_weight10ItemSkinUnlocked == null) {
					m_weight10ItemSkinUnlocked = CurrentProfile.GetField<FieldBool>("Weight10ItemSkinUnlocked");
				}
				return m_weight10ItemSkinUnlocked.Value;
			}
			set {
				if (Weight10ItemSkinUnlocked != value) {
					m_weight10ItemSkinUnlocked.Value = value;
					Cyvatix.Core.SingletonGlobal<ProfilesManager>.Instance.SaveCurrentProfile();
				}
			}
		}

		public bool Weight50ItemSkinUnlocked {
			get {
				if (m_weight50ItemSkinUnlocked == null) {
					m_weight50ItemSkinUnlocked = CurrentProfile.GetField<FieldBool>("Weight50ItemSkinUnlocked");
				}
				return m_weight50ItemSkinUnlocked.Value;
			}
			set {
				if (Weight50ItemSkinUnlocked != value) {
					m_weight50ItemSkinUnlocked.Value = value;
					Cyvatix.Core.SingletonGlobal<ProfilesManager>.Instance.SaveCurrentProfile();
				}
			}
		}

		/// <summary>
		/// Reading Weight10ItemSkinUnlocked or Weight50ItemSkinUnlocked does not load this flag's
		/// cache; it is fetched only by its own getter, the first time it runs.
		/// </summary>
		public bool Weight100ItemSkinUnlocked {
			get {
				if (m_weight100ItemSkinUnlocked == null) {
					m_weight100ItemSkinUnlocked = CurrentProfile.GetField<FieldBool>("Weight100ItemSkinUnlocked");
				}
				return m_weight100ItemSkinUnlocked.Value;
			}
			set {
				if (Weight100ItemSkinUnlocked != value) {
					m_weight100ItemSkinUnlocked.Value = value;
					Cyvatix.Core.SingletonGlobal<ProfilesManager>.Instance.SaveCurrentProfile();
				}
			}
		}

		public bool BottlesItemSkinUnlocked {
			get {
				if (m_bottlesItemSkinUnlocked == null) {
					m_bottlesItemSkinUnlocked = CurrentProfile.GetField<FieldBool>("BottlesItemSkinUnlocked");
				}
				return m_bottlesItemSkinUnlocked.Value;
			}
			set {
				if (BottlesItemSkinUnlocked != value) {
					m_bottlesItemSkinUnlocked.Value = value;
					Cyvatix.Core.SingletonGlobal<ProfilesManager>.Instance.SaveCurrentProfile();
				}
			}
		}

		/// <summary>
		/// The cache field name appears four times in each property and the key once. When copying
		/// this block for a new skin, all five must be changed together, or the new property would
		/// read and write another skin's field.
		/// </summary>
		public bool Barbell1ItemSkinUnlocked {
			get {
				if (m_barbell1ItemSkinUnlocked == null) {
					m_barbell1ItemSkinUnlocked = CurrentProfile.GetField<FieldBool>("Barbell1ItemSkinUnlocked");
				}
				return m_barbell1ItemSkinUnlocked.Value;
			}
			set {
				if (Barbell1ItemSkinUnlocked != value) {
					m_barbell1ItemSkinUnlocked.Value = value;
					Cyvatix.Core.SingletonGlobal<ProfilesManager>.Instance.SaveCurrentProfile();
				}
			}
		}

		public bool Barbell2ItemSkinUnlocked {
			get {
				if (m_barbell2ItemSkinUnlocked == null) {
					m_barbell2ItemSkinUnlocked = CurrentProfile.GetField<FieldBool>("Barbell2ItemSkinUnlocked");
				}
				return m_barbell2ItemSkinUnlocked.Value;
			}
			set {
				if (Barbell2ItemSkinUnlocked != value) {
					m_barbell2ItemSkinUnlocked.Value = value;
					Cyvatix.Core.SingletonGlobal<ProfilesManager>.Instance.SaveCurrentProfile();
				}
			}
		}

		public bool Barbell3ItemSkinUnlocked {
			get {
				if (m_barbell3ItemSkinUnlocked == null) {
					m_barbell3ItemSkinUnlocked = CurrentProfile.GetField<FieldBool>("Barbell3ItemSkinUnlocked");
				}
				return m_barbell3ItemSkinUnlocked.Value;
			}
			set {
				if (Barbell3ItemSkinUnlocked != value) {
					m_barbell3ItemSkinUnlocked.Value = value;
					Cyvatix.Core.SingletonGlobal<ProfilesManager>.Instance.SaveCurrentProfile();
				}
			}
		}

		/// <summary>
		/// The setter accepts any bool from any caller. No unlock condition is checked here before
		/// the value is written and saved.
		/// </summary>
		public bool MuttonItemSkinUnlocked {
			get {
				if (m_muttonItemSkinUnlocked == null) {
					m_muttonItemSkinUnlocked = CurrentProfile.GetField<FieldBool>("MuttonItemSkinUnlocked");
				}
				return m_muttonItemSkinUnlocked.Value;
			}
			set {
				if (MuttonItemSkinUnlocked != value) {
					m_muttonItemSkinUnlocked.Value = value;
					Cyvatix.Core.SingletonGlobal<ProfilesManager>.Instance.SaveCurrentProfile();
				}
			}
		}

		/// <summary>
		/// The caches belong to the component, not to the class. Two ProfileAssistant objects alive
		/// at once would each fetch and hold their own reference on their own first read.
		/// </summary>
		public bool PenguinsItemSkinUnlocked {
			get {
				if (m_penguinsItemSkinUnlocked == null) {
					m_penguinsItemSkinUnlocked = CurrentProfile.GetField<FieldBool>("PenguinsItemSkinUnlocked");
				}
				return m_penguinsItemSkinUnlocked.Value;
			}
			set {
				if (PenguinsItemSkinUnlocked != value) {
					m_penguinsItemSkinUnlocked.Value = value;
					Cyvatix.Core.SingletonGlobal<ProfilesManager>.Instance.SaveCurrentProfile();
				}
			}
		}

		/// <summary>
		/// Despite the shared word, this flag is not tied to the Barbell1 to Barbell3 flags in
		/// code. It has its own key, "TorBarbellItemSkinUnlocked", and its own cache.
		/// </summary>
		public bool TorBarbellItemSkinUnlocked {
			get {
				if (m_torBarbellItemSkinUnlocked == null) {
					m_torBarbellItemSkinUnlocked = CurrentProfile.GetField<FieldBool>("TorBarbellItemSkinUnlocked");
				}
				return m_torBarbellItemSkinUnlocked.Value;
			}
			set {
				if (TorBarbellItemSkinUnlocked != value) {
					m_torBarbellItemSkinUnlocked.Value = value;
					Cyvatix.Core.SingletonGlobal<ProfilesManager>.Instance.SaveCurrentProfile();
				}
			}
		}

		public bool LamaItemSkinUnlocked {
			get {
				if (m_lamaItemSkinUnlocked == null) {
					m_lamaItemSkinUnlocked = CurrentProfile.GetField<FieldBool>("LamaItemSkinUnlocked");
				}
				return m_lamaItemSkinUnlocked.Value;
			}
			set {
				if (LamaItemSkinUnlocked != value) {
					m_lamaItemSkinUnlocked.Value = value;
					Cyvatix.Core.SingletonGlobal<ProfilesManager>.Instance.SaveCurrentProfile();
				}
			}
		}

		public bool GiftsItemSkinUnlocked {
			get {
				if (m_giftsItemSkinUnlocked == null) {
					m_giftsItemSkinUnlocked = CurrentProfile.GetField<FieldBool>("GiftsItemSkinUnlocked");
				}
				return m_giftsItemSkinUnlocked.Value;
			}
			set {
				if (GiftsItemSkinUnlocked != value) {
					m_giftsItemSkinUnlocked.Value = value;
					Cyvatix.Core.SingletonGlobal<ProfilesManager>.Instance.SaveCurrentProfile();
				}
			}
		}

		public bool CatsItemSkinUnlocked {
			get {
				if (m_catsItemSkinUnlocked == null) {
					m_catsItemSkinUnlocked = CurrentProfile.GetField<FieldBool>("CatsItemSkinUnlocked");
				}
				return m_catsItemSkinUnlocked.Value;
			}
			set {
				if (CatsItemSkinUnlocked != value) {
					m_catsItemSkinUnlocked.Value = value;
					Cyvatix.Core.SingletonGlobal<ProfilesManager>.Instance.SaveCurrentProfile();
				}
			}
		}
		
		/// <summary>
		/// The manager is looked up again on every changing set rather than being cached, so the
		/// save goes through whatever ProfilesManager instance exists at that moment. The field
		/// written just before still comes from the earlier lookup.
		/// </summary>
		public bool BoatItemSkinUnlocked {
			get {
				if (m_boatItemSkinUnlocked == null) {
					m_boatItemSkinUnlocked = CurrentProfile.GetField<FieldBool>("BoatItemSkinUnlocked");
				}
				return m_boatItemSkinUnlocked.Value;
			}
			set {
				if (BoatItemSkinUnlocked != value) {
					m_boatItemSkinUnlocked.Value = value;
					Cyvatix.Core.SingletonGlobal<ProfilesManager>.Instance.SaveCurrentProfile();
				}
			}
		}

		public bool AnchorItemSkinUnlocked {
			get {
				if (m_anchorItemSkinUnlocked == null) {
					m_anchorItemSkinUnlocked = CurrentProfile.GetField<FieldBool>("AnchorItemSkinUnlocked");
				}
				return m_anchorItemSkinUnlocked.Value;
			}
			set {
				if (AnchorItemSkinUnlocked != value) {
					m_anchorItemSkinUnlocked.Value = value;
					Cyvatix.Core.SingletonGlobal<ProfilesManager>.Instance.SaveCurrentProfile();
				}
			}
		}

		public bool PomponsItemSkinUnlocked {
			get {
				if (m_pomponsItemSkinUnlocked == null) {
					m_pomponsItemSkinUnlocked = CurrentProfile.GetField<FieldBool>("PomponsItemSkinUnlocked");
				}
				return m_pomponsItemSkinUnlocked.Value;
			}
			set {
				if (PomponsItemSkinUnlocked != value) {
					m_pomponsItemSkinUnlocked.Value = value;
					Cyvatix.Core.SingletonGlobal<ProfilesManager>.Instance.SaveCurrentProfile();
				}
			}
		}

		public bool CarItemSkinUnlocked {
			get {
				if (m_carItemSkinUnlocked == null) {
					m_carItemSkinUnlocked = CurrentProfile.GetField<FieldBool>("CarItemSkinUnlocked");
				}
				return m_carItemSkinUnlocked.Value;
			}
			set {
				if (CarItemSkinUnlocked != value) {
					m_carItemSkinUnlocked.Value = value;
					Cyvatix.Core.SingletonGlobal<ProfilesManager>.Instance.SaveCurrentProfile();
				}
			}
		}

		public bool DolphinItemSkinUnlocked {
			get {
				if (m_dolphinItemSkinUnlocked == null) {
					m_dolphinItemSkinUnlocked = CurrentProfile.GetField<FieldBool>("DolphinItemSkinUnlocked");
				}
				return m_dolphinItemSkinUnlocked.Value;
			}
			set {
				if (DolphinItemSkinUnlocked != value) {
					m_dolphinItemSkinUnlocked.Value = value;
					Cyvatix.Core.SingletonGlobal<ProfilesManager>.Instance.SaveCurrentProfile();
				}
			}
		}

		public bool IceItemSkinUnlocked {
			get {
				if (m_iceItemSkinUnlocked == null) {
					m_iceItemSkinUnlocked = CurrentProfile.GetField<FieldBool>("IceItemSkinUnlocked");
				}
				return m_iceItemSkinUnlocked.Value;
			}
			set {
				if (IceItemSkinUnlocked != value) {
					m_iceItemSkinUnlocked.Value = value;
					Cyvatix.Core.SingletonGlobal<ProfilesManager>.Instance.SaveCurrentProfile();
				}
			}
		}

		/// <summary>
		/// The cache field is spelled m_ufoItemSkinUnlocked while the property and key use "UFO".
		/// Only the key literal affects which profile entry is used.
		/// </summary>
		public bool UFOItemSkinUnlocked {
			get {
				if (m_ufoItemSkinUnlocked == null) {
					m_ufoItemSkinUnlocked = CurrentProfile.GetField<FieldBool>("UFOItemSkinUnlocked");
				}
				return m_ufoItemSkinUnlocked.Value;
			}
			set {
				if (UFOItemSkinUnlocked != value) {
					m_ufoItemSkinUnlocked.Value = value;
					Cyvatix.Core.SingletonGlobal<ProfilesManager>.Instance.SaveCurrentProfile();
				}
			}
		}

		/// <summary>
		/// Last item flag. No list or array in this class enumerates the flags, so a new item skin
		/// needs only its own cache field and a property built on this pattern.
		/// </summary>
		public bool PlanetItemSkinUnlocked {
			get {
				if (m_planetItemSkinUnlocked == null) {
					m_planetItemSkinUnlocked = CurrentProfile.GetField<FieldBool>("PlanetItemSkinUnlocked");
				}
				return m_planetItemSkinUnlocked.Value;
			}
			set {
				if (PlanetItemSkinUnlocked != value) {
					m_planetItemSkinUnlocked.Value = value;
					Cyvatix.Core.SingletonGlobal<ProfilesManager>.Instance.SaveCurrentProfile();
				}
			}
		}

		#endregion

		#region CharacterSkins

		/// <summary>
		/// The character-skin index is stored under "CurrentSkinIndex". Like the item index, it is
		/// stored and saved without any range check, so a value such as 99 is kept even if fewer
		/// character skins exist.
		/// </summary>
		public int CurrentCharacterSkinIndex {
			get {
				if (m_currentCharacterSkinIndex == null) {
					m_currentCharacterSkinIndex = CurrentProfile.GetField<FieldInt>("CurrentSkinIndex");
				}
				return m_currentCharacterSkinIndex.Value;
			}
			set {
				if (CurrentCharacterSkinIndex != value) {
					m_currentCharacterSkinIndex.Value = value;
					Cyvatix.Core.SingletonGlobal<ProfilesManager>.Instance.SaveCurrentProfile();
				}
			}
		}

		/// <summary>
		/// The first character flag whose key drops the word Character: the property
		/// CharacterSkinUnlocked maps to the entry "BeetlejuiceSkinUnlocked". A lookup under the
		/// longer name would be a different key.
		/// </summary>
		public bool BeetlejuiceCharacterSkinUnlocked {
			get {
				if (m_beetlejuiceCharacterSkinUnlocked == null) {
					m_beetlejuiceCharacterSkinUnlocked = CurrentProfile.GetField<FieldBool>("BeetlejuiceSkinUnlocked");
				}
				return m_beetlejuiceCharacterSkinUnlocked.Value;
			}
			set {
				if (BeetlejuiceCharacterSkinUnlocked != value) {
					m_beetlejuiceCharacterSkinUnlocked.Value = value;
					Cyvatix.Core.SingletonGlobal<ProfilesManager>.Instance.SaveCurrentProfile();
				}
			}
		}

		/// <summary>
		/// Key "ClownSkinUnlocked". The cache and property names carry "Character", but the stored
		/// entry's name does not.
		/// </summary>
		public bool ClownCharacterSkinUnlocked {
			get {
				if (m_clownCharacterSkinUnlocked == null) {
					m_clownCharacterSkinUnlocked = CurrentProfile.GetField<FieldBool>("ClownSkinUnlocked");
				}
				return m_clownCharacterSkinUnlocked.Value;
			}
			set {
				if (ClownCharacterSkinUnlocked != value) {
					m_clownCharacterSkinUnlocked.Value = value;
					Cyvatix.Core.SingletonGlobal<ProfilesManager>.Instance.SaveCurrentProfile();
				}
			}
		}

		public bool DevilCharacterSkinUnlocked {
			get {
				if (m_devilCharacterSkinUnlocked == null) {
					m_devilCharacterSkinUnlocked = CurrentProfile.GetField<FieldBool>("DevilSkinUnlocked");
				}
				return m_devilCharacterSkinUnlocked.Value;
			}
			set {
				if (DevilCharacterSkinUnlocked != value) {
					m_devilCharacterSkinUnlocked.Value = value;
					Cyvatix.Core.SingletonGlobal<ProfilesManager>.Instance.SaveCurrentProfile();
				}
			}
		}

		public bool DraculaCharacterSkinUnlocked {
			get {
				if (m_draculaCharacterSkinUnlocked == null) {
					m_draculaCharacterSkinUnlocked = CurrentProfile.GetField<FieldBool>("DraculaSkinUnlocked");
				}
				return m_draculaCharacterSkinUnlocked.Value;
			}
			set {
				if (DraculaCharacterSkinUnlocked != value) {
					m_draculaCharacterSkinUnlocked.Value = value;
					Cyvatix.Core.SingletonGlobal<ProfilesManager>.Instance.SaveCurrentProfile();
				}
			}
		}

		public bool ExecutionerCharacterSkinUnlocked {
			get {
				if (m_executionerCharacterSkinUnlocked == null) {
					m_executionerCharacterSkinUnlocked = CurrentProfile.GetField<FieldBool>("ExecutionerSkinUnlocked");
				}
				return m_executionerCharacterSkinUnlocked.Value;
			}
			set {
				if (ExecutionerCharacterSkinUnlocked != value) {
					m_executionerCharacterSkinUnlocked.Value = value;
					Cyvatix.Core.SingletonGlobal<ProfilesManager>.Instance.SaveCurrentProfile();
				}
			}
		}

		public bool FrankensteinCharacterSkinUnlocked {
			get {
				if (m_frankensteinCharacterSkinUnlocked == null) {
					m_frankensteinCharacterSkinUnlocked = CurrentProfile.GetField<FieldBool>("FrankensteinSkinUnlocked");
				}
				return m_frankensteinCharacterSkinUnlocked.Value;
			}
			set {
				if (FrankensteinCharacterSkinUnlocked != value) {
					m_frankensteinCharacterSkinUnlocked.Value = value;
					Cyvatix.Core.SingletonGlobal<ProfilesManager>.Instance.SaveCurrentProfile();
				}
			}
		}

		public bool FreddyCharacterSkinUnlocked {
			get {
				if (m_freddyCharacterSkinUnlocked == null) {
					m_freddyCharacterSkinUnlocked = CurrentProfile.GetField<FieldBool>("FreddySkinUnlocked");
				}
				return m_freddyCharacterSkinUnlocked.Value;
			}
			set {
				if (FreddyCharacterSkinUnlocked != value) {
					m_freddyCharacterSkinUnlocked.Value = value;
					Cyvatix.Core.SingletonGlobal<ProfilesManager>.Instance.SaveCurrentProfile();
				}
			}
		}

		public bool GhostCharacterSkinUnlocked {
			get {
				if (m_ghostCharacterSkinUnlocked == null) {
					m_ghostCharacterSkinUnlocked = CurrentProfile.GetField<FieldBool>("GhostSkinUnlocked");
				}
				return m_ghostCharacterSkinUnlocked.Value;
			}
			set {
				if (GhostCharacterSkinUnlocked != value) {
					m_ghostCharacterSkinUnlocked.Value = value;
					Cyvatix.Core.SingletonGlobal<ProfilesManager>.Instance.SaveCurrentProfile();
				}
			}
		}

		/// <summary>
		/// This flag's key is "JackSkinUnlocked". It is a separate entry from any other flag whose
		/// name begins with Jack, and setting one never changes another.
		/// </summary>
		public bool JackCharacterSkinUnlocked {
			get {
				if (m_jackCharacterSkinUnlocked == null) {
					m_jackCharacterSkinUnlocked = CurrentProfile.GetField<FieldBool>("JackSkinUnlocked");
				}
				return m_jackCharacterSkinUnlocked.Value;
			}
			set {
				if (JackCharacterSkinUnlocked != value) {
					m_jackCharacterSkinUnlocked.Value = value;
					Cyvatix.Core.SingletonGlobal<ProfilesManager>.Instance.SaveCurrentProfile();
				}
			}
		}

		public bool JapanGirlCharacterSkinUnlocked {
			get {
				if (m_japanGirlCharacterSkinUnlocked == null) {
					m_japanGirlCharacterSkinUnlocked = CurrentProfile.GetField<FieldBool>("JapanGirlSkinUnlocked");
				}
				return m_japanGirlCharacterSkinUnlocked.Value;
			}
			set {
				if (JapanGirlCharacterSkinUnlocked != value) {
					m_japanGirlCharacterSkinUnlocked.Value = value;
					Cyvatix.Core.SingletonGlobal<ProfilesManager>.Instance.SaveCurrentProfile();
				}
			}
		}

		public bool JasonCharacterSkinUnlocked {
			get {
				if (m_jasonCharacterSkinUnlocked == null) {
					m_jasonCharacterSkinUnlocked = CurrentProfile.GetField<FieldBool>("JasonSkinUnlocked");
				}
				return m_jasonCharacterSkinUnlocked.Value;
			}
			set {
				if (JasonCharacterSkinUnlocked != value) {
					m_jasonCharacterSkinUnlocked.Value = value;
					Cyvatix.Core.SingletonGlobal<ProfilesManager>.Instance.SaveCurrentProfile();
				}
			}
		}

		public bool KittyCharacterSkinUnlocked {
			get {
				if (m_kittyCharacterSkinUnlocked == null) {
					m_kittyCharacterSkinUnlocked = CurrentProfile.GetField<FieldBool>("KittySkinUnlocked");
				}
				return m_kittyCharacterSkinUnlocked.Value;
			}
			set {
				if (KittyCharacterSkinUnlocked != value) {
					m_kittyCharacterSkinUnlocked.Value = value;
					Cyvatix.Core.SingletonGlobal<ProfilesManager>.Instance.SaveCurrentProfile();
				}
			}
		}

		public bool LectorCharacterSkinUnlocked {
			get {
				if (m_lectorCharacterSkinUnlocked == null) {
					m_lectorCharacterSkinUnlocked = CurrentProfile.GetField<FieldBool>("LectorSkinUnlocked");
				}
				return m_lectorCharacterSkinUnlocked.Value;
			}
			set {
				if (LectorCharacterSkinUnlocked != value) {
					m_lectorCharacterSkinUnlocked.Value = value;
					Cyvatix.Core.SingletonGlobal<ProfilesManager>.Instance.SaveCurrentProfile();
				}
			}
		}

		public bool MexicoCharacterSkinUnlocked {
			get {
				if (m_mexicoCharacterSkinUnlocked == null) {
					m_mexicoCharacterSkinUnlocked = CurrentProfile.GetField<FieldBool>("MexicoSkinUnlocked");
				}
				return m_mexicoCharacterSkinUnlocked.Value;
			}
			set {
				if (MexicoCharacterSkinUnlocked != value) {
					m_mexicoCharacterSkinUnlocked.Value = value;
					Cyvatix.Core.SingletonGlobal<ProfilesManager>.Instance.SaveCurrentProfile();
				}
			}
		}

		public bool PoorCharacterSkinUnlocked {
			get {
				if (m_poorCharacterSkinUnlocked == null) {
					m_poorCharacterSkinUnlocked = CurrentProfile.GetField<FieldBool>("PoorSkinUnlocked");
				}
				return m_poorCharacterSkinUnlocked.Value;
			}
			set {
				if (PoorCharacterSkinUnlocked != value) {
					m_poorCharacterSkinUnlocked.Value = value;
					Cyvatix.Core.SingletonGlobal<ProfilesManager>.Instance.SaveCurrentProfile();
				}
			}
		}

		public bool ScarecrowCharacterSkinUnlocked {
			get {
				if (m_scarecrowCharacterSkinUnlocked == null) {
					m_scarecrowCharacterSkinUnlocked = CurrentProfile.GetField<FieldBool>("ScarecrowSkinUnlocked");
				}
				return m_scarecrowCharacterSkinUnlocked.Value;
			}
			set {
				if (ScarecrowCharacterSkinUnlocked != value) {
					m_scarecrowCharacterSkinUnlocked.Value = value;
					Cyvatix.Core.SingletonGlobal<ProfilesManager>.Instance.SaveCurrentProfile();
				}
			}
		}

		public bool ScreamCharacterSkinUnlocked {
			get {
				if (m_screamCharacterSkinUnlocked == null) {
					m_screamCharacterSkinUnlocked = CurrentProfile.GetField<FieldBool>("ScreamSkinUnlocked");
				}
				return m_screamCharacterSkinUnlocked.Value;
			}
			set {
				if (ScreamCharacterSkinUnlocked != value) {
					m_screamCharacterSkinUnlocked.Value = value;
					Cyvatix.Core.SingletonGlobal<ProfilesManager>.Instance.SaveCurrentProfile();
				}
			}
		}

		public bool SkeletonCharacterSkinUnlocked {
			get {
				if (m_skeletonCharacterSkinUnlocked == null) {
					m_skeletonCharacterSkinUnlocked = CurrentProfile.GetField<FieldBool>("SkeletonSkinUnlocked");
				}
				return m_skeletonCharacterSkinUnlocked.Value;
			}
			set {
				if (SkeletonCharacterSkinUnlocked != value) {
					m_skeletonCharacterSkinUnlocked.Value = value;
					Cyvatix.Core.SingletonGlobal<ProfilesManager>.Instance.SaveCurrentProfile();
				}
			}
		}

		public bool WitchCharacterSkinUnlocked {
			get {
				if (m_witchCharacterSkinUnlocked == null) {
					m_witchCharacterSkinUnlocked = CurrentProfile.GetField<FieldBool>("WitchSkinUnlocked");
				}
				return m_witchCharacterSkinUnlocked.Value;
			}
			set {
				if (WitchCharacterSkinUnlocked != value) {
					m_witchCharacterSkinUnlocked.Value = value;
					Cyvatix.Core.SingletonGlobal<ProfilesManager>.Instance.SaveCurrentProfile();
				}
			}
		}

		/// <summary>
		/// Last flag of the short-key group. Its key, "ZombieSkinUnlocked", follows the same naming
		/// as the 19 flags before it.
		/// </summary>
		public bool ZombieCharacterSkinUnlocked {
			get {
				if (m_zombieCharacterSkinUnlocked == null) {
					m_zombieCharacterSkinUnlocked = CurrentProfile.GetField<FieldBool>("ZombieSkinUnlocked");
				}
				return m_zombieCharacterSkinUnlocked.Value;
			}
			set {
				if (ZombieCharacterSkinUnlocked != value) {
					m_zombieCharacterSkinUnlocked.Value = value;
					Cyvatix.Core.SingletonGlobal<ProfilesManager>.Instance.SaveCurrentProfile();
				}
			}
		}

		/// <summary>
		/// First flag whose key keeps the full property name, "BabaYagaCharacterSkinUnlocked". All
		/// flags after it in this region use the same style.
		/// </summary>
		public bool BabaYagaCharacterSkinUnlocked {
			get {
				if (m_babaYagaCharacterSkinUnlocked == null) {
					m_babaYagaCharacterSkinUnlocked = CurrentProfile.GetField<FieldBool>("BabaYagaCharacterSkinUnlocked");
				}
				return m_babaYagaCharacterSkinUnlocked.Value;
			}
			set {
				if (BabaYagaCharacterSkinUnlocked != value) {
					m_babaYagaCharacterSkinUnlocked.Value = value;
					Cyvatix.Core.SingletonGlobal<ProfilesManager>.Instance.SaveCurrentProfile();
				}
			}
		}

		public bool BearCharacterSkinUnlocked {
			get {
				if (m_bearCharacterSkinUnlocked == null) {
					m_bearCharacterSkinUnlocked = CurrentProfile.GetField<FieldBool>("BearCharacterSkinUnlocked");
				}
				return m_bearCharacterSkinUnlocked.Value;
			}
			set {
				if (BearCharacterSkinUnlocked != value) {
					m_bearCharacterSkinUnlocked.Value = value;
					Cyvatix.Core.SingletonGlobal<ProfilesManager>.Instance.SaveCurrentProfile();
				}
			}
		}

		public bool ChineseCharacterSkinUnlocked {
			get {
				if (m_chineseCharacterSkinUnlocked == null) {
					m_chineseCharacterSkinUnlocked = CurrentProfile.GetField<FieldBool>("ChineseCharacterSkinUnlocked");
				}
				return m_chineseCharacterSkinUnlocked.Value;
			}
			set {
				if (ChineseCharacterSkinUnlocked != value) {
					m_chineseCharacterSkinUnlocked.Value = value;
					Cyvatix.Core.SingletonGlobal<ProfilesManager>.Instance.SaveCurrentProfile();
				}
			}
		}

		/// <summary>
		/// The three Christmas flags have separate keys and caches. Unlocking one through its
		/// setter leaves the other two as they are and triggers only one save.
		/// </summary>
		public bool ChristmasAngelCharacterSkinUnlocked {
			get {
				if (m_christmasAngelCharacterSkinUnlocked == null) {
					m_christmasAngelCharacterSkinUnlocked = CurrentProfile.GetField<FieldBool>("ChristmasAngelCharacterSkinUnlocked");
				}
				return m_christmasAngelCharacterSkinUnlocked.Value;
			}
			set {
				if (ChristmasAngelCharacterSkinUnlocked != value) {
					m_christmasAngelCharacterSkinUnlocked.Value = value;
					Cyvatix.Core.SingletonGlobal<ProfilesManager>.Instance.SaveCurrentProfile();
				}
			}
		}

		public bool ChristmasElfCharacterSkinUnlocked {
			get {
				if (m_christmasElfCharacterSkinUnlocked == null) {
					m_christmasElfCharacterSkinUnlocked = CurrentProfile.GetField<FieldBool>("ChristmasElfCharacterSkinUnlocked");
				}
				return m_christmasElfCharacterSkinUnlocked.Value;
			}
			set {
				if (ChristmasElfCharacterSkinUnlocked != value) {
					m_christmasElfCharacterSkinUnlocked.Value = value;
					Cyvatix.Core.SingletonGlobal<ProfilesManager>.Instance.SaveCurrentProfile();
				}
			}
		}

		public bool ChristmasTreeCharacterSkinUnlocked {
			get {
				if (m_christmasTreeCharacterSkinUnlocked == null) {
					m_christmasTreeCharacterSkinUnlocked = CurrentProfile.GetField<FieldBool>("ChristmasTreeCharacterSkinUnlocked");
				}
				return m_christmasTreeCharacterSkinUnlocked.Value;
			}
			set {
				if (ChristmasTreeCharacterSkinUnlocked != value) {
					m_christmasTreeCharacterSkinUnlocked.Value = value;
					Cyvatix.Core.SingletonGlobal<ProfilesManager>.Instance.SaveCurrentProfile();
				}
			}
		}

		public bool CowboyCharacterSkinUnlocked {
			get {
				if (m_cowboyCharacterSkinUnlocked == null) {
					m_cowboyCharacterSkinUnlocked = CurrentProfile.GetField<FieldBool>("CowboyCharacterSkinUnlocked");
				}
				return m_cowboyCharacterSkinUnlocked.Value;
			}
			set {
				if (CowboyCharacterSkinUnlocked != value) {
					m_cowboyCharacterSkinUnlocked.Value = value;
					Cyvatix.Core.SingletonGlobal<ProfilesManager>.Instance.SaveCurrentProfile();
				}
			}
		}

		public bool DeerCharacterSkinUnlocked {
			get {
				if (m_deerCharacterSkinUnlocked == null) {
					m_deerCharacterSkinUnlocked = CurrentProfile.GetField<FieldBool>("DeerCharacterSkinUnlocked");
				}
				return m_deerCharacterSkinUnlocked.Value;
			}
			set {
				if (DeerCharacterSkinUnlocked != value) {
					m_deerCharacterSkinUnlocked.Value = value;
					Cyvatix.Core.SingletonGlobal<ProfilesManager>.Instance.SaveCurrentProfile();
				}
			}
		}

		public bool FairyWinxCharacterSkinUnlocked {
			get {
				if (m_fairyWinxCharacterSkinUnlocked == null) {
					m_fairyWinxCharacterSkinUnlocked = CurrentProfile.GetField<FieldBool>("FairyWinxCharacterSkinUnlocked");
				}
				return m_fairyWinxCharacterSkinUnlocked.Value;
			}
			set {
				if (FairyWinxCharacterSkinUnlocked != value) {
					m_fairyWinxCharacterSkinUnlocked.Value = value;
					Cyvatix.Core.SingletonGlobal<ProfilesManager>.Instance.SaveCurrentProfile();
				}
			}
		}

		/// <summary>
		/// Stored under "FatherFrostCharacterSkinUnlocked", separately from the SantaClaus flag.
		/// The two are unrelated in this class, even though either could be set on its own.
		/// </summary>
		public bool FatherFrostCharacterSkinUnlocked {
			get {
				if (m_fatherFrostCharacterSkinUnlocked == null) {
					m_fatherFrostCharacterSkinUnlocked = CurrentProfile.GetField<FieldBool>("FatherFrostCharacterSkinUnlocked");
				}
				return m_fatherFrostCharacterSkinUnlocked.Value;
			}
			set {
				if (FatherFrostCharacterSkinUnlocked != value) {
					m_fatherFrostCharacterSkinUnlocked.Value = value;
					Cyvatix.Core.SingletonGlobal<ProfilesManager>.Instance.SaveCurrentProfile();
				}
			}
		}

		public bool FinnTheHumanCharacterSkinUnlocked {
			get {
				if (m_finnTheHumanCharacterSkinUnlocked == null) {
					m_finnTheHumanCharacterSkinUnlocked = CurrentProfile.GetField<FieldBool>("FinnTheHumanCharacterSkinUnlocked");
				}
				return m_finnTheHumanCharacterSkinUnlocked.Value;
			}
			set {
				if (FinnTheHumanCharacterSkinUnlocked != value) {
					m_finnTheHumanCharacterSkinUnlocked.Value = value;
					Cyvatix.Core.SingletonGlobal<ProfilesManager>.Instance.SaveCurrentProfile();
				}
			}
		}

		public bool FoxCharacterSkinUnlocked {
			get {
				if (m_foxCharacterSkinUnlocked == null) {
					m_foxCharacterSkinUnlocked = CurrentProfile.GetField<FieldBool>("FoxCharacterSkinUnlocked");
				}
				return m_foxCharacterSkinUnlocked.Value;
			}
			set {
				if (FoxCharacterSkinUnlocked != value) {
					m_foxCharacterSkinUnlocked.Value = value;
					Cyvatix.Core.SingletonGlobal<ProfilesManager>.Instance.SaveCurrentProfile();
				}
			}
		}

		public bool GnomeCharacterSkinUnlocked {
			get {
				if (m_gnomeCharacterSkinUnlocked == null) {
					m_gnomeCharacterSkinUnlocked = CurrentProfile.GetField<FieldBool>("GnomeCharacterSkinUnlocked");
				}
				return m_gnomeCharacterSkinUnlocked.Value;
			}
			set {
				if (GnomeCharacterSkinUnlocked != value) {
					m_gnomeCharacterSkinUnlocked.Value = value;
					Cyvatix.Core.SingletonGlobal<ProfilesManager>.Instance.SaveCurrentProfile();
				}
			}
		}

		public bool JackSparrowCharacterSkinUnlocked {
			get {
				if (m_jackSparrowCharacterSkinUnlocked == null) {
					m_jackSparrowCharacterSkinUnlocked = CurrentProfile.GetField<FieldBool>("JackSparrowCharacterSkinUnlocked");
				}
				return m_jackSparrowCharacterSkinUnlocked.Value;
			}
			set {
				if (JackSparrowCharacterSkinUnlocked != value) {
					m_jackSparrowCharacterSkinUnlocked.Value = value;
					Cyvatix.Core.SingletonGlobal<ProfilesManager>.Instance.SaveCurrentProfile();
				}
			}
		}

		public bool KungFuPandaCharacterSkinUnlocked {
			get {
				if (m_kungFuPandaCharacterSkinUnlocked == null) {
					m_kungFuPandaCharacterSkinUnlocked = CurrentProfile.GetField<FieldBool>("KungFuPandaCharacterSkinUnlocked");
				}
				return m_kungFuPandaCharacterSkinUnlocked.Value;
			}
			set {
				if (KungFuPandaCharacterSkinUnlocked != value) {
					m_kungFuPandaCharacterSkinUnlocked.Value = value;
					Cyvatix.Core.SingletonGlobal<ProfilesManager>.Instance.SaveCurrentProfile();
				}
			}
		}

		public bool MinionCharacterSkinUnlocked {
			get {
				if (m_minionCharacterSkinUnlocked == null) {
					m_minionCharacterSkinUnlocked = CurrentProfile.GetField<FieldBool>("MinionCharacterSkinUnlocked");
				}
				return m_minionCharacterSkinUnlocked.Value;
			}
			set {
				if (MinionCharacterSkinUnlocked != value) {
					m_minionCharacterSkinUnlocked.Value = value;
					Cyvatix.Core.SingletonGlobal<ProfilesManager>.Instance.SaveCurrentProfile();
				}
			}
		}

		public bool MonkeyCharacterSkinUnlocked {
			get {
				if (m_monkeyCharacterSkinUnlocked == null) {
					m_monkeyCharacterSkinUnlocked = CurrentProfile.GetField<FieldBool>("MonkeyCharacterSkinUnlocked");
				}
				return m_monkeyCharacterSkinUnlocked.Value;
			}
			set {
				if (MonkeyCharacterSkinUnlocked != value) {
					m_monkeyCharacterSkinUnlocked.Value = value;
					Cyvatix.Core.SingletonGlobal<ProfilesManager>.Instance.SaveCurrentProfile();
				}
			}
		}

		public bool MusketeerCharacterSkinUnlocked {
			get {
				if (m_musketeerCharacterSkinUnlocked == null) {
					m_musketeerCharacterSkinUnlocked = CurrentProfile.GetField<FieldBool>("MusketeerCharacterSkinUnlocked");
				}
				return m_musketeerCharacterSkinUnlocked.Value;
			}
			set {
				if (MusketeerCharacterSkinUnlocked != value) {
					m_musketeerCharacterSkinUnlocked.Value = value;
					Cyvatix.Core.SingletonGlobal<ProfilesManager>.Instance.SaveCurrentProfile();
				}
			}
		}

		public bool NarutoCharacterSkinUnlocked {
			get {
				if (m_narutoCharacterSkinUnlocked == null) {
					m_narutoCharacterSkinUnlocked = CurrentProfile.GetField<FieldBool>("NarutoCharacterSkinUnlocked");
				}
				return m_narutoCharacterSkinUnlocked.Value;
			}
			set {
				if (NarutoCharacterSkinUnlocked != value) {
					m_narutoCharacterSkinUnlocked.Value = value;
					Cyvatix.Core.SingletonGlobal<ProfilesManager>.Instance.SaveCurrentProfile();
				}
			}
		}

		public bool NinjaTurtleCharacterSkinUnlocked {
			get {
				if (m_ninjaTurtleCharacterSkinUnlocked == null) {
					m_ninjaTurtleCharacterSkinUnlocked = CurrentProfile.GetField<FieldBool>("NinjaTurtleCharacterSkinUnlocked");
				}
				return m_ninjaTurtleCharacterSkinUnlocked.Value;
			}
			set {
				if (NinjaTurtleCharacterSkinUnlocked != value) {
					m_ninjaTurtleCharacterSkinUnlocked.Value = value;
					Cyvatix.Core.SingletonGlobal<ProfilesManager>.Instance.SaveCurrentProfile();
				}
			}
		}

		public bool RabbitCharacterSkinUnlocked {
			get {
				if (m_rabbitCharacterSkinUnlocked == null) {
					m_rabbitCharacterSkinUnlocked = CurrentProfile.GetField<FieldBool>("RabbitCharacterSkinUnlocked");
				}
				return m_rabbitCharacterSkinUnlocked.Value;
			}
			set {
				if (RabbitCharacterSkinUnlocked != value) {
					m_rabbitCharacterSkinUnlocked.Value = value;
					Cyvatix.Core.SingletonGlobal<ProfilesManager>.Instance.SaveCurrentProfile();
				}
			}
		}

		public bool RobinHoodCharacterSkinUnlocked {
			get {
				if (m_robinHoodCharacterSkinUnlocked == null) {
					m_robinHoodCharacterSkinUnlocked = CurrentProfile.GetField<FieldBool>("RobinHoodCharacterSkinUnlocked");
				}
				return m_robinHoodCharacterSkinUnlocked.Value;
			}
			set {
				if (RobinHoodCharacterSkinUnlocked != value) {
					m_robinHoodCharacterSkinUnlocked.Value = value;
					Cyvatix.Core.SingletonGlobal<ProfilesManager>.Instance.SaveCurrentProfile();
				}
			}
		}

		public bool SailorMoonCharacterSkinUnlocked {
			get {
				if (m_sailorMoonCharacterSkinUnlocked == null) {
					m_sailorMoonCharacterSkinUnlocked = CurrentProfile.GetField<FieldBool>("SailorMoonCharacterSkinUnlocked");
				}
				return m_sailorMoonCharacterSkinUnlocked.Value;
			}
			set {
				if (SailorMoonCharacterSkinUnlocked != value) {
					m_sailorMoonCharacterSkinUnlocked.Value = value;
					Cyvatix.Core.SingletonGlobal<ProfilesManager>.Instance.SaveCurrentProfile();
				}
			}
		}

		public bool SantaClausCharacterSkinUnlocked {
			get {
				if (m_santaClausCharacterSkinUnlocked == null) {
					m_santaClausCharacterSkinUnlocked = CurrentProfile.GetField<FieldBool>("SantaClausCharacterSkinUnlocked");
				}
				return m_santaClausCharacterSkinUnlocked.Value;
			}
			set {
				if (SantaClausCharacterSkinUnlocked != value) {
					m_santaClausCharacterSkinUnlocked.Value = value;
					Cyvatix.Core.SingletonGlobal<ProfilesManager>.Instance.SaveCurrentProfile();
				}
			}
		}

		/// <summary>
		/// The four Snow flags differ by only a word in their names. When editing one, check that
		/// its getter, setter and key all still name the same skin, because a mixed copy still
		/// compiles.
		/// </summary>
		public bool SnowMaidenCharacterSkinUnlocked {
			get {
				if (m_snowMaidenCharacterSkinUnlocked == null) {
					m_snowMaidenCharacterSkinUnlocked = CurrentProfile.GetField<FieldBool>("SnowMaidenCharacterSkinUnlocked");
				}
				return m_snowMaidenCharacterSkinUnlocked.Value;
			}
			set {
				if (SnowMaidenCharacterSkinUnlocked != value) {
					m_snowMaidenCharacterSkinUnlocked.Value = value;
					Cyvatix.Core.SingletonGlobal<ProfilesManager>.Instance.SaveCurrentProfile();
				}
			}
		}

		public bool SnowWhiteCharacterSkinUnlocked {
			get {
				if (m_snowWhiteCharacterSkinUnlocked == null) {
					m_snowWhiteCharacterSkinUnlocked = CurrentProfile.GetField<FieldBool>("SnowWhiteCharacterSkinUnlocked");
				}
				return m_snowWhiteCharacterSkinUnlocked.Value;
			}
			set {
				if (SnowWhiteCharacterSkinUnlocked != value) {
					m_snowWhiteCharacterSkinUnlocked.Value = value;
					Cyvatix.Core.SingletonGlobal<ProfilesManager>.Instance.SaveCurrentProfile();
				}
			}
		}

		public bool SnowflakeCharacterSkinUnlocked {
			get {
				if (m_snowflakeCharacterSkinUnlocked == null) {
					m_snowflakeCharacterSkinUnlocked = CurrentProfile.GetField<FieldBool>("SnowflakeCharacterSkinUnlocked");
				}
				return m_snowflakeCharacterSkinUnlocked.Value;
			}
			set {
				if (SnowflakeCharacterSkinUnlocked != value) {
					m_snowflakeCharacterSkinUnlocked.Value = value;
					Cyvatix.Core.SingletonGlobal<ProfilesManager>.Instance.SaveCurrentProfile();
				}
			}
		}

		/// <summary>
		/// Key "SnowmanCharacterSkinUnlocked". It differs from the Snowflake key in the letters
		/// after "Snow", so a typo there binds the property to the wrong stored entry.
		/// </summary>
		public bool SnowmanCharacterSkinUnlocked {
			get {
				if (m_snowmanCharacterSkinUnlocked == null) {
					m_snowmanCharacterSkinUnlocked = CurrentProfile.GetField<FieldBool>("SnowmanCharacterSkinUnlocked");
				}
				return m_snowmanCharacterSkinUnlocked.Value;
			}
			set {
				if (SnowmanCharacterSkinUnlocked != value) {
					m_snowmanCharacterSkinUnlocked.Value = value;
					Cyvatix.Core.SingletonGlobal<ProfilesManager>.Instance.SaveCurrentProfile();
				}
			}
		}

		public bool SouthParkCharacterSkinUnlocked {
			get {
				if (m_southParkCharacterSkinUnlocked == null) {
					m_southParkCharacterSkinUnlocked = CurrentProfile.GetField<FieldBool>("SouthParkCharacterSkinUnlocked");
				}
				return m_southParkCharacterSkinUnlocked.Value;
			}
			set {
				if (SouthParkCharacterSkinUnlocked != value) {
					m_southParkCharacterSkinUnlocked.Value = value;
					Cyvatix.Core.SingletonGlobal<ProfilesManager>.Instance.SaveCurrentProfile();
				}
			}
		}

		public bool SpidermanCharacterSkinUnlocked {
			get {
				if (m_spidermanCharacterSkinUnlocked == null) {
					m_spidermanCharacterSkinUnlocked = CurrentProfile.GetField<FieldBool>("SpidermanCharacterSkinUnlocked");
				}
				return m_spidermanCharacterSkinUnlocked.Value;
			}
			set {
				if (SpidermanCharacterSkinUnlocked != value) {
					m_spidermanCharacterSkinUnlocked.Value = value;
					Cyvatix.Core.SingletonGlobal<ProfilesManager>.Instance.SaveCurrentProfile();
				}
			}
		}

		public bool SquirrelCharacterSkinUnlocked {
			get {
				if (m_squirrelCharacterSkinUnlocked == null) {
					m_squirrelCharacterSkinUnlocked = CurrentProfile.GetField<FieldBool>("SquirrelCharacterSkinUnlocked");
				}
				return m_squirrelCharacterSkinUnlocked.Value;
			}
			set {
				if (SquirrelCharacterSkinUnlocked != value) {
					m_squirrelCharacterSkinUnlocked.Value = value;
					Cyvatix.Core.SingletonGlobal<ProfilesManager>.Instance.SaveCurrentProfile();
				}
			}
		}

		public bool StormTrooperCharacterSkinUnlocked {
			get {
				if (m_stormTrooperCharacterSkinUnlocked == null) {
					m_stormTrooperCharacterSkinUnlocked = CurrentProfile.GetField<FieldBool>("StormTrooperCharacterSkinUnlocked");
				}
				return m_stormTrooperCharacterSkinUnlocked.Value;
			}
			set {
				if (StormTrooperCharacterSkinUnlocked != value) {
					m_stormTrooperCharacterSkinUnlocked.Value = value;
					Cyvatix.Core.SingletonGlobal<ProfilesManager>.Instance.SaveCurrentProfile();
				}
			}
		}

		public bool TeletubbyPoCharacterSkinUnlocked {
			get {
				if (m_teletubbyPoCharacterSkinUnlocked == null) {
					m_teletubbyPoCharacterSkinUnlocked = CurrentProfile.GetField<FieldBool>("TeletubbyPoCharacterSkinUnlocked");
				}
				return m_teletubbyPoCharacterSkinUnlocked.Value;
			}
			set {
				if (TeletubbyPoCharacterSkinUnlocked != value) {
					m_teletubbyPoCharacterSkinUnlocked.Value = value;
					Cyvatix.Core.SingletonGlobal<ProfilesManager>.Instance.SaveCurrentProfile();
				}
			}
		}

		public bool TransformerCharacterSkinUnlocked {
			get {
				if (m_transformerCharacterSkinUnlocked == null) {
					m_transformerCharacterSkinUnlocked = CurrentProfile.GetField<FieldBool>("TransformerCharacterSkinUnlocked");
				}
				return m_transformerCharacterSkinUnlocked.Value;
			}
			set {
				if (TransformerCharacterSkinUnlocked != value) {
					m_transformerCharacterSkinUnlocked.Value = value;
					Cyvatix.Core.SingletonGlobal<ProfilesManager>.Instance.SaveCurrentProfile();
				}
			}
		}

		/// <summary>
		/// Last character flag. As with the items, no collection in this class lists the character
		/// flags, so adding a skin means adding one cache field and one property like this.
		/// </summary>
		public bool UnicornCharacterSkinUnlocked {
			get {
				if (m_unicornCharacterSkinUnlocked == null) {
					m_unicornCharacterSkinUnlocked = CurrentProfile.GetField<FieldBool>("UnicornCharacterSkinUnlocked");
				}
				return m_unicornCharacterSkinUnlocked.Value;
			}
			set {
				if (UnicornCharacterSkinUnlocked != value) {
					m_unicornCharacterSkinUnlocked.Value = value;
					Cyvatix.Core.SingletonGlobal<ProfilesManager>.Instance.SaveCurrentProfile();
				}
			}
		}

		#endregion

		#region BackgroundSkins

		/// <summary>
		/// Selected background skin, kept as an int in the profile with no unlock flags and no
		/// range check. Assigning an index outside the available backgrounds is stored and saved
		/// unchanged.
		/// </summary>
		public int CurrentBackgroundSkinIndex {
			get {
				if (m_currentBackgroundSkinIndex == null) {
					// Looked up once under "CurrentBackgroundSkinIndex", on the first read or the
					// first set. After that, a profile switch in the manager does not affect this
					// cached field.
					m_currentBackgroundSkinIndex = CurrentProfile.GetField<FieldInt>("CurrentBackgroundSkinIndex");
				}
				return m_currentBackgroundSkinIndex.Value;
			}
			set {
				// The comparison reads through the getter so the cache is loaded before the write.
				// Setting 0 when the stored value is already 0 returns here without writing or
				// saving.
				if (CurrentBackgroundSkinIndex != value) {
					m_currentBackgroundSkinIndex.Value = value;
					// Saves immediately after the change, so a background change made just before
					// a scene or app change has already been handed to SaveCurrentProfile.
					Cyvatix.Core.SingletonGlobal<ProfilesManager>.Instance.SaveCurrentProfile();
				}
			}
		}

		#endregion

		#endregion
	}

	#endregion
}
