/*
 * Tracks which character skin the player has chosen and unlocked, and shows the chosen one by
 * instantiating its asset from a resource group while switching the background theme to match.
 * Unlock flags and the stored skin index live on ProfileAssistant.Instance, so this component
 * keeps only the current id and reads or writes the profile on each call. Initialize reads the
 * stored index, maps it to a CharacterSkinId and calls ChangeSkin. ChangeSkin either instantiates
 * an asset that is already loaded or starts an asynchronous load behind a loading panel. That load
 * is finished by OnResourceLoadedEventHandler, which is subscribed only while the component is
 * enabled and hides the panel one second after instantiating.
 */
namespace Game.Skins
{
    using System.Collections;
    using UnityEngine;
    using Assistants;
    using VALMELIO.Resources;

    /// <summary>
    /// Unity refuses a second CharacterSkinManager on the same GameObject, but other GameObjects
    /// can still each carry one, and whichever runs Awake last becomes Instance.
    /// </summary>
    [DisallowMultipleComponent]
    public sealed class CharacterSkinManager : MonoBehaviour
    {
        /// <summary>
        /// Serialized so it can be switched in the Inspector; while true, IsSkinUnlocked reports
        /// every skin as unlocked without reading the profile.
        /// </summary>
        [SerializeField] private bool m_debugMode;

        /// <summary>
        /// Assigned in Awake and cleared in OnDestroy, so it is null before this component has
        /// awakened and after it has been destroyed; other code reaches the manager only through
        /// this property.
        /// </summary>
        public static CharacterSkinManager Instance { get; private set; }
        /// <summary>
        /// Runtime access to the serialized flag; in this class it affects only IsSkinUnlocked.
        /// UnlockSkin and ChangeSkin ignore it.
        /// </summary>
        public bool DebugMode { get { return m_debugMode; } set { m_debugMode = value; } }
        /// <summary>
        /// Only Initialize and Release change this flag, and nothing in this class reads it, so it
        /// does not gate ChangeSkin or the load handler.
        /// </summary>
        public bool IsInitialized { get; private set; }
        /// <summary>
        /// Id of the skin most recently requested through ChangeSkin, set even while its asset is
        /// still loading. The setter is public: assigning an id here without loading anything makes
        /// a later ChangeSkin with that same id return early and show nothing.
        /// </summary>
        public CharacterSkinId CurrentSkinId { get; set; }

        private void Awake()
        {
            // Set in Awake so the instance is available to other components' Start methods in the
            // same scene, such as code that calls Initialize.
            Instance = this;
        }

        private void OnDestroy()
        {
            // Clears the static reference when this object is destroyed, so later lookups get null
            // instead of a destroyed component.
            Instance = null;
        }

        private void OnEnable()
        {
            // Paired with the removal in OnDisable so the static event never keeps a handler for a
            // disabled or destroyed manager; a load that finishes while the component is disabled
            // is not handled by this class.
            ResourceEvents.OnResourceLoadedEvent += OnResourceLoadedEventHandler;
        }

        private void OnDisable()
        {
            // Removes the same delegate added in OnEnable; without it the static event would keep
            // calling into this component after it is disabled or destroyed.
            ResourceEvents.OnResourceLoadedEvent -= OnResourceLoadedEventHandler;
        }

        /// <summary>
        /// Expects ProfileAssistant.Instance to exist, since it reads the stored skin index from
        /// it, and also needs the resource manager and background manager that ChangeSkin calls.
        /// </summary>
        public void Initialize()
        {
            IsInitialized = true;

            //Init
            var profile = ProfileAssistant.Instance;
            // The profile stores the skin as an int. For example, 3 becomes DEVIL and 204 becomes
            // CHRISTMAS_ANGEL, while an index with no case, such as 0 or 21, falls back to
            // DEFAULT.
            var skinId = IntToCharacterSkinId(profile.CurrentCharacterSkinIndex);
            // Goes through the public ChangeSkin, so if the stored skin equals CurrentSkinId the
            // call returns early and nothing is instantiated. Otherwise it writes the index back
            // to the profile, which turns an unknown stored index into 0.
            ChangeSkin(skinId);
        }

        /// <summary>
        /// Only clears IsInitialized. The event subscription, CurrentSkinId and any instantiated
        /// skin object stay as they are, so a later Initialize with the same stored skin returns
        /// early in ChangeSkin.
        /// </summary>
        public void Release()
        {
            IsInitialized = false;
        }

