/*
 * Builds the two scenes in code. Register binds each name to a builder. Each builder creates
 * objects with Node, attaches components with Add, fills their serialized fields by name through
 * Host.Set, and wires Button and Toggle listeners to handlers. BuildStart creates the service
 * helpers, inactive initialiser children, an empty title and a controller aimed at the gameplay
 * scene. BuildGameplay builds the world, the web service objects and a canvas of panels, then
 * fills the gameplay controller's references last. The object names form the paths that
 * Player.Find uses, such as Canvas/MainPanel/TapZone.
 */
using System;
using System.Collections.Generic;
using Cyvatix.AdMobWrapper;
using Cyvatix.Chartboost;
using Cyvatix.Deprecated.Profiles;
using Cyvatix.Playfab;
using Cyvatix.UnityAdsWrapper;
using Cyvatix.WebServices;
using Game;
using Game.Assistants;
using Game.Skins;
using Game.UI;
using Game.UI.Shop;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using VALMELIO.Resources;

namespace Play
{
    /// <summary>
    /// The two scenes, built from the project's components with the serialized references and
    /// the Button/Toggle listeners a scene file would hold.
    /// </summary>
    public static class Scenes
    {
        /// <summary>
        /// Scene names used both to register and to load; the title controller is given GAMEPLAY as
        /// its next scene.
        /// </summary>
        public const string START = "Start";
        public const string GAMEPLAY = "Gameplay";

        public static void Register()
        {
            // Passes the builders themselves, so nothing is built here.
            Host.RegisterScene(START, BuildStart);
            Host.RegisterScene(GAMEPLAY, BuildGameplay);
        }

        /// <summary>
        /// Creates a named object, parented without keeping its world position so it takes the
        /// parent's local space. A null parent makes it a root.
        /// </summary>
        private static GameObject Node(string name, Transform parent, bool active = true)
        {
            var go = new GameObject(name);
            if (parent != null) go.transform.SetParent(parent, false);
            go.SetActive(active);
            return go;
        }

        /// <summary>
        /// Reuses a component already on the object, which lets GameplaySceneController be created
        /// early and filled in later. Fields come as name and value pairs: Add&lt;T&gt;(go,
        /// "m_settings", s) sets m_settings to s. The loop reads indices i and i + 1, so the pairs
        /// must be complete.
        /// </summary>
        private static T Add<T>(GameObject go, params object[] fields) where T : Component
        {
            var component = go.GetComponent<T>() ?? go.AddComponent<T>();
            for (var i = 0; i < fields.Length; i += 2) Host.Set(component, (string)fields[i], fields[i + 1]);
            return component;
        }

        private static T Asset<T>(string path) where T : UnityEngine.Object
        {
            return Resources.Load<T>(path);
        }

        private static Text Label(string name, Transform parent, string text)
        {
            var label = Add<Text>(Node(name, parent));
            label.text = text;
            return label;
        }

        /// <summary>
        /// With text, a child Text named Label goes under the button, so the label's path ends in
        /// /Label.
        /// </summary>
        private static Button Button(string name, Transform parent, UnityAction onClick, string text = null, bool active = true)
        {
            var button = Add<Button>(Node(name, parent, active));
            button.onClick.AddListener(onClick);
            if (text != null) Label("Label", button.transform, text);
            return button;
        }

        private static Toggle Toggle(string name, Transform parent, UnityAction<bool> onChanged, ToggleGroup group = null, bool isOn = true)
        {
            // The starting state and group are written before the listener is added, so the
            // handler does not receive the starting value.
            var toggle = Add<Toggle>(Node(name, parent), "m_IsOn", isOn, "m_Group", group);
            toggle.onValueChanged.AddListener(onChanged);
            return toggle;
        }

        private static GameObject Panel(string name, Transform parent, bool active)
        {
            // A panel is an object with a RectTransform and a CanvasGroup; the active flag decides
            // whether it starts shown.
            var panel = Node(name, parent, active);
            Add<RectTransform>(panel);
            Add<CanvasGroup>(panel);
            return panel;
        }

