/*
 * Chooses the platform-specific web services object at startup and provides static coroutines and
 * callbacks for the game service and in-app billing. These sync the player's point total, unlock
 * point achievements, set up billing and restore purchases. The coroutines hold no state and must
 * be started by a MonoBehaviour's StartCoroutine; each loop runs until its host stops it, waiting
 * SYNCHRONIZE_TIMEOUT seconds between passes. Purchases go through the OPEN_IAB wrapper from
 * WebServiceUtils, and restored products become character skin unlocks and a change to the ad flag
 * on GameplaySceneController.
 */
using System.Collections;
using System.Collections.Generic;
using Cyvatix.WebServices;
using UnityEngine;
using Game.Assistants;
using Game.Skins;

public class WebServiceHelpers : MonoBehaviour
{
    private const float WAIT_TIMEOUT = 10.0f;
    private const float SYNCHRONIZE_TIMEOUT = 60.0f;

    [SerializeField]
    private GameObject m_androidWebServices;
    [SerializeField]
    private GameObject m_iOSWebServices;

    private void Start()
    {
        // The Windows editor takes the Android path so that path can run in the editor; on any
        // other platform neither object is activated or destroyed.
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.WindowsEditor)
        {
            this.m_androidWebServices.SetActive(true);
            Destroy(this.m_iOSWebServices);
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            this.m_iOSWebServices.SetActive(true);
            Destroy(this.m_androidWebServices);
        }
    }

    public static IEnumerator SynchronizeUserdata()
    {
        while (true)
        {
            yield return new WaitForSeconds(WebServiceHelpers.SYNCHRONIZE_TIMEOUT);
        }
    }

    public static IEnumerator SynchronizeLeaderdata()
    {
        while (true)
        {
            yield return new WaitForSeconds(WebServiceHelpers.SYNCHRONIZE_TIMEOUT);
        }
    }

    public static IEnumerator SynchronizeUserPointsWithGameServiceRoutine()
    {
        GameServiceAssistant gameServiceAssistant = GameServiceAssistant.Instance;

        while (true)
        {
            // When not logged in, the loop waits a full interval and checks again, so a login is
            // picked up within up to 60 seconds.
            if (!gameServiceAssistant.IsLoggedIn)
            {
                yield return new WaitForSeconds(WebServiceHelpers.SYNCHRONIZE_TIMEOUT);
                continue;
            }

            int userPoints = GameplaySceneController.Instance.UserPointsValue;
            // The current total is reported on every pass, even when it has not changed.
            gameServiceAssistant.ReportScore(userPoints);
            yield return new WaitForSeconds(WebServiceHelpers.SYNCHRONIZE_TIMEOUT);
        }
    }

    public static IEnumerator SynchronizeAchievementsRoutine()
    {
        GameServiceAssistant gameServiceAssistant = GameServiceAssistant.Instance;
        while (true)
        {
            if (!gameServiceAssistant.IsLoggedIn)
            {
                yield return new WaitForSeconds(WebServiceHelpers.SYNCHRONIZE_TIMEOUT);
                continue;
            }

            int userPoints = GameplaySceneController.Instance.UserPointsValue;
            // Checks are independent and repeat every pass, so earned achievements are requested
            // again each minute; e.g. 250000 points calls the 10000, 50000, 100000 and 200000
            // unlocks each time.
            if (userPoints >= 10000)
            {
                gameServiceAssistant.Unlock10000PointsAchievement();
            }

            if (userPoints >= 50000)
            {
                gameServiceAssistant.Unlock50000PointsAchievement();
            }

            if (userPoints >= 100000)
            {
                gameServiceAssistant.Unlock100000PointsAchievement();
            }

            if (userPoints >= 200000)
            {
                gameServiceAssistant.Unlock200000PointsAchievement();
            }

            if (userPoints >= 500000)
            {
                gameServiceAssistant.Unlock500000PointsAchievement();
            }

            if (userPoints >= 1000000)
            {
                gameServiceAssistant.Unlock1000000PointsAchievement();
            }

            if (userPoints >= 2000000)
            {
                gameServiceAssistant.Unlock2000000PointsAchievement();
            }

            if (userPoints >= 5000000)
            {
                gameServiceAssistant.Unlock5000000PointsAchievement();
            }

            if (userPoints >= 10000000)
            {
                gameServiceAssistant.Unlock10000000PointsAchievement();
            }

            if (userPoints >= 1000000000)
            {
                gameServiceAssistant.Unlock1000000000PointsAchievement();
            }

            yield return new WaitForSeconds(WebServiceHelpers.SYNCHRONIZE_TIMEOUT);
        }
    }

    public static void InitializeInAppBilling()
    {
        // Products are requested only after a successful connection, and the products callback
        // does nothing with its result.
        IConnection connection = WebServiceUtils.Connection(WrapperType.OPEN_IAB);
        connection.Connect((bool connectResult) =>
        {
            if (connectResult == true)
            {
                IPurchase purchase = WebServiceUtils.Purchase(WrapperType.OPEN_IAB);
                purchase.RequestProducts((bool result, HashSet<string> productAliasHashSet) =>
                {
                });
            }
        });
    }

    public static void RestorePurchases()
    {
        IConnection connection = WebServiceUtils.Connection(WrapperType.OPEN_IAB);
        // Returns at once unless a connection was already made, e.g. by InitializeInAppBilling;
        // nothing retries it.
        if (connection.IsConnected == false)
        {
            return;
        }

        IPurchase purchase = WebServiceUtils.Purchase(WrapperType.OPEN_IAB);
        purchase.RestorePurchases((bool result, HashSet<string> productAliasHashSet) =>
        {
            if (result == true && productAliasHashSet.Count > 0)
            {
                // Any restored product, including one not matched below, sets AdValue to false.
                GameplaySceneController.Instance.AdValue = false;
                foreach (string productAlias in productAliasHashSet)
                {
                    // Aliases are compared case-sensitively, and unknown ones are skipped.
                    switch (productAlias)
                    {
                        case "Dracula":
                            CharacterSkinManager.Instance.UnlockSkin(CharacterSkinId.DRACULA);
                            break;
                        case "Witch":
                            CharacterSkinManager.Instance.UnlockSkin(CharacterSkinId.WITCH);
                            break;
                        case "Devil":
                            CharacterSkinManager.Instance.UnlockSkin(CharacterSkinId.DEVIL);
                            break;
                        case "Mexico":
                            CharacterSkinManager.Instance.UnlockSkin(CharacterSkinId.MEXICO);
                            break;
                        case "Scream":
                            CharacterSkinManager.Instance.UnlockSkin(CharacterSkinId.SCREAM);
                            break;
                        case "Beetlejuice":
                            CharacterSkinManager.Instance.UnlockSkin(CharacterSkinId.BEETLEJUICE);
                            break;
                        case "Freddy":
                            CharacterSkinManager.Instance.UnlockSkin(CharacterSkinId.FREDDY);
                            break;
                        case "Jason":
                            CharacterSkinManager.Instance.UnlockSkin(CharacterSkinId.JASON);
                            break;
                        case "JapanGirl":
                            CharacterSkinManager.Instance.UnlockSkin(CharacterSkinId.JAPAN_GIRL);
                            break;
                        default:
                            break;
                    }
                }
            }
        });
    }
}