        /// <summary>
        /// Answers from the profile's per-skin flags, except in debug mode and for DEFAULT.
        /// </summary>
        public bool IsSkinUnlocked(CharacterSkinId id)
        {
            // Debug mode returns before the profile is touched, so it also works when
            // ProfileAssistant.Instance is not yet available.
            if (DebugMode)
                return true;

            // Fetched once per call. Every case after DEFAULT reads from it, so the profile must
            // exist unless debug mode is on.
            var profile = ProfileAssistant.Instance;

            switch (id)
            {
                // DEFAULT has no profile flag and is always available, so at least one skin can be
                // selected with nothing unlocked.
                case CharacterSkinId.DEFAULT:
                    return true;

                // Each remaining case returns one boolean from the profile. Adding a skin needs a
                // matching case here, in UnlockSkin, in ChangeSkin and in both index conversions,
                // or the new id reads as locked and cannot be saved.
                case CharacterSkinId.BEETLEJUICE:
                    return profile.BeetlejuiceCharacterSkinUnlocked;

                case CharacterSkinId.CLOWN:
                    return profile.ClownCharacterSkinUnlocked;

                case CharacterSkinId.DEVIL:
                    return profile.DevilCharacterSkinUnlocked;

                case CharacterSkinId.DRACULA:
                    return profile.DraculaCharacterSkinUnlocked;

                case CharacterSkinId.EXECUTIONER:
                    return profile.ExecutionerCharacterSkinUnlocked;

                case CharacterSkinId.FRANKENSTEIN:
                    return profile.FrankensteinCharacterSkinUnlocked;

                case CharacterSkinId.FREDDY:
                    return profile.FreddyCharacterSkinUnlocked;

                case CharacterSkinId.GHOST:
                    return profile.GhostCharacterSkinUnlocked;

                case CharacterSkinId.JACK:
                    return profile.JackCharacterSkinUnlocked;

                case CharacterSkinId.JAPAN_GIRL:
                    return profile.JapanGirlCharacterSkinUnlocked;

                case CharacterSkinId.JASON:
                    return profile.JasonCharacterSkinUnlocked;

                case CharacterSkinId.KITTY:
                    return profile.KittyCharacterSkinUnlocked;

                case CharacterSkinId.LECTOR:
                    return profile.LectorCharacterSkinUnlocked;

                case CharacterSkinId.MEXICO:
                    return profile.MexicoCharacterSkinUnlocked;

                case CharacterSkinId.POOR:
                    return profile.PoorCharacterSkinUnlocked;

                case CharacterSkinId.SCARECROW:
                    return profile.ScarecrowCharacterSkinUnlocked;

                case CharacterSkinId.SCREAM:
                    return profile.ScreamCharacterSkinUnlocked;

                case CharacterSkinId.SKELETON:
                    return profile.SkeletonCharacterSkinUnlocked;

                case CharacterSkinId.WITCH:
                    return profile.WitchCharacterSkinUnlocked;

                case CharacterSkinId.ZOMBIE:
                    return profile.ZombieCharacterSkinUnlocked;

                case CharacterSkinId.BABA_YAGA:
                    return profile.BabaYagaCharacterSkinUnlocked;

                case CharacterSkinId.BEAR:
                    return profile.BearCharacterSkinUnlocked;

                case CharacterSkinId.CHINESE:
                    return profile.ChineseCharacterSkinUnlocked;

                case CharacterSkinId.CHRISTMAS_ANGEL:
                    return profile.ChristmasAngelCharacterSkinUnlocked;

                case CharacterSkinId.CHRISTMAS_ELF:
                    return profile.ChristmasElfCharacterSkinUnlocked;

                case CharacterSkinId.CHRISTMAS_TREE:
                    return profile.ChristmasTreeCharacterSkinUnlocked;

                case CharacterSkinId.COWBOY:
                    return profile.CowboyCharacterSkinUnlocked;

                case CharacterSkinId.DEER:
                    return profile.DeerCharacterSkinUnlocked;

                case CharacterSkinId.FAIRY_WINX:
                    return profile.FairyWinxCharacterSkinUnlocked;

                case CharacterSkinId.FATHER_FROST:
                    return profile.FatherFrostCharacterSkinUnlocked;

                case CharacterSkinId.FINN_THE_HUMAN:
                    return profile.FinnTheHumanCharacterSkinUnlocked;

                case CharacterSkinId.FOX:
                    return profile.FoxCharacterSkinUnlocked;

                case CharacterSkinId.GNOME:
                    return profile.GnomeCharacterSkinUnlocked;

                case CharacterSkinId.JACK_SPARROW:
                    return profile.JackSparrowCharacterSkinUnlocked;

                case CharacterSkinId.KUNG_FU_PANDA:
                    return profile.KungFuPandaCharacterSkinUnlocked;

                case CharacterSkinId.MINION:
                    return profile.MinionCharacterSkinUnlocked;

                case CharacterSkinId.MONKEY:
                    return profile.MonkeyCharacterSkinUnlocked;

                case CharacterSkinId.MUSKETEER:
                    return profile.MusketeerCharacterSkinUnlocked;

                case CharacterSkinId.NARUTO:
                    return profile.NarutoCharacterSkinUnlocked;

                case CharacterSkinId.NINJA_TURTLE:
                    return profile.NinjaTurtleCharacterSkinUnlocked;

                case CharacterSkinId.RABBIT:
                    return profile.RabbitCharacterSkinUnlocked;

                case CharacterSkinId.ROBIN_HOOD:
                    return profile.RobinHoodCharacterSkinUnlocked;

                case CharacterSkinId.SAILOR_MOON:
                    return profile.SailorMoonCharacterSkinUnlocked;

                case CharacterSkinId.SANTA_CLAUS:
                    return profile.SantaClausCharacterSkinUnlocked;

                case CharacterSkinId.SNOW_MAIDEN:
                    return profile.SnowMaidenCharacterSkinUnlocked;

                case CharacterSkinId.SNOW_WHITE:
                    return profile.SnowWhiteCharacterSkinUnlocked;

                case CharacterSkinId.SNOWFLAKE:
                    return profile.SnowflakeCharacterSkinUnlocked;

                case CharacterSkinId.SNOWMAN:
                    return profile.SnowmanCharacterSkinUnlocked;

                case CharacterSkinId.SOUTH_PARK:
                    return profile.SouthParkCharacterSkinUnlocked;

                case CharacterSkinId.SPIDERMAN:
                    return profile.SpidermanCharacterSkinUnlocked;

                case CharacterSkinId.SQUIRREL:
                    return profile.SquirrelCharacterSkinUnlocked;

                case CharacterSkinId.STORM_TROOPER:
                    return profile.StormTrooperCharacterSkinUnlocked;

                case CharacterSkinId.TELETUBBY_PO:
                    return profile.TeletubbyPoCharacterSkinUnlocked;

                case CharacterSkinId.TRANSFORMER:
                    return profile.TransformerCharacterSkinUnlocked;

                case CharacterSkinId.UNICORN:
                    return profile.UnicornCharacterSkinUnlocked;
            }

            // Any id without a case, such as an enum member not yet mapped above, is treated as
            // locked.
            return false;
        }

