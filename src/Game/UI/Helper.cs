/*
 * Makes a UI element pulse in size whenever the player has enough points for at least one item or
 * character skin that is still locked, and returns it to normal size when no such skin remains.
 * Start launches a polling coroutine that checks IsUnlockAvailable every two seconds. When the
 * answer turns true, that coroutine starts a second, per-frame coroutine that grows and shrinks
 * the element's RectTransform. When the answer turns false, it stops that coroutine and resets the
 * scale. The handle of the pulse coroutine is the only state the two routines share, and it keeps
 * a second pulse from starting while one runs.
 */
using UnityEngine;
using System.Collections;

#region Game.UI
namespace Game.UI
{
    /// <summary>
    /// Both routines cast transform to RectTransform, so the object this sits on is expected to be
    /// a UI element; all other data is read from singletons at check time rather than from
    /// serialized fields.
    /// </summary>
    [DisallowMultipleComponent]
    public sealed class Helper : MonoBehaviour
    {
        /// <summary>
        /// Start runs once per component instance, so the polling loop is launched a single time
        /// and has no matching stop call.
        /// </summary>
        private void Start()
        {
            this.StartCoroutine(this.UpdateRoutine());
        }

        /// <summary>
        /// True as soon as any one check below finds a skin that is both affordable and still
        /// locked. It returns at the first hit, so the order of checks changes only how many
        /// manager calls are made, not the result. Example: with 400 points and DUMBBELL2 already
        /// unlocked, every item check fails because the next item price is 500, and the character
        /// block then returns true at FATHER_FROST (300) if that skin is still locked.
        /// </summary>
        private bool IsUnlockAvailable
        {
            get
            {
                GameplaySceneController gameplayController = GameplaySceneController.Instance;
                // Points are read once per evaluation, so every comparison below uses the same
                // total even if it changes while the chain runs.
                int userPointsValue = gameplayController.UserPointsValue;
                // Each item threshold here is compared independently of the shop entry's own
                // serialized price, so the two must be kept equal by hand for the pulse to agree
                // with what the shop lets the player unlock.
                Skins.ItemSkinManager itemSkinManager = Skins.ItemSkinManager.Instance;
                // DUMBBELL2 is the first item checked; there is no check for DUMBBELL1, which
                // ItemSkin treats as the default selection when none is set.
                if (userPointsValue >= 150 && !itemSkinManager.IsSkinUnlocked(Skins.ItemSkinId.DUMBBELL2))
                {
                    return true;
                }
                if (userPointsValue >= 500 && !itemSkinManager.IsSkinUnlocked(Skins.ItemSkinId.DUMBBELL3))
                {
                    return true;
                }
                if (userPointsValue >= 1500 && !itemSkinManager.IsSkinUnlocked(Skins.ItemSkinId.DUMBBELL4))
                {
                    return true;
                }
                if (userPointsValue >= 2750 && !itemSkinManager.IsSkinUnlocked(Skins.ItemSkinId.BALOONS))
                {
                    return true;
                }
                if (userPointsValue >= 5000 && !itemSkinManager.IsSkinUnlocked(Skins.ItemSkinId.WATERMELONS))
                {
                    return true;
                }
                if (userPointsValue >= 7000 && !itemSkinManager.IsSkinUnlocked(Skins.ItemSkinId.BAGS))
                {
                    return true;
                }
                if (userPointsValue >= 12000 && !itemSkinManager.IsSkinUnlocked(Skins.ItemSkinId.PROTEIN))
                {
                    return true;
                }
                if (userPointsValue >= 20000 && !itemSkinManager.IsSkinUnlocked(Skins.ItemSkinId.WEIGHT10))
                {
                    return true;
                }
                if (userPointsValue >= 50000 && !itemSkinManager.IsSkinUnlocked(Skins.ItemSkinId.WEIGHT50))
                {
                    return true;
                }
                if (userPointsValue >= 100000 && !itemSkinManager.IsSkinUnlocked(Skins.ItemSkinId.WEIGHT100))
                {
                    return true;
                }
                if (userPointsValue >= 250000 && !itemSkinManager.IsSkinUnlocked(Skins.ItemSkinId.BOTTLES))
                {
                    return true;
                }
                if (userPointsValue >= 300000 && !itemSkinManager.IsSkinUnlocked(Skins.ItemSkinId.BARBELL1))
                {
                    return true;
                }
                if (userPointsValue >= 500000 && !itemSkinManager.IsSkinUnlocked(Skins.ItemSkinId.BARBELL2))
                {
                    return true;
                }
                if (userPointsValue >= 800000 && !itemSkinManager.IsSkinUnlocked(Skins.ItemSkinId.BARBELL3))
                {
                    return true;
                }
                if (userPointsValue >= 875000 && !itemSkinManager.IsSkinUnlocked(Skins.ItemSkinId.MUTTON))
                {
                    return true;
                }
                if (userPointsValue >= 975000 && !itemSkinManager.IsSkinUnlocked(Skins.ItemSkinId.PENGUINS))
                {
                    return true;
                }
                if (userPointsValue >= 1250000 && !itemSkinManager.IsSkinUnlocked(Skins.ItemSkinId.TOR_BARBELL))
                {
                    return true;
                }
                if (userPointsValue >= 1500000 && !itemSkinManager.IsSkinUnlocked(Skins.ItemSkinId.LAMA))
                {
                    return true;
                }
                if (userPointsValue >= 1850000 && !itemSkinManager.IsSkinUnlocked(Skins.ItemSkinId.GIFTS))
                {
                    return true;
                }
                if (userPointsValue >= 2000000 && !itemSkinManager.IsSkinUnlocked(Skins.ItemSkinId.CATS))
                {
                    return true;
                }
                if (userPointsValue >= 2500000 && !itemSkinManager.IsSkinUnlocked(Skins.ItemSkinId.BOAT))
                {
                    return true;
                }
                if (userPointsValue >= 3500000 && !itemSkinManager.IsSkinUnlocked(Skins.ItemSkinId.ANCHOR))
                {
                    return true;
                }
                if (userPointsValue >= 4500000 && !itemSkinManager.IsSkinUnlocked(Skins.ItemSkinId.POMPONS))
                {
                    return true;
                }
                if (userPointsValue >= 5500000 && !itemSkinManager.IsSkinUnlocked(Skins.ItemSkinId.CAR))
                {
                    return true;
                }
                // Thresholds keep growing by large steps from here; all of them still fit in an
                // int, whose maximum is about 2.1 billion.
                if (userPointsValue >= 10000000 && !itemSkinManager.IsSkinUnlocked(Skins.ItemSkinId.DOLPHIN))
                {
                    return true;
                }
                if (userPointsValue >= 50000000 && !itemSkinManager.IsSkinUnlocked(Skins.ItemSkinId.ICE))
                {
                    return true;
                }
                if (userPointsValue >= 100000000 && !itemSkinManager.IsSkinUnlocked(Skins.ItemSkinId.UFO))
                {
                    return true;
                }
                // At 1,000,000,000 this is the highest threshold in the item chain and is still
                // reachable by an int point total.
                if (userPointsValue >= 1000000000 && !itemSkinManager.IsSkinUnlocked(Skins.ItemSkinId.PLANET))
                {
                    return true;
                }

                // Character skins have their own manager and are tested against the same point
                // total; the item results above have no effect on these checks.
                Skins.CharacterSkinManager characterSkinManager = Skins.CharacterSkinManager.Instance;
                // Character checks only run when no item check matched, e.g. 7000 points with
                // every affordable item unlocked reaches this JACK check at 6000.
                if (userPointsValue >= 6000 && !characterSkinManager.IsSkinUnlocked(Skins.CharacterSkinId.JACK))
                {
                    return true;
                }
                if (userPointsValue >= 10000 && !characterSkinManager.IsSkinUnlocked(Skins.CharacterSkinId.GHOST))
                {
                    return true;
                }
                if (userPointsValue >= 30000 && !characterSkinManager.IsSkinUnlocked(Skins.CharacterSkinId.DRACULA))
                {
                    return true;
                }
                if (userPointsValue >= 75000 && !characterSkinManager.IsSkinUnlocked(Skins.CharacterSkinId.WITCH))
                {
                    return true;
                }
                if (userPointsValue >= 99000 && !characterSkinManager.IsSkinUnlocked(Skins.CharacterSkinId.KITTY))
                {
                    return true;
                }
                if (userPointsValue >= 100000 && !characterSkinManager.IsSkinUnlocked(Skins.CharacterSkinId.ZOMBIE))
                {
                    return true;
                }
                if (userPointsValue >= 160000 && !characterSkinManager.IsSkinUnlocked(Skins.CharacterSkinId.DEVIL))
                {
                    return true;
                }
                if (userPointsValue >= 210000 && !characterSkinManager.IsSkinUnlocked(Skins.CharacterSkinId.POOR))
                {
                    return true;
                }
                if (userPointsValue >= 290000 && !characterSkinManager.IsSkinUnlocked(Skins.CharacterSkinId.MEXICO))
                {
                    return true;
                }
                if (userPointsValue >= 375000 && !characterSkinManager.IsSkinUnlocked(Skins.CharacterSkinId.FRANKENSTEIN))
                {
                    return true;
                }
                if (userPointsValue >= 420000 && !characterSkinManager.IsSkinUnlocked(Skins.CharacterSkinId.SCREAM))
                {
                    return true;
                }
                if (userPointsValue >= 500000 && !characterSkinManager.IsSkinUnlocked(Skins.CharacterSkinId.CLOWN))
                {
                    return true;
                }
                if (userPointsValue >= 575000 && !characterSkinManager.IsSkinUnlocked(Skins.CharacterSkinId.BEETLEJUICE))
                {
                    return true;
                }
                if (userPointsValue >= 680000 && !characterSkinManager.IsSkinUnlocked(Skins.CharacterSkinId.SCARECROW))
                {
                    return true;
                }
                // FREDDY's 131313 is lower than the thresholds around it; since each check stands
                // alone, it still applies as soon as 131313 points are reached.
                if (userPointsValue >= 131313 && !characterSkinManager.IsSkinUnlocked(Skins.CharacterSkinId.FREDDY))
                {
                    return true;
                }
                if (userPointsValue >= 777777 && !characterSkinManager.IsSkinUnlocked(Skins.CharacterSkinId.SKELETON))
                {
                    return true;
                }
                if (userPointsValue >= 850000 && !characterSkinManager.IsSkinUnlocked(Skins.CharacterSkinId.JASON))
                {
                    return true;
                }
                if (userPointsValue >= 915000 && !characterSkinManager.IsSkinUnlocked(Skins.CharacterSkinId.EXECUTIONER))
                {
                    return true;
                }
                if (userPointsValue >= 999999 && !characterSkinManager.IsSkinUnlocked(Skins.CharacterSkinId.JAPAN_GIRL))
                {
                    return true;
                }
                if (userPointsValue >= 1000000 && !characterSkinManager.IsSkinUnlocked(Skins.CharacterSkinId.LECTOR))
                {
                    return true;
                }

                // This block covers the second set of character skins.
                if (userPointsValue >= 300 && !characterSkinManager.IsSkinUnlocked(Skins.CharacterSkinId.FATHER_FROST))
                {
                    return true;
                }
                if (userPointsValue >= 1000 && !characterSkinManager.IsSkinUnlocked(Skins.CharacterSkinId.SNOW_MAIDEN))
                {
                    return true;
                }
                if (userPointsValue >= 2000 && !characterSkinManager.IsSkinUnlocked(Skins.CharacterSkinId.CHINESE))
                {
                    return true;
                }
                if (userPointsValue >= 3000 && !characterSkinManager.IsSkinUnlocked(Skins.CharacterSkinId.UNICORN))
                {
                    return true;
                }
                if (userPointsValue >= 5500 && !characterSkinManager.IsSkinUnlocked(Skins.CharacterSkinId.MUSKETEER))
                {
                    return true;
                }
                if (userPointsValue >= 8000 && !characterSkinManager.IsSkinUnlocked(Skins.CharacterSkinId.CHRISTMAS_TREE))
                {
                    return true;
                }
                if (userPointsValue >= 15000 && !characterSkinManager.IsSkinUnlocked(Skins.CharacterSkinId.BEAR))
                {
                    return true;
                }
                if (userPointsValue >= 45000 && !characterSkinManager.IsSkinUnlocked(Skins.CharacterSkinId.SNOW_WHITE))
                {
                    return true;
                }
                if (userPointsValue >= 80000 && !characterSkinManager.IsSkinUnlocked(Skins.CharacterSkinId.KUNG_FU_PANDA))
                {
                    return true;
                }
                if (userPointsValue >= 120000 && !characterSkinManager.IsSkinUnlocked(Skins.CharacterSkinId.SANTA_CLAUS))
                {
                    return true;
                }
                if (userPointsValue >= 175000 && !characterSkinManager.IsSkinUnlocked(Skins.CharacterSkinId.CHRISTMAS_ANGEL))
                {
                    return true;
                }
                // MONKEY's 2016 sits among much larger thresholds but, like every check here,
                // applies on its own from 2016 points.
                if (userPointsValue >= 2016 && !characterSkinManager.IsSkinUnlocked(Skins.CharacterSkinId.MONKEY))
                {
                    return true;
                }
                if (userPointsValue >= 200000 && !characterSkinManager.IsSkinUnlocked(Skins.CharacterSkinId.CHRISTMAS_ELF))
                {
                    return true;
                }
                if (userPointsValue >= 240000 && !characterSkinManager.IsSkinUnlocked(Skins.CharacterSkinId.BABA_YAGA))
                {
                    return true;
                }
                if (userPointsValue >= 275000 && !characterSkinManager.IsSkinUnlocked(Skins.CharacterSkinId.SNOWMAN))
                {
                    return true;
                }
                if (userPointsValue >= 315000 && !characterSkinManager.IsSkinUnlocked(Skins.CharacterSkinId.SPIDERMAN))
                {
                    return true;
                }
                if (userPointsValue >= 350000 && !characterSkinManager.IsSkinUnlocked(Skins.CharacterSkinId.MINION))
                {
                    return true;
                }
                if (userPointsValue >= 400000 && !characterSkinManager.IsSkinUnlocked(Skins.CharacterSkinId.NINJA_TURTLE))
                {
                    return true;
                }
                if (userPointsValue >= 450000 && !characterSkinManager.IsSkinUnlocked(Skins.CharacterSkinId.FAIRY_WINX))
                {
                    return true;
                }
                if (userPointsValue >= 550000 && !characterSkinManager.IsSkinUnlocked(Skins.CharacterSkinId.FINN_THE_HUMAN))
                {
                    return true;
                }
                if (userPointsValue >= 560000 && !characterSkinManager.IsSkinUnlocked(Skins.CharacterSkinId.FOX))
                {
                    return true;
                }
                if (userPointsValue >= 570000 && !characterSkinManager.IsSkinUnlocked(Skins.CharacterSkinId.SNOWFLAKE))
                {
                    return true;
                }
                if (userPointsValue >= 580000 && !characterSkinManager.IsSkinUnlocked(Skins.CharacterSkinId.COWBOY))
                {
                    return true;
                }
                if (userPointsValue >= 590000 && !characterSkinManager.IsSkinUnlocked(Skins.CharacterSkinId.SQUIRREL))
                {
                    return true;
                }
                // Thresholds from here to the end of the chain climb in steps of tens of thousands
                // up to 1,200,000.
                if (userPointsValue >= 600000 && !characterSkinManager.IsSkinUnlocked(Skins.CharacterSkinId.TELETUBBY_PO))
                {
                    return true;
                }
                if (userPointsValue >= 620000 && !characterSkinManager.IsSkinUnlocked(Skins.CharacterSkinId.ROBIN_HOOD))
                {
                    return true;
                }
                if (userPointsValue >= 650000 && !characterSkinManager.IsSkinUnlocked(Skins.CharacterSkinId.SAILOR_MOON))
                {
                    return true;
                }
                if (userPointsValue >= 675000 && !characterSkinManager.IsSkinUnlocked(Skins.CharacterSkinId.JACK_SPARROW))
                {
                    return true;
                }
                if (userPointsValue >= 700000 && !characterSkinManager.IsSkinUnlocked(Skins.CharacterSkinId.RABBIT))
                {
                    return true;
                }
                if (userPointsValue >= 750000 && !characterSkinManager.IsSkinUnlocked(Skins.CharacterSkinId.SOUTH_PARK))
                {
                    return true;
                }
                if (userPointsValue >= 820000 && !characterSkinManager.IsSkinUnlocked(Skins.CharacterSkinId.DEER))
                {
                    return true;
                }
                if (userPointsValue >= 900000 && !characterSkinManager.IsSkinUnlocked(Skins.CharacterSkinId.NARUTO))
                {
                    return true;
                }
                if (userPointsValue >= 950000 && !characterSkinManager.IsSkinUnlocked(Skins.CharacterSkinId.STORM_TROOPER))
                {
                    return true;
                }
                if (userPointsValue >= 1100000 && !characterSkinManager.IsSkinUnlocked(Skins.CharacterSkinId.TRANSFORMER))
                {
                    return true;
                }
                if (userPointsValue >= 1200000 && !characterSkinManager.IsSkinUnlocked(Skins.CharacterSkinId.GNOME))
                {
                    return true;
                }

                // Reached only when every listed skin is either unlocked or priced above the
                // current total; 0 or any total below 150 always lands here because 150 is the
                // lowest threshold.
                return false;
            }
        }

