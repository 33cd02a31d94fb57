/*
 * Runs the main tap scene: it loads a persisted profile into wrapper properties, turns taps into
 * points with animation and particle feedback, and keeps a displayed leader name and score in step
 * with PlayFab. Each wrapper property reads its profile field or a default when the field is
 * missing, and writing it pushes the value to audio, ads or UI and saves the profile. Start
 * subscribes login events, loads the profile, may merge points from leftover *.prf files, and then
 * launches StartRoutine, which logs in and waits for connectivity before running cloud,
 * leaderboard, ad and billing sync. Panels are shown and hidden through lock counters that switch
 * raycast blocking on the main and shop panels.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using Cyvatix.Core;
using Cyvatix.Deprecated.Profiles;
using Cyvatix.Playfab;
using Cyvatix.AdMobWrapper;
using GoogleMobileAds.Api;
using Game.Assistants;
using Game.UI;
using Game.Skins;
using Parse;
using Analytics;
using PlayFab;
using PlayFab.ClientModels;

using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Bson;

public class GameplaySceneController:MonoBehaviour
{
	/// <summary>
	/// Assigned in Awake, so other scripts can reach the controller once its Awake has run.
	/// </summary>
	public static GameplaySceneController Instance { get;private set; }
	public static bool IsStoreOpened { get;set; }

	private bool IsNotFirstStart { get;set; }
	
	private GameObject MainPanel { get{ return m_mainPanel; } }
	[SerializeField]
	private Toggle m_soundsToggle;
	[SerializeField]
	private Toggle m_musicToggle;
	[SerializeField]
	private Button m_bonusPointsButton;
	[SerializeField]
	private Image m_loadingImage;
	[SerializeField]
	private GameObject m_mainPanel;
	
	private GameObject ShopPanel { get{ return m_shopPanel; } }
	[SerializeField]
	private GameObject m_shopPanel;

	private GameObject Tap { get{ return m_tap; } }
	[SerializeField]
	private GameObject m_tap;

	private GameObject BonusPointsPanel { get{ return m_bonusPointsPanel; } }
	[SerializeField]
	private GameObject m_bonusPointsPanel;

	private GameObject NoAdPanel { get{ return m_noAdPanel; } }
	[SerializeField]
	private GameObject m_noAdPanel;

	private GameObject NoPointsToUnlockCharacterSkinPanel { get{ return m_noPointsToUnlockCharacterSkinPanel; } }
	[SerializeField]
	private GameObject m_noPointsToUnlockCharacterSkinPanel;

	private GameObject NoPointsToUnlockItemSkinPanel { get{ return m_noPointsToUnlockItemSkinPanel; } }
	[SerializeField]
	private GameObject m_noPointsToUnlockItemSkinPanel;

	private GameObject LoadingPanel { get{ return m_loadingPanel; } }
	[SerializeField]
	private GameObject m_loadingPanel;

	/// <summary>
	/// Counter, not a flag: each LockMainPanel needs a matching UnlockMainPanel, and only a count
	/// of exactly zero lets raycasts reach the main panel again. Two overlapping locks need two
	/// unlocks.
	/// </summary>
	private int MainPanelLocks
	{
		get { return m_mainPanelLocks; }
		set
		{
			MainPanel.GetComponent<CanvasGroup>().blocksRaycasts = (value == 0);
			m_mainPanelLocks = value;
		}
	}

	private int m_mainPanelLocks;

	private int ShopPanelLocks
	{
		get { return m_shopPanelLocks; }
		set
		{
			ShopPanel.GetComponent<CanvasGroup>().blocksRaycasts = (value == 0);
			m_shopPanelLocks = value;
		}
	}

	private int m_shopPanelLocks;

	public VideoController VideoController { get;private set; }

	/// <summary>
	/// Reads as true while the profile field is missing. Writing always updates Audio, but it saves
	/// the profile only when the field exists.
	/// </summary>
	private bool SoundsValue
	{
		get { return ((m_profileSounds == null) ? true : m_profileSounds.Value); }
		set
		{
			Audio.Instance.Sounds = value;
			if (m_profileSounds != null)
			{
				m_profileSounds.Value = value;
				SingletonGlobal<ProfilesManager>.Instance.SaveCurrentProfile();
			}
		}
	}
	public bool MusicValue
	{
		get { return ((m_profileMusic == null) ? true : m_profileMusic.Value); }
		set
		{
			Audio.Instance.Music = value;
			if (value)
			{
				Audio.Instance.PlayMusic();
			}
			else
			{
				Audio.Instance.StopMusic();
			}
			if (m_profileMusic != null)
			{
				m_profileMusic.Value = value;
				SingletonGlobal<ProfilesManager>.Instance.SaveCurrentProfile();
			}
		}
	}

	private bool GameCenterValue
	{
		get { return ((m_profileGameCenter == null) ? false : m_profileGameCenter.Value); }
		set
		{
			if (m_profileGameCenter != null)
			{
				m_profileGameCenter.Value = value;
				SingletonGlobal<ProfilesManager>.Instance.SaveCurrentProfile();
			}
		}
	}
	/// <summary>
	/// Clearing this hides the "Default" banner at once. Setting it back to true does not show a
	/// banner here; StartRoutine shows it only when this is true at that point.
	/// </summary>
	public bool AdValue
	{
		get { return ((m_profileAd == null) ? true : m_profileAd.Value); }
		set
		{
			if (!value)
			{
				AdMobWrapper.Instance.HideBanner("Default");
			}
			if (m_profileAd != null)
			{
				m_profileAd.Value = value;
				SingletonGlobal<ProfilesManager>.Instance.SaveCurrentProfile();
			}
		}
	}
	public string UserNameValue
	{
		get { return ((m_profileUserName == null) ? "DefaulUser" : m_profileUserName.Value); }
		private set
		{
			if (m_profileUserName != null)
			{
				m_profileUserName.Value = value;
				SingletonGlobal<ProfilesManager>.Instance.SaveCurrentProfile();
			}
		}
	}

	public string LeaderNameValue
	{
		get { return ((m_profileLeaderName == null) ? "Качоси" : m_profileLeaderName.Value); }
		private set
		{
			if (m_profileLeaderName != null)
			{
				m_profileLeaderName.Value = value;
				SingletonGlobal<ProfilesManager>.Instance.SaveCurrentProfile();
			}
		}
	}

	public int UserPointsValue
	{
		// The profile keeps points in the form produced by XOR, so the getter converts back on
		// every read. The setter below converts again before storing.
		get { return ((m_profileUserPoints == null) ? XOR(0) : XOR(m_profileUserPoints.Value)); }
		set
		{
			if (m_textUserPoints != null)
			{
				m_textUserPoints.text = Convert.ToString(value);
			}

			// UserPointsValue still returns the old total here because the profile is written
			// further down. Effects therefore play only for increases made after the first tap,
			// and the milestone checks below run only when the old total is above zero.
			if (IsStarted && UserPointsValue < value)
			{
				SingletonLocal<GameplayParticles>.Instance.Play(GameplayParticles.EMITTER.PLUS_ONE);
				if (UserPointsValue > 0)
				{
					// For example, going from 1999 to 2000 plays the upgrade sound, both confetti
					// emitters and the flash, and shows the bonus button. Going from 99 to 100
					// plays only the progress effect, because 100 is not a multiple of 2000.
					if (value % 2000 == 0)
					{
						Audio.Instance.PlayUpgradeEffect();
						SingletonLocal<GameplayParticles>.Instance.Play(GameplayParticles.EMITTER.CONFETTI_01);
						SingletonLocal<GameplayParticles>.Instance.Play(GameplayParticles.EMITTER.CONFETTI_02);
						SingletonLocal<GameplayParticles>.Instance.Play(GameplayParticles.EMITTER.FLASH);
					}
					else if (value % 100 == 0)
					{
						Audio.Instance.PlayProgressEffect();
						SingletonLocal<GameplayParticles>.Instance.Play(GameplayParticles.EMITTER.NICHOCI);
					}
					if (value % 2000 == 0)
					{
						ShowBonusPointsButton();
					}
				}
			}
			
			// The label above is updated even when the field is missing, but the value is only
			// kept when the profile has the field.
			if (m_profileUserPoints != null)
			{
				m_profileUserPoints.Value = XOR(value);
				SingletonGlobal<ProfilesManager>.Instance.SaveCurrentProfile();
			}
		}
	}
	public int LeaderPointsValue
	{
		get { return ((m_profileLeaderPoints == null) ? 1000 : m_profileLeaderPoints.Value); }
		private set
		{
			if (m_profileLeaderPoints != null)
			{
				m_profileLeaderPoints.Value = value;
				SingletonGlobal<ProfilesManager>.Instance.SaveCurrentProfile();
			}
		}
	}
	#region UI

	[SerializeField]
	public Text m_textUserPoints;

	[SerializeField]
	public Text m_textLeaderName;

	[SerializeField]
	public Text m_textLeaderPoints;

	#endregion

	private FieldBool m_profileSounds;
	private FieldBool m_profileMusic;
	private FieldBool m_profileGameCenter;
	private FieldBool m_profileAd;
	private FieldString m_profileUserName;
	private FieldString m_profileLeaderName;
	private FieldInt m_profileUserPoints;
	private FieldInt m_profileLeaderPoints;

	[SerializeField]
	private Animator m_animatorKachoci;

	[SerializeField]
	private SpriteRenderer m_spriteRed;

	private bool IsStarted
	{
		get { return m_started; }
		set { m_started = value; }
	}

	private bool m_started = false;

	/// <summary>
	/// Setting this drives the animator's "Drink" bool and starts or stops the sweat emitter.
	/// Setting true twice replays the emitter.
	/// </summary>
	private bool IsDrink
	{
		get { return m_drink; }
		set 
		{
			if (m_animatorKachoci != null)
			{
				m_animatorKachoci.SetBool("Drink", value);
			}
			if (value)
			{
				SingletonLocal<GameplayParticles>.Instance.Play(GameplayParticles.EMITTER.SWEAT);
			}
			else 
			{
				SingletonLocal<GameplayParticles>.Instance.Stop(GameplayParticles.EMITTER.SWEAT);
			}
			m_drink = value;
		}
	}

	private bool m_drink = false;
	private bool m_blablabla = false;

	/// <summary>
	/// Reset to 1.5 seconds on each tap and counted down in Update. Once it drops below zero the
	/// character switches to drinking.
	/// </summary>
	private float m_timerToDrink;
	/// <summary>
	/// Alpha of the red overlay, kept between 0 and 1. Taps with the default skin raise it and
	/// Update fades it.
	/// </summary>
	private float m_redAlpha;

	private InterstitialController m_interstitialController;

	private List<PlayerLeaderboardEntry> leaderboard = new List<PlayerLeaderboardEntry>();
	private PlayfabWrapper m_playfabWrapper;


	private void Awake()
	{
		Instance = this;
	}
	
	/// <summary>
	/// Mirrors the subscriptions made in Start, so a disabled controller stops receiving login
	/// callbacks.
	/// </summary>
	private void OnDisable()
	{
		GameServiceAssistant gameServiceAssistant = GameServiceAssistant.Instance;
		gameServiceAssistant.OnLogInCompleteEvent -= OnLogInCompleteEventHandler;
		gameServiceAssistant.OnLogInFailureEvent -= OnLogInFailureEventHandler;
	}
	
	private void Start()
	{
		GameServiceAssistant gameServiceAssistant = GameServiceAssistant.Instance;
		gameServiceAssistant.OnLogInCompleteEvent += OnLogInCompleteEventHandler;
		gameServiceAssistant.OnLogInFailureEvent += OnLogInFailureEventHandler;
		Resources.UnloadUnusedAssets();
		
		// Must run before the skin managers and before the file merge below, because
		// UserPointsValue reads and writes the profile fields that this call binds.
		InitializeProfile();
		BackgroundSkinManager.Instance.Initialize();
		CharacterSkinManager.Instance.Initialize();
		ItemSkinManager.Instance.Initialize();
		UpdateGUI();
		
		VideoController = new VideoController();

		String path = Application.persistentDataPath;
		
		// Runs only when the data path does not begin with "/data/data/". The root is the path cut
		// just after the bundle identifier. Files are searched under the data path, but the whole
		// root is deleted afterwards.
		if (!path.StartsWith("/data/data/")) {
			int index = path.IndexOf (Application.bundleIdentifier);
			index+= Application.bundleIdentifier.Length;
			string rootPath = path.Substring(0,index);
			if (Directory.Exists (rootPath)) {
				// Each file is read as BSON, and the nested profile.fields.UserPoints_New value is
				// decoded with XOR. The profile keeps it only when it is larger than the current
				// total, so the result is the maximum over the profile and all files.
				string[] files = Directory.GetFiles (path, "*.prf", SearchOption.AllDirectories);
				if (files.Length > 0) {
					Debug.Log ("Delete old profile.");
					foreach (String file in files) {
						using (FileStream fs = new FileStream (file, FileMode.Open, FileAccess.Read)) {
						BsonReader reader = new BsonReader (fs);
						JObject jObject = (JToken.ReadFrom (reader) as JObject);
						JToken jToken;
						if (jObject.TryGetValue ("profile", out jToken)) {
							jObject = jToken as JObject;
							if (jObject.TryGetValue ("fields", out jToken)) {
								int userPoints = XOR (jToken.Value<int> ("UserPoints_New"));

								if (userPoints > UserPointsValue) {
									UserPointsValue = userPoints;
								}
							}
						}
						}
					}
					// Runs once per merge, only when at least one .prf file was found. The
					// directory is then deleted, so a later start finds no files and adds nothing.
					UserPointsValue +=50000;
					Directory.Delete (rootPath, true);
				}
			}
		}
		StartCoroutine(StartRoutine());
	}


	/// <summary>
	/// XORs each of the four bytes of the int with 250. Applying it twice gives back the original
	/// value, which is why the getter and setter of UserPointsValue can both use it.
	/// </summary>
	int XOR(int value)
	{
		// Zero short-circuits, so a plain zero is stored as zero and a stored zero reads as zero.
		if (value == 0)
		{
			return 0;
		}
		byte[] valueBytes = BitConverter.GetBytes(value);
		for (int i = 0; i < valueBytes.Length; i++)
		{
			valueBytes[i] ^= 250;
		}
		return BitConverter.ToInt32(valueBytes, 0);
	}
	private void Update()
	{

		
		GameServiceAssistant gameServiceAssistant = GameServiceAssistant.Instance;

		// Shows the player as the leader only when logged in and strictly ahead. Otherwise it
		// shows the stored leader name and points, which default to a fixed name and 1000 when the
		// profile lacks them.
		if (gameServiceAssistant.IsLoggedIn && UserPointsValue > LeaderPointsValue)
		{
			if (m_textLeaderName != null)
				{
					m_textLeaderName.text = UserNameValue;
				}
				if (m_textLeaderPoints != null)
				{
					m_textLeaderPoints.text = Convert.ToString(UserPointsValue);
				}
		}
		else
		{
			if (m_textLeaderName != null)
			{
				m_textLeaderName.text = LeaderNameValue;
			}
			if (m_textLeaderPoints != null)
			{
				m_textLeaderPoints.text = Convert.ToString(LeaderPointsValue);
			}
		}

		// Before the first tap only the leader labels refresh. Drink timing and the red fade wait
		// for the first tap.
		if (!IsStarted)
			{
				return;
			}
			if (!IsDrink)
			{
				m_timerToDrink -= Time.deltaTime;
				if (m_timerToDrink < 0)
				{
					IsDrink = true;
				}
			}
			// The fade runs at 0.2 per second, so a full overlay of 1 clears in 5 seconds. With
			// the default skin each tap adds 0.1, so 10 taps faster than the fade saturate it.
			m_redAlpha -= Time.deltaTime / 5;
			if (m_redAlpha < 0)
			{
				m_redAlpha = 0;
			}
			if (m_spriteRed != null)
			{
				m_spriteRed.color = new Color(1, 1, 1, m_redAlpha);
			}
	}

	/// <summary>
	/// Binds the "Default" profile's fields and writes each one back through its property, which
	/// applies the stored audio and ad settings and fills the points label.
	/// </summary>
	private void  InitializeProfile()
	{
		SingletonGlobal<ProfilesManager>.Instance.CurrentName = "Default";
		// On a missing profile every field stays null, so all properties fall back to their
		// defaults and saving is skipped.
		if (SingletonGlobal<ProfilesManager>.Instance.CurrentProfile == null)
		{
			Debug.LogErrorFormat("Профиль '{0}' не найден.", "Default");
			return;
		}
		
		
		m_profileSounds = SingletonGlobal<ProfilesManager>.Instance.CurrentProfile.GetField<FieldBool>("Sounds");
		if (m_profileSounds != null)
		{
			SoundsValue = m_profileSounds.Value;
		}
		m_profileMusic = SingletonGlobal<ProfilesManager>.Instance.CurrentProfile.GetField<FieldBool>("Music");
		if (m_profileMusic != null)
		{
			MusicValue = m_profileMusic.Value;
		}
		m_profileGameCenter = SingletonGlobal<ProfilesManager>.Instance.CurrentProfile.GetField<FieldBool>("GameCenter");
		if (m_profileGameCenter != null)
		{
			GameCenterValue = m_profileGameCenter.Value;
		}
		m_profileAd = SingletonGlobal<ProfilesManager>.Instance.CurrentProfile.GetField<FieldBool>("Ad");
		if (m_profileAd != null)
		{
			AdValue = m_profileAd.Value;
		}
		m_profileUserName = SingletonGlobal<ProfilesManager>.Instance.CurrentProfile.GetField<FieldString>("UserName");
		
		if (m_profileUserName != null)
		{
			// A logged-in game service account overrides the stored user name, and that name is
			// saved into the profile.
			GameServiceAssistant gameServiceAssistant = GameServiceAssistant.Instance;
			if (gameServiceAssistant.IsLoggedIn)
			{
				UserNameValue = gameServiceAssistant.UserName;
			}
			else
			{
				UserNameValue = m_profileUserName.Value;
			}
		}
		
		m_profileLeaderName = SingletonGlobal<ProfilesManager>.Instance.CurrentProfile.GetField<FieldString>("LeaderName");
		if (m_profileLeaderName != null)
		{
			LeaderNameValue = m_profileLeaderName.Value;
		}
		
		m_profileUserPoints = SingletonGlobal<ProfilesManager>.Instance.CurrentProfile.GetField<FieldInt>("UserPoints_New");
		
		if (m_profileUserPoints != null)
		{
			// The stored value is decoded first because the setter encodes again. IsStarted is
			// still false, so no effects play.
			UserPointsValue = XOR(m_profileUserPoints.Value);
		}
		m_profileLeaderPoints = SingletonGlobal<ProfilesManager>.Instance.CurrentProfile.GetField<FieldInt>("LeaderPoints");
		if (m_profileLeaderPoints != null)
		{
			LeaderPointsValue = m_profileLeaderPoints.Value;
		}
	}
	private void UpdateGUI()
	{
		m_soundsToggle.isOn = SoundsValue;
		m_musicToggle.isOn = MusicValue;
	}
	/// <summary>
	/// Callers must pair the lock and unlock calls; see MainPanelLocks.
	/// </summary>
	public void LockMainPanel()
	{
		MainPanelLocks++;
	}
	public void UnlockMainPanel()
	{
		MainPanelLocks--;
	}
	public void LockShopPanel()
	{
		ShopPanelLocks++;
	}
	public void UnlockShopPanel()
	{
		ShopPanelLocks--;
	}
	/// <summary>
	/// Locks both panels, so HideLoadingPanel must be called exactly once to restore input.
	/// </summary>
	public void ShowLoadingPanel()
	{
		LockMainPanel();
		LockShopPanel();
		LoadingPanel.gameObject.SetActive(true);
	}
	public void HideLoadingPanel()
	{
		UnlockMainPanel();
		UnlockShopPanel();
		LoadingPanel.gameObject.SetActive(false);
	}
	public void ShowBonusPointsButton()
	{
		m_bonusPointsButton.gameObject.SetActive(true);
	}
	public void HideBonusPointsButton()
	{
		m_bonusPointsButton.gameObject.SetActive(false);
	}
	public void ShowBonusPointsPanel(int bonusPoints)
	{
		BonusPointsPanel.gameObject.SetActive(true);
		// Moving it to last sibling draws the panel above the other UI siblings.
		BonusPointsPanel.transform.SetAsLastSibling();
		Game.UI.BonusPointsPanel.Instance.BonusPoints = bonusPoints;
	}
	public void HideBonusPointsPanel()
	{
		BonusPointsPanel.gameObject.SetActive(false);
	}
	public void ShowNoPointsToUnlockCharacterSkinPanel(CharacterSkinId characterSkinId)
	{
		NoPointsToUnlockCharacterSkinPanel.gameObject.SetActive(true);
		NoPointsToUnlockCharacterSkinPanel.transform.SetAsLastSibling();
		Game.UI.NoPointsToUnlockCharacterSkinPanel.Instance.CharacterSkinId = characterSkinId;
	}
	public void HideNoPointsToUnlockCharacterSkinPanel()
	{
		NoPointsToUnlockCharacterSkinPanel.gameObject.SetActive(false);
	}
	public void ShowNoPointsToUnlockItemSkinPanel(ItemSkinId itemSkinId)
	{
		NoPointsToUnlockItemSkinPanel.gameObject.SetActive(true);
		NoPointsToUnlockItemSkinPanel.transform.SetAsLastSibling();
		Game.UI.NoPointsToUnlockItemSkinPanel.Instance.ItemSkinId = itemSkinId;
	}
	public void HideNoPointsToUnlockItemSkinPanel()
	{
		NoPointsToUnlockItemSkinPanel.gameObject.SetActive(false);
	}
	public void ShowNoAdPanel()
	{
		NoAdPanel.gameObject.SetActive(true);
		NoAdPanel.transform.SetAsLastSibling();
	}
	public void HideNoAdPanel()
	{
		NoAdPanel.gameObject.SetActive(false);
	}
	/// <summary>
	/// Each call adds a main-panel lock that only HideShopPanel removes, so repeated calls without
	/// a hide leave the main panel blocked.
	/// </summary>
	public void ShowShopPanel()
	{
		m_shopPanel.gameObject.SetActive(true);
		m_shopPanel.transform.SetAsLastSibling();
		LockMainPanel();
		if (AdValue)
		{
			// The load callback is queued to the main thread, and the interstitial is shown only
			// if the shop is still open by then.
			m_interstitialController.LoadInterstitial(() => MainThreadAssistant.Instance.Enqueue(() =>
			{
				if (m_shopPanel.gameObject.activeSelf)
				{
					m_interstitialController.ShowInterstitial();
				}
			}));
		}
	}
	public void HideShopPanel()
	{
		m_shopPanel.gameObject.SetActive(false);
		UnlockMainPanel();
	}
	/// <summary>
	/// The first tap starts the game and hides the tap hint sprite. Each tap then adds one point
	/// through UserPointsValue, which may fire milestone effects.
	/// </summary>
	public void OnTapZoneButtonClick()
	{
		if (!IsStarted)
		{
			IsStarted = true;
			Tap.GetComponent<SpriteRenderer>().enabled = false;
		}
		// A tap while drinking only ends the drink, and the Gym trigger is skipped for that tap.
		if (IsDrink)
		{
			IsDrink = false;
		}
		else if (m_animatorKachoci != null)
		{
			m_animatorKachoci.SetTrigger("Gym");
		}
		m_timerToDrink = 1.5f;
		CharacterSkinManager characterSkinManager = CharacterSkinManager.Instance;
		// Only the default character skin builds up red. Any other skin clears it at once.
		if (characterSkinManager.CurrentSkinId == CharacterSkinId.DEFAULT)
		{
			m_redAlpha += 0.1f;
			if (m_redAlpha > 1)
			{
				m_redAlpha = 1;
			}
		}
		else
		{
			m_redAlpha = 0;
		}
		UserPointsValue++;
		Audio.Instance.PlayTapEffect();
	}


	#region ButtonHandlers
	/// <summary>
	/// Swaps the child images named OnImage and OffImage to match the value, then applies and saves
	/// the setting.
	/// </summary>
	public void OnSoundsToggleValueChanged(bool value)
	{
		Image[] images = m_soundsToggle.GetComponentsInChildren<Image>();
		foreach (var item in images)
		{
			if (item.gameObject.name == "OnImage")
			{
				item.enabled = value;
			}
			else if (item.gameObject.name == "OffImage")
			{
				item.enabled = !value;
			}
		}
		SoundsValue = value;
	}
	public void OnMusicToggleValueChanged(bool value)
	{
		Image[] images = m_musicToggle.GetComponentsInChildren<Image>();
		foreach (var item in images)
		{
			if (item.gameObject.name == "OnImage")
			{
				item.enabled = value;
			}
			else if (item.gameObject.name == "OffImage")
			{
				item.enabled = !value;
			}
		}
		MusicValue = value;
	}
	/// <summary>
	/// Before login, a tap starts login. OnLogInCompleteEventHandler then opens the leaderboard.
	/// </summary>
	public void OnGameCenterButtonClick()
	{
		GameServiceAssistant gameServiceAssistant = GameServiceAssistant.Instance;
		if (gameServiceAssistant.IsLoggedIn)
		{
			gameServiceAssistant.ShowLeaderboard();
		}
		else
		{
			gameServiceAssistant.LogIn();
		}
	}


	public void OnGooglePlayGamesAchievementsButtonClickEventHandler()
	{
		GameServiceAssistant gameServiceAssistant = GameServiceAssistant.Instance;
		if (gameServiceAssistant.IsLoggedIn)
		{
			gameServiceAssistant.ShowAchievements();
		}
		else
		{
			gameServiceAssistant.LogIn();
		}
	}
	public void OnShopButtonClick()
	{
		ShowShopPanel();
	}
	public void OnBonusPointsButtonClick()
	{
		ShowBonusPointsPanel(5000);
	}
	public void OnShopPanelCloseButtonClick()
	{
		HideShopPanel();
	}
	public void OnShopPanelRestorePurchasesButtonClickEventHandler()
	{
		WebServiceHelpers.RestorePurchases();
	}
	#endregion

	#region GameServiceAssistantEventHandlers
	private void OnLogInCompleteEventHandler()
	{
		GameServiceAssistant gameServiceAssistant = GameServiceAssistant.Instance;
		gameServiceAssistant.ShowLeaderboard();
	}
	private void OnLogInFailureEventHandler()
	{

	}
	#endregion

	#region PlayfabCloud
	private void PlayfabLogin()
	{
		Debug.Log("PlayFab_login");
		m_playfabWrapper = PlayfabWrapper.Instance;
		m_playfabWrapper.LoginWithCustomId(GetId());
	}
	/// <summary>
	/// Gives PlayFab a per-device id: Android's android_id via JNI, or Unity's
	/// deviceUniqueIdentifier elsewhere.
	/// </summary>
	string GetId()
	{
		// Compares only the first space-separated word of the OS description.
		if (SystemInfo.operatingSystem.Split(new Char[]{' '})[0] == "Android")
		{
			using (AndroidJavaClass clsUnity = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject objActivity = clsUnity.GetStatic<AndroidJavaObject>("currentActivity"))
				using (AndroidJavaObject objResolver = objActivity.Call<AndroidJavaObject>("getContentResolver"))
				using(AndroidJavaClass clsSecure = new AndroidJavaClass("android.provider.Settings$Secure"))
				{
					return clsSecure.CallStatic<string>("getString", objResolver, "android_id");
				}
			}
		}
		else
		{
			return SystemInfo.deviceUniqueIdentifier;
		}
	}
	
	private void UpdateUserCloudData()
	{
		Debug.Log("UpdateUserCloudData");
		
		Dictionary<string, string> data = new Dictionary<string, string>();
		data.Add("userName",UserNameValue.ToString());
		data.Add("points", UserPointsValue.ToString());
		PlayfabWrapper.Instance.UpdateUserData(data, null, false, true);



	}
	/// <summary>
	/// The handler subscribes before the request and removes itself on the first response, so each
	/// call handles one reply.
	/// </summary>
	private void RequestDataToCompare()
	{
		List<string> keys = new List<string>(1){"points"};
		m_playfabWrapper.ResponseUserData += OnResponseDataToCompare;
		m_playfabWrapper.RequestUserData(keys);
	}
	
	/// <summary>
	/// Cloud points higher than local replace the local total. Otherwise the local name and points
	/// are uploaded.
	/// </summary>
	private void OnResponseDataToCompare(object sender, PlayfabUserDataEventArgs e)
	{
		m_playfabWrapper.ResponseUserData -= OnResponseDataToCompare;
		if (e.Success && e.Data != null)
		{
			int points;
			UserDataRecord record;
			// A "points" record whose value does not parse as an int leads to neither branch, so
			// nothing is uploaded.
			if (e.Data.TryGetValue("points", out record) && Int32.TryParse(record.Value, out points))
			{
				if (UserPointsValue < points)
				{
					UserPointsValue = points;
				}
				else
				{
					UpdateUserCloudData();
				}
			}

			// With no "points" record at all, the local data is uploaded to create it.
			if(e.Data.TryGetValue("points", out record) == false){
				UpdateUserCloudData();
			}
		}
	}

	#endregion

	#region Leaderboard
	/// <summary>
	/// Requests only the top entry of the "points" statistic. The request is skipped when PlayFab
	/// is not logged in.
	/// </summary>
	private void LoadLeaderboard() {
		if (PlayFabClientAPI.IsClientLoggedIn())
		{
			GetLeaderboardRequest request = new GetLeaderboardRequest {
				StatisticName = "points",
				StartPosition = 0,
				MaxResultsCount = 1
			};
			PlayFabClientAPI.GetLeaderboard(request, result => {
				Debug.Log("Leaderboard UPDATED");
				leaderboard = result.Leaderboard;
				SynchronizeLeaderPoints();
			},error => Debug.LogError("ERROR GetLeaderboard: " + error.ErrorMessage));
		}
		
	}

	/// <summary>
	/// Returns early on an empty board, leaving the stored leader untouched.
	/// </summary>
	public void SynchronizeLeaderPoints() {
		if (leaderboard == null || leaderboard.Count == 0) {
			return;
		}
		var points = leaderboard[0].StatValue;
		Debug.Log(points);
		var name = leaderboard[0].DisplayName;
		Debug.Log(name);
		
		// The top entry is stored first and then replaced by the player if the player is strictly
		// ahead. For example, with a top entry of 800 and a local total of 900, the player's name
		// and 900 are saved.
		LeaderNameValue = name;
		LeaderPointsValue = points;

		if(UserPointsValue > points){
			LeaderNameValue = UserNameValue;
			LeaderPointsValue = UserPointsValue;
		}
	}

	/// <summary>
	/// Sends the statistic and the display name as two separate requests. Each logs its own result,
	/// and neither depends on the other.
	/// </summary>
	private void UpdateLeaderboard (string name, int value){
		if(PlayFabClientAPI.IsClientLoggedIn())
		{
			//Обновить статистику
			Dictionary<string, int> statistics = new Dictionary<string, int> ();
			statistics [name] = value;
			
			UpdateUserStatisticsRequest statisticsRequest = new UpdateUserStatisticsRequest {
				UserStatistics = statistics
			};
			PlayFabClientAPI.UpdateUserStatistics(statisticsRequest, result => {
				Debug.Log("User Statistics UPDATED ");
			}, error => Debug.LogError("ERROR UpdateUserStatistics: " + error.ErrorMessage));
			
			//Обновить DisplayName
			UpdateUserTitleDisplayNameRequest request = new UpdateUserTitleDisplayNameRequest {
				DisplayName = UserNameValue
			};
			PlayFabClientAPI.UpdateUserTitleDisplayName(request, result => {
				Debug.Log("User DisplayName UPDATED ");
			}, error => Debug.LogError("ERROR DisplayNameUser: " + error.ErrorMessage));
		}
	}
	#endregion

	/// <summary>
	/// The login is started without waiting for it. The later cloud calls rely on the 3-second
	/// delay and the network wait.
	/// </summary>
	private IEnumerator StartRoutine()
	{
		#region Playfab

		PlayfabLogin();

		#endregion

		m_interstitialController = new InterstitialController();
		m_interstitialController.ShowInterstitialOrCrossPromo();

		// After a fixed 3-second pause, this polls every 2 seconds until the network is reachable.
		// Without a network the rest of the routine never runs.
		yield return new WaitForSeconds(3.0f);
		while(Application.internetReachability == NetworkReachability.NotReachable)
		{
			yield return new WaitForSeconds(2);
		}

		// The local total is pushed to the "points" statistic before the top entry is fetched. The
		// two requests are independent, so their order of completion is not fixed.
		StartCoroutine(WebServiceHelpers.SynchronizeUserdata());

		Debug.Log("UpdateUserCloudData()");
		RequestDataToCompare();

		StartCoroutine(WebServiceHelpers.SynchronizeLeaderdata());

		Debug.Log("LoadLeaderboard()");
		UpdateLeaderboard ("points", UserPointsValue);
		LoadLeaderboard();

		StartCoroutine(WebServiceHelpers.SynchronizeUserPointsWithGameServiceRoutine());
		StartCoroutine(WebServiceHelpers.SynchronizeAchievementsRoutine());
		if(AdValue){
			AdMobWrapper.Instance.ShowBanner("Default");
		}
		WebServiceHelpers.InitializeInAppBilling();
		
		// Any exception from starting the Flurry session is logged instead of escaping the
		// coroutine.
		try
		{
			MonoSingleton<Flurry>.Instance.StartSession("YOUR_FLURRY_API_KEY", "YOUR_FLURRY_API_KEY");
		}
		catch(Exception e)
		{
			Debug.LogError(e.Message);
		}
	}

}