        /// <summary>
        /// Only sets the profile flag and does not select the skin, so ChangeSkin must be called
        /// afterward to show it. Unlocking a skin whose flag is already true changes nothing.
        /// </summary>
        public void UnlockSkin(CharacterSkinId id)
        {
            // Logs every request, including DEFAULT and ids with no case, which otherwise leave no
            // trace.
            Debug.Log(string.Format("UnlockSkin() - {0}", id.ToString()));

            var profile = ProfileAssistant.Instance;

            // An id with no case here, like DEFAULT, leaves the profile unchanged and raises no
            // error beyond the log line above.
            switch (id)
            {
                // DEFAULT is always reported as unlocked by IsSkinUnlocked without a flag, so
                // there is nothing to set.
                case CharacterSkinId.DEFAULT:
                    break;

                case CharacterSkinId.BEETLEJUICE:
                    profile.BeetlejuiceCharacterSkinUnlocked = true;
                    break;

                case CharacterSkinId.CLOWN:
                    profile.ClownCharacterSkinUnlocked = true;
                    break;

                case CharacterSkinId.DEVIL:
                    profile.DevilCharacterSkinUnlocked = true;
                    break;

                case CharacterSkinId.DRACULA:
                    profile.DraculaCharacterSkinUnlocked = true;
                    break;

                case CharacterSkinId.EXECUTIONER:
                    profile.ExecutionerCharacterSkinUnlocked = true;
                    break;

                case CharacterSkinId.FRANKENSTEIN:
                    profile.FrankensteinCharacterSkinUnlocked = true;
                    break;

                case CharacterSkinId.FREDDY:
                    profile.FreddyCharacterSkinUnlocked = true;
                    break;

                case CharacterSkinId.GHOST:
                    profile.GhostCharacterSkinUnlocked = true;
                    break;

                case CharacterSkinId.JACK:
                    profile.JackCharacterSkinUnlocked = true;
                    break;

                case CharacterSkinId.JAPAN_GIRL:
                    profile.JapanGirlCharacterSkinUnlocked = true;
                    break;

                case CharacterSkinId.JASON:
                    profile.JasonCharacterSkinUnlocked = true;
                    break;

                case CharacterSkinId.KITTY:
                    profile.KittyCharacterSkinUnlocked = true;
                    break;

                case CharacterSkinId.LECTOR:
                    profile.LectorCharacterSkinUnlocked = true;
                    break;

                case CharacterSkinId.MEXICO:
                    profile.MexicoCharacterSkinUnlocked = true;
                    break;

                case CharacterSkinId.POOR:
                    profile.PoorCharacterSkinUnlocked = true;
                    break;

                case CharacterSkinId.SCARECROW:
                    profile.ScarecrowCharacterSkinUnlocked = true;
                    break;

                case CharacterSkinId.SCREAM:
                    profile.ScreamCharacterSkinUnlocked = true;
                    break;

                case CharacterSkinId.SKELETON:
                    profile.SkeletonCharacterSkinUnlocked = true;
                    break;

                case CharacterSkinId.WITCH:
                    profile.WitchCharacterSkinUnlocked = true;
                    break;

                case CharacterSkinId.ZOMBIE:
                    profile.ZombieCharacterSkinUnlocked = true;
                    break;

                case CharacterSkinId.BABA_YAGA:
                    profile.BabaYagaCharacterSkinUnlocked = true;
                    break;

                case CharacterSkinId.BEAR:
                    profile.BearCharacterSkinUnlocked = true;
                    break;

                case CharacterSkinId.CHINESE:
                    profile.ChineseCharacterSkinUnlocked = true;
                    break;

                case CharacterSkinId.CHRISTMAS_ANGEL:
                    profile.ChristmasAngelCharacterSkinUnlocked = true;
                    break;

                case CharacterSkinId.CHRISTMAS_ELF:
                    profile.ChristmasElfCharacterSkinUnlocked = true;
                    break;

                case CharacterSkinId.CHRISTMAS_TREE:
                    profile.ChristmasTreeCharacterSkinUnlocked = true;
                    break;

                case CharacterSkinId.COWBOY:
                    profile.CowboyCharacterSkinUnlocked = true;
                    break;

                case CharacterSkinId.DEER:
                    profile.DeerCharacterSkinUnlocked = true;
                    break;

                case CharacterSkinId.FAIRY_WINX:
                    profile.FairyWinxCharacterSkinUnlocked = true;
                    break;

                case CharacterSkinId.FATHER_FROST:
                    profile.FatherFrostCharacterSkinUnlocked = true;
                    break;

                case CharacterSkinId.FINN_THE_HUMAN:
                    profile.FinnTheHumanCharacterSkinUnlocked = true;
                    break;

                case CharacterSkinId.FOX:
                    profile.FoxCharacterSkinUnlocked = true;
                    break;

                case CharacterSkinId.GNOME:
                    profile.GnomeCharacterSkinUnlocked = true;
                    break;

                case CharacterSkinId.JACK_SPARROW:
                    profile.JackSparrowCharacterSkinUnlocked = true;
                    break;

                case CharacterSkinId.KUNG_FU_PANDA:
                    profile.KungFuPandaCharacterSkinUnlocked = true;
                    break;

                case CharacterSkinId.MINION:
                    profile.MinionCharacterSkinUnlocked = true;
                    break;

                case CharacterSkinId.MONKEY:
                    profile.MonkeyCharacterSkinUnlocked = true;
                    break;

                case CharacterSkinId.MUSKETEER:
                    profile.MusketeerCharacterSkinUnlocked = true;
                    break;

                case CharacterSkinId.NARUTO:
                    profile.NarutoCharacterSkinUnlocked = true;
                    break;

                case CharacterSkinId.NINJA_TURTLE:
                    profile.NinjaTurtleCharacterSkinUnlocked = true;
                    break;

                case CharacterSkinId.RABBIT:
                    profile.RabbitCharacterSkinUnlocked = true;
                    break;

                case CharacterSkinId.ROBIN_HOOD:
                    profile.RobinHoodCharacterSkinUnlocked = true;
                    break;

                case CharacterSkinId.SAILOR_MOON:
                    profile.SailorMoonCharacterSkinUnlocked = true;
                    break;

                case CharacterSkinId.SANTA_CLAUS:
                    profile.SantaClausCharacterSkinUnlocked = true;
                    break;

                case CharacterSkinId.SNOW_MAIDEN:
                    profile.SnowMaidenCharacterSkinUnlocked = true;
                    break;

                case CharacterSkinId.SNOW_WHITE:
                    profile.SnowWhiteCharacterSkinUnlocked = true;
                    break;

                case CharacterSkinId.SNOWFLAKE:
                    profile.SnowflakeCharacterSkinUnlocked = true;
                    break;

                case CharacterSkinId.SNOWMAN:
                    profile.SnowmanCharacterSkinUnlocked = true;
                    break;

                case CharacterSkinId.SOUTH_PARK:
                    profile.SouthParkCharacterSkinUnlocked = true;
                    break;

                case CharacterSkinId.SPIDERMAN:
                    profile.SpidermanCharacterSkinUnlocked = true;
                    break;

                case CharacterSkinId.SQUIRREL:
                    profile.SquirrelCharacterSkinUnlocked = true;
                    break;

                case CharacterSkinId.STORM_TROOPER:
                    profile.StormTrooperCharacterSkinUnlocked = true;
                    break;

                case CharacterSkinId.TELETUBBY_PO:
                    profile.TeletubbyPoCharacterSkinUnlocked = true;
                    break;

                case CharacterSkinId.TRANSFORMER:
                    profile.TransformerCharacterSkinUnlocked = true;
                    break;

                case CharacterSkinId.UNICORN:
                    profile.UnicornCharacterSkinUnlocked = true;
                    break;
            }
        }