        /// <summary>
        /// Handle of the running pulse coroutine, or null when none runs; UpdateRoutine uses it
        /// both to avoid starting a second pulse and to know what to stop.
        /// </summary>
        private Coroutine UpdateSizeCoroutine { get; set; }

        /// <summary>
        /// Polls every two seconds rather than every frame because IsUnlockAvailable can make a
        /// long chain of manager lookups on each call.
        /// </summary>
        private IEnumerator UpdateRoutine()
        {
            // Fetched once and reused to reset the scale whenever the pulse is stopped.
            RectTransform rectTransform = this.transform as RectTransform;
            while (true)
            {
                if (this.IsUnlockAvailable)
                {
                    // Without this null check, each true result would start another pulse, and
                    // each running pulse would add its own scale step every frame.
                    if (this.UpdateSizeCoroutine == null)
                    {
                        this.UpdateSizeCoroutine = this.StartCoroutine(this.UpdateSizeRoutine());
                    }
                }
                else
                {
                    if (this.UpdateSizeCoroutine != null)
                    {
                        this.StopCoroutine(this.UpdateSizeCoroutine);
                        this.UpdateSizeCoroutine = null;
                        // The pulse can be stopped mid-swing anywhere around 1.0 to 1.1, so the
                        // scale is set back to one; otherwise the element would stay enlarged or
                        // shrunk.
                        rectTransform.localScale = Vector3.one;
                    }
                }

                // Changes in points or unlock state therefore take effect within up to two
                // seconds.
                yield return new WaitForSeconds(2.0f);
            }
        }