        /// <summary>A dialog's question with its yes, no and close buttons.</summary>
        private static void Dialog(GameObject panel, string question, UnityAction yes, UnityAction no, UnityAction close)
        {
            // Fixed child names give every dialog the same paths, such as
            // BonusPointsPanel/YesButton.
            Label("Text", panel.transform, question);
            Button("YesButton", panel.transform, yes);
            Button("NoButton", panel.transform, no);
            Button("CloseButton", panel.transform, close);
        }

        /// <summary>The title: services start, the player signs in, then the gameplay scene loads.</summary>
        private static void BuildStart()
        {
            Add<MainThreadAssistant>(Node("MainThreadAssistant", null));
            Add<GameServiceAssistant>(Node("GameServiceAssistant", null));
            Add<ResourceManagerInitialiser>(Node("ResourceManagerInitialiser", null), "m_resourceManagerSettings", Asset<ResourceManagerSettings>("Settings/ResourceManagerSettings"));

            var initialisers = Node("Initialiser", null);
            Add<RalvoVio.Core.Initialiser>(initialisers);
            // Each network initialiser starts inactive under Initialiser and receives its settings
            // asset through the named serialized field.
            Add<AdMobWrapperInitialiser>(Node("AdMob", initialisers.transform, false), "m_settings", Asset<AdMobSettings>("Settings/AdMobSettings"));
            Add<ChartboostInitializer>(Node("Chartboost", initialisers.transform, false), "Settings", Asset<ChartboostSettings>("Settings/ChartboostSettings"));
            Add<UnityAdsWrapperInitialiser>(Node("UnityAds", initialisers.transform, false), "Settings", Asset<UnityAdsSettings>("Settings/UnityAdsSettings"));
            Add<PlayfabInitializer>(Node("Playfab", initialisers.transform, false), "Settings", Asset<PlayfabSettings>("Settings/PlayfabSettings"));
            Add<AdColonyInitialiser>(Node("AdColony", initialisers.transform, false), "m_settings", Asset<AdColonySettings>("Settings/AdColonySettings"));

            var canvas = Node("TitleCanvas", null);
            Add<Canvas>(canvas);
            Label("Title", canvas.transform, string.Empty);
            // The title controller is given the gameplay scene name as the next scene to load.
            Add<StartSceneController>(Node("StartSceneController", null), "m_nextSceneName", GAMEPLAY);
        }