        /// <summary>
        /// Picks the resource group and asset name for the id, switches the background theme to
        /// match, then records the choice here and in the profile. It does not consult
        /// IsSkinUnlocked, so a locked id is applied just like an unlocked one.
        /// </summary>
        public void ChangeSkin(CharacterSkinId id)
        {
            // Requesting the skin already in CurrentSkinId returns before any loading, background
            // change or profile write, so repeated calls with the current skin do nothing.
            if (id == CurrentSkinId)
                return;

            // Each matched case makes exactly two calls. An id not listed here skips both but
            // still reaches the assignments at the end of the method.
            switch (id)
            {
                // DEFAULT loads from the base group with the DEFAULT background. Every other id
                // pairs its group with a theme: the Halloween group with HALLOWEEN and the
                // Christmas group with CHRISTMAS.
                case CharacterSkinId.DEFAULT:
                    // The character is requested first. If its asset must be loaded, this call
                    // returns after starting the load, and the background call below runs at once
                    // without waiting for the character to appear.
                    ChangeSkin("Skins/Characters", "Default");
                    // Requires BackgroundSkinManager.Instance to exist. It is called for every
                    // matched id without checking which theme is showing; whether a repeated theme
                    // is skipped is up to that manager.
                    BackgroundSkinManager.Instance.ChangeSkin(BackgroundSkinId.DEFAULT);
                    break;

                // The asset name must match the name the resource manager holds in the Halloween
                // group. This set corresponds to indexes 1 to 20 in the conversion tables below.
                case CharacterSkinId.BEETLEJUICE:
                    ChangeSkin("Skins/Characters/Halloween", "Beetlejuice");
                    BackgroundSkinManager.Instance.ChangeSkin(BackgroundSkinId.HALLOWEEN);
                    break;

                case CharacterSkinId.CLOWN:
                    ChangeSkin("Skins/Characters/Halloween", "Clown");
                    BackgroundSkinManager.Instance.ChangeSkin(BackgroundSkinId.HALLOWEEN);
                    break;

                case CharacterSkinId.DEVIL:
                    ChangeSkin("Skins/Characters/Halloween", "Devil");
                    BackgroundSkinManager.Instance.ChangeSkin(BackgroundSkinId.HALLOWEEN);
                    break;

                case CharacterSkinId.DRACULA:
                    ChangeSkin("Skins/Characters/Halloween", "Dracula");
                    BackgroundSkinManager.Instance.ChangeSkin(BackgroundSkinId.HALLOWEEN);
                    break;

                case CharacterSkinId.EXECUTIONER:
                    ChangeSkin("Skins/Characters/Halloween", "Executioner");
                    BackgroundSkinManager.Instance.ChangeSkin(BackgroundSkinId.HALLOWEEN);
                    break;

                case CharacterSkinId.FRANKENSTEIN:
                    ChangeSkin("Skins/Characters/Halloween", "Frankenstein");
                    BackgroundSkinManager.Instance.ChangeSkin(BackgroundSkinId.HALLOWEEN);
                    break;

                case CharacterSkinId.FREDDY:
                    ChangeSkin("Skins/Characters/Halloween", "Freddy");
                    BackgroundSkinManager.Instance.ChangeSkin(BackgroundSkinId.HALLOWEEN);
                    break;

                case CharacterSkinId.GHOST:
                    ChangeSkin("Skins/Characters/Halloween", "Ghost");
                    BackgroundSkinManager.Instance.ChangeSkin(BackgroundSkinId.HALLOWEEN);
                    break;

                case CharacterSkinId.JACK:
                    ChangeSkin("Skins/Characters/Halloween", "Jack");
                    BackgroundSkinManager.Instance.ChangeSkin(BackgroundSkinId.HALLOWEEN);
                    break;

                case CharacterSkinId.JAPAN_GIRL:
                    ChangeSkin("Skins/Characters/Halloween", "JapanGirl");
                    BackgroundSkinManager.Instance.ChangeSkin(BackgroundSkinId.HALLOWEEN);
                    break;

                case CharacterSkinId.JASON:
                    ChangeSkin("Skins/Characters/Halloween", "Jason");
                    BackgroundSkinManager.Instance.ChangeSkin(BackgroundSkinId.HALLOWEEN);
                    break;

                case CharacterSkinId.KITTY:
                    ChangeSkin("Skins/Characters/Halloween", "Kitty");
                    BackgroundSkinManager.Instance.ChangeSkin(BackgroundSkinId.HALLOWEEN);
                    break;

                case CharacterSkinId.LECTOR:
                    ChangeSkin("Skins/Characters/Halloween", "Lector");
                    BackgroundSkinManager.Instance.ChangeSkin(BackgroundSkinId.HALLOWEEN);
                    break;

                case CharacterSkinId.MEXICO:
                    ChangeSkin("Skins/Characters/Halloween", "Mexico");
                    BackgroundSkinManager.Instance.ChangeSkin(BackgroundSkinId.HALLOWEEN);
                    break;

                case CharacterSkinId.POOR:
                    ChangeSkin("Skins/Characters/Halloween", "Poor");
                    BackgroundSkinManager.Instance.ChangeSkin(BackgroundSkinId.HALLOWEEN);
                    break;

                case CharacterSkinId.SCARECROW:
                    ChangeSkin("Skins/Characters/Halloween", "Scarecrow");
                    BackgroundSkinManager.Instance.ChangeSkin(BackgroundSkinId.HALLOWEEN);
                    break;

                case CharacterSkinId.SCREAM:
                    ChangeSkin("Skins/Characters/Halloween", "Scream");
                    BackgroundSkinManager.Instance.ChangeSkin(BackgroundSkinId.HALLOWEEN);
                    break;

                case CharacterSkinId.SKELETON:
                    ChangeSkin("Skins/Characters/Halloween", "Skeleton");
                    BackgroundSkinManager.Instance.ChangeSkin(BackgroundSkinId.HALLOWEEN);
                    break;

                case CharacterSkinId.WITCH:
                    ChangeSkin("Skins/Characters/Halloween", "Witch");
                    BackgroundSkinManager.Instance.ChangeSkin(BackgroundSkinId.HALLOWEEN);
                    break;

                case CharacterSkinId.ZOMBIE:
                    ChangeSkin("Skins/Characters/Halloween", "Zombie");
                    BackgroundSkinManager.Instance.ChangeSkin(BackgroundSkinId.HALLOWEEN);
                    break;

                // The Christmas set starts here. It corresponds to indexes 201 to 235 in the
                // conversion tables, and every entry uses the Christmas group with the CHRISTMAS
                // background.
                case CharacterSkinId.BABA_YAGA:
                    ChangeSkin("Skins/Characters/Christmas", "BabaYaga");
                    BackgroundSkinManager.Instance.ChangeSkin(BackgroundSkinId.CHRISTMAS);
                    break;

                case CharacterSkinId.BEAR:
                    ChangeSkin("Skins/Characters/Christmas", "Bear");
                    BackgroundSkinManager.Instance.ChangeSkin(BackgroundSkinId.CHRISTMAS);
                    break;

                case CharacterSkinId.CHINESE:
                    ChangeSkin("Skins/Characters/Christmas", "Chinese");
                    BackgroundSkinManager.Instance.ChangeSkin(BackgroundSkinId.CHRISTMAS);
                    break;

                case CharacterSkinId.CHRISTMAS_ANGEL:
                    ChangeSkin("Skins/Characters/Christmas", "ChristmasAngel");
                    BackgroundSkinManager.Instance.ChangeSkin(BackgroundSkinId.CHRISTMAS);
                    break;

                case CharacterSkinId.CHRISTMAS_ELF:
                    ChangeSkin("Skins/Characters/Christmas", "ChristmasElf");
                    BackgroundSkinManager.Instance.ChangeSkin(BackgroundSkinId.CHRISTMAS);
                    break;

                case CharacterSkinId.CHRISTMAS_TREE:
                    ChangeSkin("Skins/Characters/Christmas", "ChristmasTree");
                    BackgroundSkinManager.Instance.ChangeSkin(BackgroundSkinId.CHRISTMAS);
                    break;

                case CharacterSkinId.COWBOY:
                    ChangeSkin("Skins/Characters/Christmas", "Cowboy");
                    BackgroundSkinManager.Instance.ChangeSkin(BackgroundSkinId.CHRISTMAS);
                    break;

                case CharacterSkinId.DEER:
                    ChangeSkin("Skins/Characters/Christmas", "Deer");
                    BackgroundSkinManager.Instance.ChangeSkin(BackgroundSkinId.CHRISTMAS);
                    break;

                case CharacterSkinId.FAIRY_WINX:
                    ChangeSkin("Skins/Characters/Christmas", "FairyWinx");
                    BackgroundSkinManager.Instance.ChangeSkin(BackgroundSkinId.CHRISTMAS);
                    break;

                case CharacterSkinId.FATHER_FROST:
                    ChangeSkin("Skins/Characters/Christmas", "FatherFrost");
                    BackgroundSkinManager.Instance.ChangeSkin(BackgroundSkinId.CHRISTMAS);
                    break;

                case CharacterSkinId.FINN_THE_HUMAN:
                    ChangeSkin("Skins/Characters/Christmas", "FinnTheHuman");
                    BackgroundSkinManager.Instance.ChangeSkin(BackgroundSkinId.CHRISTMAS);
                    break;

                case CharacterSkinId.FOX:
                    ChangeSkin("Skins/Characters/Christmas", "Fox");
                    BackgroundSkinManager.Instance.ChangeSkin(BackgroundSkinId.CHRISTMAS);
                    break;

                case CharacterSkinId.GNOME:
                    ChangeSkin("Skins/Characters/Christmas", "Gnome");
                    BackgroundSkinManager.Instance.ChangeSkin(BackgroundSkinId.CHRISTMAS);
                    break;

                case CharacterSkinId.JACK_SPARROW:
                    ChangeSkin("Skins/Characters/Christmas", "JackSparrow");
                    BackgroundSkinManager.Instance.ChangeSkin(BackgroundSkinId.CHRISTMAS);
                    break;

                case CharacterSkinId.KUNG_FU_PANDA:
                    ChangeSkin("Skins/Characters/Christmas", "KungFuPanda");
                    BackgroundSkinManager.Instance.ChangeSkin(BackgroundSkinId.CHRISTMAS);
                    break;

                case CharacterSkinId.MINION:
                    ChangeSkin("Skins/Characters/Christmas", "Minion");
                    BackgroundSkinManager.Instance.ChangeSkin(BackgroundSkinId.CHRISTMAS);
                    break;

                case CharacterSkinId.MONKEY:
                    ChangeSkin("Skins/Characters/Christmas", "Monkey");
                    BackgroundSkinManager.Instance.ChangeSkin(BackgroundSkinId.CHRISTMAS);
                    break;

                case CharacterSkinId.MUSKETEER:
                    ChangeSkin("Skins/Characters/Christmas", "Musketeer");
                    BackgroundSkinManager.Instance.ChangeSkin(BackgroundSkinId.CHRISTMAS);
                    break;

                case CharacterSkinId.NARUTO:
                    ChangeSkin("Skins/Characters/Christmas", "Naruto");
                    BackgroundSkinManager.Instance.ChangeSkin(BackgroundSkinId.CHRISTMAS);
                    break;

                case CharacterSkinId.NINJA_TURTLE:
                    ChangeSkin("Skins/Characters/Christmas", "NinjaTurtle");
                    BackgroundSkinManager.Instance.ChangeSkin(BackgroundSkinId.CHRISTMAS);
                    break;

                case CharacterSkinId.RABBIT:
                    ChangeSkin("Skins/Characters/Christmas", "Rabbit");
                    BackgroundSkinManager.Instance.ChangeSkin(BackgroundSkinId.CHRISTMAS);
                    break;

                case CharacterSkinId.ROBIN_HOOD:
                    ChangeSkin("Skins/Characters/Christmas", "RobinHood");
                    BackgroundSkinManager.Instance.ChangeSkin(BackgroundSkinId.CHRISTMAS);
                    break;

                case CharacterSkinId.SAILOR_MOON:
                    ChangeSkin("Skins/Characters/Christmas", "SailorMoon");
                    BackgroundSkinManager.Instance.ChangeSkin(BackgroundSkinId.CHRISTMAS);
                    break;

                case CharacterSkinId.SANTA_CLAUS:
                    ChangeSkin("Skins/Characters/Christmas", "SantaClaus");
                    BackgroundSkinManager.Instance.ChangeSkin(BackgroundSkinId.CHRISTMAS);
                    break;

                case CharacterSkinId.SNOW_MAIDEN:
                    ChangeSkin("Skins/Characters/Christmas", "SnowMaiden");
                    BackgroundSkinManager.Instance.ChangeSkin(BackgroundSkinId.CHRISTMAS);
                    break;

                case CharacterSkinId.SNOW_WHITE:
                    ChangeSkin("Skins/Characters/Christmas", "SnowWhite");
                    BackgroundSkinManager.Instance.ChangeSkin(BackgroundSkinId.CHRISTMAS);
                    break;

                case CharacterSkinId.SNOWFLAKE:
                    ChangeSkin("Skins/Characters/Christmas", "Snowflake");
                    BackgroundSkinManager.Instance.ChangeSkin(BackgroundSkinId.CHRISTMAS);
                    break;

                case CharacterSkinId.SNOWMAN:
                    ChangeSkin("Skins/Characters/Christmas", "Snowman");
                    BackgroundSkinManager.Instance.ChangeSkin(BackgroundSkinId.CHRISTMAS);
                    break;

                case CharacterSkinId.SOUTH_PARK:
                    ChangeSkin("Skins/Characters/Christmas", "SouthPark");
                    BackgroundSkinManager.Instance.ChangeSkin(BackgroundSkinId.CHRISTMAS);
                    break;

                case CharacterSkinId.SPIDERMAN:
                    ChangeSkin("Skins/Characters/Christmas", "Spiderman");
                    BackgroundSkinManager.Instance.ChangeSkin(BackgroundSkinId.CHRISTMAS);
                    break;

                case CharacterSkinId.SQUIRREL:
                    ChangeSkin("Skins/Characters/Christmas", "Squirrel");
                    BackgroundSkinManager.Instance.ChangeSkin(BackgroundSkinId.CHRISTMAS);
                    break;

                case CharacterSkinId.STORM_TROOPER:
                    ChangeSkin("Skins/Characters/Christmas", "StormTrooper");
                    BackgroundSkinManager.Instance.ChangeSkin(BackgroundSkinId.CHRISTMAS);
                    break;

                case CharacterSkinId.TELETUBBY_PO:
                    ChangeSkin("Skins/Characters/Christmas", "TeletubbyPo");
                    BackgroundSkinManager.Instance.ChangeSkin(BackgroundSkinId.CHRISTMAS);
                    break;

                case CharacterSkinId.TRANSFORMER:
                    ChangeSkin("Skins/Characters/Christmas", "Transformer");
                    BackgroundSkinManager.Instance.ChangeSkin(BackgroundSkinId.CHRISTMAS);
                    break;

                case CharacterSkinId.UNICORN:
                    ChangeSkin("Skins/Characters/Christmas", "Unicorn");
                    BackgroundSkinManager.Instance.ChangeSkin(BackgroundSkinId.CHRISTMAS);
                    break;
            }

            // Recorded whether the asset was instantiated at once or is still loading, and also
            // for an id with no case above, where nothing was loaded.
            CurrentSkinId = id;
            // Stores the choice on the profile as an int, which Initialize reads back. For
            // example, SNOWMAN is stored as 228, and DEFAULT or any unmapped id is stored as 0.
            ProfileAssistant.Instance.CurrentCharacterSkinIndex = CharacterSkinIdToInt(id);
        }