        /// <summary>
        /// Swings x and y scale between roughly 1.0 and 1.1 at 0.3 units per second, so one full
        /// up-and-down cycle takes about 0.67 seconds whatever the frame rate; z scale is left
        /// unchanged.
        /// </summary>
        private IEnumerator UpdateSizeRoutine()
        {
            RectTransform rectTransform = this.transform as RectTransform;
            // Starts in the shrinking phase, so the first frames push the scale just below 1.0
            // before it turns and grows.
            bool scaleUp = false;
            while (true)
            {
                // The current scale is read back each frame instead of kept locally, so the swing
                // continues from wherever the scale stands.
                Vector3 localScale = rectTransform.localScale;
                if (scaleUp)
                {
                    localScale.x += 0.3f * Time.deltaTime;
                    localScale.y += 0.3f * Time.deltaTime;
                    // Only x is tested, and y gets identical steps, so y tracks x as long as both
                    // started equal. The limit is checked after the step, so the scale can pass
                    // 1.1 by one frame's step, e.g. 0.005 at 60 frames per second.
                    if (localScale.x > 1.1f)
                    {
                        scaleUp = false;
                    }
                }
                else
                {
                    localScale.x -= 0.3f * Time.deltaTime;
                    localScale.y -= 0.3f * Time.deltaTime;
                    // The same one-step overshoot applies below 1.0 on the way down.
                    if (localScale.x < 1.0f)
                    {
                        scaleUp = true;
                    }
                }

                rectTransform.localScale = localScale;
                // Yielding null resumes on the next frame, which is why each step is multiplied by
                // Time.deltaTime.
                yield return null;
            }
        }
    }
}
#endregion