        /// <summary>The main screen with the shop and its dialogs.</summary>
        private static void BuildGameplay()
        {
            // Instantiate appends "(Clone)" to the copy's name. Renaming it restores the fixed
            // name and keeps Player.Screen from listing it as a clone.
            var manager = UnityEngine.Object.Instantiate(Asset<ProfilesManager>("Profiles/ProfilesManager"));
            manager.name = "ProfilesManager";
            Add<ProfileAssistant>(Node("ProfileAssistant", null));
            Add<MainThreadAssistant>(Node("MainThreadAssistant", null));
            var audio = Node("Audio", null);
            // Sets all Audio references in one call: the music source carries its clip, and the
            // effects source gets none.
            Add<Audio>(audio,
                "m_musicSource", Add<AudioSource>(Node("Music", audio.transform), "m_Clip", Asset<AudioClip>("Audio/Music")),
                "m_effectsSource", Add<AudioSource>(Node("Effects", audio.transform)),
                "m_tapEffect", Asset<AudioClip>("Audio/Tap"),
                "m_progressEffect", Asset<AudioClip>("Audio/Progress"),
                "m_upgradeEffect", Asset<AudioClip>("Audio/Upgrade"));

            // The world: backdrops, the character, the lifted item, the tap hint and the red overlay.
            var backgrounds = Node("Backgrounds", null);
            // Only the Default backdrop starts active; Halloween and Christmas start inactive.
            var backdrops = new[] { Node("Default", backgrounds.transform), Node("Halloween", backgrounds.transform, false), Node("Christmas", backgrounds.transform, false) };
            var character = Node("Kachoci", null);
            // The animator starts in Idle and moves to Gym on the Gym trigger.
            var animator = Add<Animator>(character, "m_StartState", "Idle", "m_Transitions", new List<Animator.Transition> { new Animator.Transition { Trigger = "Gym", State = "Gym" } });
            var item = Node("Item", character.transform);
            var tap = Node("Tap", null);
            Add<SpriteRenderer>(tap);
            // Alpha 0 keeps the red overlay out of Screen until its colour is raised.
            var red = Add<SpriteRenderer>(Node("Red", null), "m_Color", new Color(1, 1, 1, 0));

            var skins = Node("SkinManagers", null);
            Add<BackgroundSkinManager>(skins, "m_backgrounds", backdrops);
            Add<CharacterSkinManager>(skins);
            // The item skin manager gets the lifted item that sits under the character, at
            // Kachoci/Item.
            Add<ItemSkinManager>(skins, "m_item", item);

            var particles = Node("GameplayParticles", null);
            // Each emitter is its own child of GameplayParticles and is passed to its matching
            // field; Snow is a plain inactive node.
            Func<string, ParticleSystem> emitter = name => Add<ParticleSystem>(Node(name, particles.transform));
            Add<GameplayParticles>(particles, "m_snow", Node("Snow", particles.transform, false),
                "m_confetti1", emitter("Confetti1"), "m_confetti2", emitter("Confetti2"), "m_flash", emitter("Flash"),
                "m_sweat", emitter("Sweat"), "m_plusOne", emitter("PlusOne"), "m_nichoci", emitter("Nichoci"));

            var services = Node("WebServiceHelpers", null);
            // Both platform groups start inactive, and WebServiceHelpers receives the two groups
            // as fields.
            var android = Node("AndroidServices", services.transform, false);
            Add<OpenIABWrapperInitialiser>(android, "m_settings", Asset<OpenIABSettings>("Settings/OpenIABSettings"), "m_autoConnect", false);
            Add<ParseWrapperInitialiser>(android, "m_settings", Asset<ParseSettings>("Settings/ParseSettings"));
            Add<WrapperTypeQueueController>(android);
            Add<GooglePlayGamesWrapperInitialiser>(android);
            Add<FlurryWrapperInitialiser>(android);
            Add<GoogleAnalyticsWrapperInitialiser>(android);
            Add<FacebookWrapperInitializer>(Node("Facebook", android.transform));
            var ios = Node("IOSServices", services.transform, false);
            Add<AppleAppStoreWrapperInitialiser>(ios);
            Add<AppleGameCenterWrapperInitialiser>(ios);
            Add<iAdWrapperInitialiser>(ios);
            Add<WebServiceHelpers>(services, "m_androidWebServices", android, "m_iOSWebServices", ios);

            // Created bare first so its handler methods can be bound to the widgets below; its
            // references are filled at the end.
            var controller = Node("GameplaySceneController", null).AddComponent<GameplaySceneController>();
            var canvas = Node("Canvas", null);
            Add<Canvas>(canvas);

            var main = Panel("MainPanel", canvas.transform, true);
            Button("TapZone", main.transform, controller.OnTapZoneButtonClick);
            var points = Label("Points", main.transform, "0");
            var leaderName = Label("LeaderName", main.transform, string.Empty);
            var leaderPoints = Label("LeaderPoints", main.transform, string.Empty);
            var sounds = Toggle("SoundsToggle", main.transform, controller.OnSoundsToggleValueChanged);
            var music = Toggle("MusicToggle", main.transform, controller.OnMusicToggleValueChanged);
            // Each sound and music toggle gets an enabled OnImage and a disabled OffImage, so
            // Screen shows only the OnImage, tagged [image].
            foreach (var toggle in new[] { sounds, music })
            {
                Add<Image>(Node("OnImage", toggle.transform));
                Add<Image>(Node("OffImage", toggle.transform)).enabled = false;
            }
            Button("LeaderboardButton", main.transform, controller.OnGameCenterButtonClick);
            Button("AchievementsButton", main.transform, controller.OnGooglePlayGamesAchievementsButtonClickEventHandler);
            // Helper goes on the shop button's own object.
            Add<Helper>(Button("ShopButton", main.transform, controller.OnShopButtonClick).gameObject);
            // The bonus button has no label and starts inactive.
            var bonusButton = Button("BonusPointsButton", main.transform, controller.OnBonusPointsButtonClick, null, false);

            var shop = Panel("ShopPanel", canvas.transform, false);
            Button("CloseButton", shop.transform, controller.OnShopPanelCloseButtonClick);
            Button("RestorePurchasesButton", shop.transform, controller.OnShopPanelRestorePurchasesButtonClickEventHandler);
            // Both skin groups allow every toggle to be off.
            var itemGroup = Add<ToggleGroup>(Node("ItemSkinGroup", shop.transform), "m_AllowSwitchOff", true);
            var characterGroup = Add<ToggleGroup>(Node("CharacterSkinGroup", shop.transform), "m_AllowSwitchOff", true);
            var tabs = Add<Tabs>(Node("Tabs", shop.transform),
                "m_itemSkinsFileName", "UI/Shop/ItemSkins",
                "m_halloweenCharacterSkinsFileName", "UI/Shop/HalloweenSkins",
                "m_christmasCharacterSkinsFileName", "UI/Shop/ChristmasSkins",
                "m_itemSkinToggleGroup", itemGroup,
                "m_characterSkinToggleGroup", characterGroup);
            // A ToggleGroup on Tabs itself groups the three tab toggles; ItemsTab starts on and
            // the other two off.
            var tabGroup = Add<ToggleGroup>(tabs.gameObject);
            Toggle("ItemsTab", tabs.transform, tabs.OnItemSkinsToggleValueChangedEventHandler, tabGroup);
            Toggle("HalloweenTab", tabs.transform, tabs.OnHalloweenCharacterSkinsToggleValueChangedEventHandler, tabGroup, false);
            Toggle("ChristmasTab", tabs.transform, tabs.OnChristmasCharacterSkinsToggleValueChangedEventHandler, tabGroup, false);

            var bonus = Add<BonusPointsPanel>(Panel("BonusPointsPanel", canvas.transform, false));
            Dialog(bonus.gameObject, "Посмотреть видео и получить 5000 тапов?", bonus.OnYesButtonEventHandler, bonus.OnNoButtonEventHandler, bonus.OnCloseButtonEventHandler);
            var noAd = Add<NoAdPanel>(Panel("NoAdPanel", canvas.transform, false));
            Label("Text", noAd.transform, "Реклама недоступна");
            Button("CloseButton", noAd.transform, noAd.OnCloseButtonEventHandler);
            var noPointsCharacter = Add<NoPointsToUnlockCharacterSkinPanel>(Panel("NoPointsToUnlockCharacterSkinPanel", canvas.transform, false));
            Dialog(noPointsCharacter.gameObject, "Не хватает тапов. Посмотреть видео?", noPointsCharacter.OnYesButtonEventHandler, noPointsCharacter.OnNoButtonEventHandler, noPointsCharacter.OnCloseButtonEventHandler);
            var noPointsItem = Add<NoPointsToUnlockItemSkinPanel>(Panel("NoPointsToUnlockItemSkinPanel", canvas.transform, false));
            Dialog(noPointsItem.gameObject, "Не хватает тапов. Посмотреть видео?", noPointsItem.OnYesButtonEventHandler, noPointsItem.OnNoButtonEventHandler, noPointsItem.OnCloseButtonEventHandler);
            var loading = Panel("LoadingPanel", canvas.transform, false);
            var loadingImage = Add<Image>(loading);
            Label("Text", loading.transform, "Загрузка...");
            // The cheat panel is the only panel besides MainPanel that starts active.
            Add<CheatPanel>(Panel("CheatPanel", canvas.transform, true));

            // Add finds the controller created above and fills every reference by field name. This
            // has to come after every widget it names has been created.
            Add<GameplaySceneController>(controller.gameObject,
                "m_soundsToggle", sounds, "m_musicToggle", music, "m_bonusPointsButton", bonusButton,
                "m_loadingImage", loadingImage, "m_mainPanel", main, "m_shopPanel", shop, "m_tap", tap,
                "m_bonusPointsPanel", bonus.gameObject, "m_noAdPanel", noAd.gameObject,
                "m_noPointsToUnlockCharacterSkinPanel", noPointsCharacter.gameObject,
                "m_noPointsToUnlockItemSkinPanel", noPointsItem.gameObject, "m_loadingPanel", loading,
                "m_textUserPoints", points, "m_textLeaderName", leaderName, "m_textLeaderPoints", leaderPoints,
                "m_animatorKachoci", animator, "m_spriteRed", red);
        }
    }
}