        /// <summary>
        /// Overload taking a group and an asset name, called by the enum version above. It either
        /// shows the asset now or leaves that to OnResourceLoadedEventHandler.
        /// </summary>
        private void ChangeSkin(string resourceGroupName, string resourceName)
        {
            var manager = ResourceManager.Instance;
            // Looks the resource up by group and name on every call. The returned object reports
            // whether its asset is currently in memory.
            var resource = manager.GetResource(resourceGroupName, resourceName);

            // An already loaded resource is used synchronously, so no loading panel is shown and
            // the load event plays no part.
            if (resource.IsLoaded)
            {
                // Creates a new scene object from the asset. This class keeps no reference to it,
                // so nothing here replaces or removes an earlier skin object.
                Instantiate(resource.Asset);
                // Released right after instantiating, the same way the load handler does once it
                // has created its object.
                resource.Unload();
            }
            else
            {
                // The panel is shown before the load starts, so it is already visible whenever
                // completion is reported. WaitRoutine hides it after the handler runs.
                GameplaySceneController.Instance.ShowLoadingPanel();
                // Returns immediately. The asset is instantiated later by
                // OnResourceLoadedEventHandler when ResourceEvents reports this resource as
                // loaded.
                resource.LoadAsync();
            }
        }

        /// <summary>
        /// Turns the profile's stored int into an id. Halloween skins use 1 to 20 and Christmas
        /// skins 201 to 235, leaving 21 to 200 unused.
        /// </summary>
        private CharacterSkinId IntToCharacterSkinId(int index)
        {
            switch (index)
            {
                // C# has no octal literals, so values with leading zeros are plain decimals: 010
                // is ten and 020 is twenty.
                case 001: return CharacterSkinId.BEETLEJUICE;
                case 002: return CharacterSkinId.CLOWN;
                case 003: return CharacterSkinId.DEVIL;
                case 004: return CharacterSkinId.DRACULA;
                case 005: return CharacterSkinId.EXECUTIONER;
                case 006: return CharacterSkinId.FRANKENSTEIN;
                case 007: return CharacterSkinId.FREDDY;
                case 008: return CharacterSkinId.GHOST;
                case 009: return CharacterSkinId.JACK;
                case 010: return CharacterSkinId.JAPAN_GIRL;
                case 011: return CharacterSkinId.JASON;
                case 012: return CharacterSkinId.KITTY;
                case 013: return CharacterSkinId.LECTOR;
                case 014: return CharacterSkinId.MEXICO;
                case 015: return CharacterSkinId.POOR;
                case 016: return CharacterSkinId.SCARECROW;
                case 017: return CharacterSkinId.SCREAM;
                case 018: return CharacterSkinId.SKELETON;
                case 019: return CharacterSkinId.WITCH;
                case 020: return CharacterSkinId.ZOMBIE;

                // The Christmas block starts at 201, so values such as 100 or 236 match no case.
                case 201: return CharacterSkinId.BABA_YAGA;
                case 202: return CharacterSkinId.BEAR;
                case 203: return CharacterSkinId.CHINESE;
                case 204: return CharacterSkinId.CHRISTMAS_ANGEL;
                case 205: return CharacterSkinId.CHRISTMAS_ELF;
                case 206: return CharacterSkinId.CHRISTMAS_TREE;
                case 207: return CharacterSkinId.COWBOY;
                case 208: return CharacterSkinId.DEER;
                case 209: return CharacterSkinId.FAIRY_WINX;
                case 210: return CharacterSkinId.FATHER_FROST;
                case 211: return CharacterSkinId.FINN_THE_HUMAN;
                case 212: return CharacterSkinId.FOX;
                case 213: return CharacterSkinId.GNOME;
                case 214: return CharacterSkinId.JACK_SPARROW;
                case 215: return CharacterSkinId.KUNG_FU_PANDA;
                case 216: return CharacterSkinId.MINION;
                case 217: return CharacterSkinId.MONKEY;
                case 218: return CharacterSkinId.MUSKETEER;
                case 219: return CharacterSkinId.NARUTO;
                case 220: return CharacterSkinId.NINJA_TURTLE;
                case 221: return CharacterSkinId.RABBIT;
                case 222: return CharacterSkinId.ROBIN_HOOD;
                case 223: return CharacterSkinId.SAILOR_MOON;
                case 224: return CharacterSkinId.SANTA_CLAUS;
                case 225: return CharacterSkinId.SNOW_MAIDEN;
                case 226: return CharacterSkinId.SNOW_WHITE;
                case 227: return CharacterSkinId.SNOWFLAKE;
                case 228: return CharacterSkinId.SNOWMAN;
                case 229: return CharacterSkinId.SOUTH_PARK;
                case 230: return CharacterSkinId.SPIDERMAN;
                case 231: return CharacterSkinId.SQUIRREL;
                case 232: return CharacterSkinId.STORM_TROOPER;
                case 233: return CharacterSkinId.TELETUBBY_PO;
                case 234: return CharacterSkinId.TRANSFORMER;
                case 235: return CharacterSkinId.UNICORN;
            }

            // Any other value, including 0, negatives and the gap between the two ranges, maps to
            // DEFAULT instead of failing, so a bad or outdated stored index still yields a usable
            // skin.
            return CharacterSkinId.DEFAULT;
        }

        /// <summary>
        /// Inverse of IntToCharacterSkinId. Both tables must stay in step, or a saved skin is
        /// restored as a different one. For example, KITTY gives 12, and 12 reads back as KITTY.
        /// </summary>
        private int CharacterSkinIdToInt(CharacterSkinId id)
        {
            switch (id)
            {
                // Halloween ids take 1 to 20 in the same order as the reverse table.
                case CharacterSkinId.BEETLEJUICE: return 001;
                case CharacterSkinId.CLOWN: return 002;
                case CharacterSkinId.DEVIL: return 003;
                case CharacterSkinId.DRACULA: return 004;
                case CharacterSkinId.EXECUTIONER: return 005;
                case CharacterSkinId.FRANKENSTEIN: return 006;
                case CharacterSkinId.FREDDY: return 007;
                case CharacterSkinId.GHOST: return 008;
                case CharacterSkinId.JACK: return 009;
                case CharacterSkinId.JAPAN_GIRL: return 010;
                case CharacterSkinId.JASON: return 011;
                case CharacterSkinId.KITTY: return 012;
                case CharacterSkinId.LECTOR: return 013;
                case CharacterSkinId.MEXICO: return 014;
                case CharacterSkinId.POOR: return 015;
                case CharacterSkinId.SCARECROW: return 016;
                case CharacterSkinId.SCREAM: return 017;
                case CharacterSkinId.SKELETON: return 018;
                case CharacterSkinId.WITCH: return 019;
                case CharacterSkinId.ZOMBIE: return 020;

                // Christmas ids take 201 to 235, matching the reverse table entry for entry.
                case CharacterSkinId.BABA_YAGA: return 201;
                case CharacterSkinId.BEAR: return 202;
                case CharacterSkinId.CHINESE: return 203;
                case CharacterSkinId.CHRISTMAS_ANGEL: return 204;
                case CharacterSkinId.CHRISTMAS_ELF: return 205;
                case CharacterSkinId.CHRISTMAS_TREE: return 206;
                case CharacterSkinId.COWBOY: return 207;
                case CharacterSkinId.DEER: return 208;
                case CharacterSkinId.FAIRY_WINX: return 209;
                case CharacterSkinId.FATHER_FROST: return 210;
                case CharacterSkinId.FINN_THE_HUMAN: return 211;
                case CharacterSkinId.FOX: return 212;
                case CharacterSkinId.GNOME: return 213;
                case CharacterSkinId.JACK_SPARROW: return 214;
                case CharacterSkinId.KUNG_FU_PANDA: return 215;
                case CharacterSkinId.MINION: return 216;
                case CharacterSkinId.MONKEY: return 217;
                case CharacterSkinId.MUSKETEER: return 218;
                case CharacterSkinId.NARUTO: return 219;
                case CharacterSkinId.NINJA_TURTLE: return 220;
                case CharacterSkinId.RABBIT: return 221;
                case CharacterSkinId.ROBIN_HOOD: return 222;
                case CharacterSkinId.SAILOR_MOON: return 223;
                case CharacterSkinId.SANTA_CLAUS: return 224;
                case CharacterSkinId.SNOW_MAIDEN: return 225;
                case CharacterSkinId.SNOW_WHITE: return 226;
                case CharacterSkinId.SNOWFLAKE: return 227;
                case CharacterSkinId.SNOWMAN: return 228;
                case CharacterSkinId.SOUTH_PARK: return 229;
                case CharacterSkinId.SPIDERMAN: return 230;
                case CharacterSkinId.SQUIRREL: return 231;
                case CharacterSkinId.STORM_TROOPER: return 232;
                case CharacterSkinId.TELETUBBY_PO: return 233;
                case CharacterSkinId.TRANSFORMER: return 234;
                case CharacterSkinId.UNICORN: return 235;
            }

            // DEFAULT and any id without a case are stored as 0, which IntToCharacterSkinId reads
            // back as DEFAULT.
            return 000;
        }

        /// <summary>
        /// Receives every resource that ResourceEvents reports as loaded, not only skins, but only
        /// while this component is enabled.
        /// </summary>
        private void OnResourceLoadedEventHandler(Resource resource)
        {
            // The filter uses only the group name, so any resource in one of these groups is
            // instantiated here, whichever code started its load.
            var groupName = resource.Group.Name;

            // These three strings must match the group names passed in ChangeSkin exactly, because
            // string inequality in C# is ordinal and case sensitive. Resources from other groups
            // are ignored.
            if (groupName != "Skins/Characters/Christmas" &&
                groupName != "Skins/Characters/Halloween" &&
                groupName != "Skins/Characters")
                return;

            // Same two steps as the already-loaded path in the private ChangeSkin: create the
            // scene object, then unload the resource.
            Instantiate(resource.Asset);
            resource.Unload();

            // Started once for each matched load, so two loads finishing close together run two
            // timers, and each of them hides the panel.
            StartCoroutine(WaitRoutine());
        }

        /// <summary>
        /// Keeps the loading panel up for a short delay after the skin object has been created,
        /// then hides it.
        /// </summary>
        private IEnumerator WaitRoutine()
        {
            // WaitForSeconds counts scaled time, so with Time.timeScale at 0 the panel stays until
            // time runs again. The coroutine also stops if this GameObject is deactivated or
            // destroyed during the wait, and the panel is then not hidden by this class.
            yield return new WaitForSeconds(1f);
            // Requires GameplaySceneController.Instance to still exist one second after the load
            // completes.
            GameplaySceneController.Instance.HideLoadingPanel();
        }
    }
}
