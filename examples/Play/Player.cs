/*
 * Drives the built scenes as a player would, from typed text. Launch registers and loads the title
 * scene and resets the read-out state. Run parses one command, presses or switches widgets through
 * Find and Touch or advances time, then answers with Screen. Screen prints the active object tree
 * in full through Describe, then only what the ad networks, the game service and the log added
 * since the previous call. Three static fields track that progress and persist between calls.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

namespace Play
{
    /// <summary>
    /// What a player does on the device: presses buttons and toggles, waits, looks at the screen.
    /// </summary>
    public static class Player
    {
        /// <summary>
        /// Number of Debug.Logged lines already printed; Screen prints from this index on.
        /// </summary>
        private static int s_logShown;
        /// <summary>
        /// Entries already printed from each shown list, keyed by the list object itself.
        /// List&lt;string&gt; compares by reference, so two lists with equal contents are tracked
        /// apart.
        /// </summary>
        private static readonly Dictionary<List<string>, int> s_shownSeen = new Dictionary<List<string>, int>();
        /// <summary>
        /// Last printed line for each title plus key, so a record is printed again only when its
        /// formatted value changes.
        /// </summary>
        private static readonly Dictionary<string, string> s_recordedSeen = new Dictionary<string, string>();

        /// <summary>Registers the scenes and loads the title, as the device does at launch.</summary>
        public static void Launch()
        {
            Scenes.Register();
            Host.LoadScene(Scenes.START);
            // Resets after the load, so the next Screen reports every log line from the first one
            // and every ad and record again.
            s_logShown = 0;
            s_shownSeen.Clear();
            s_recordedSeen.Clear();
        }

        /// <summary>An object by its path from a root object, active or not; null if there is none.</summary>
        public static GameObject Find(string path)
        {
            // Splits at the first slash only. For example, "Canvas/MainPanel/TapZone" gives the
            // root name "Canvas" and the rest "MainPanel/TapZone", which Transform.Find follows
            // level by level.
            var parts = path.Split(new[] { '/' }, 2);
            foreach (var root in Roots())
            {
                // Several roots can share a name. The first one whose subtree holds the rest of
                // the path wins; otherwise the search falls through to later roots of that name.
                if (root.name != parts[0]) continue;
                var found = parts.Length == 1 ? root : root.Find(parts[1]);
                if (found != null) return found.gameObject;
            }
            return null;
        }

        private static IEnumerable<Transform> Roots()
        {
            // The roots include inactive objects, so Find can reach an object while it is hidden;
            // Screen applies its own filter.
            return Resources.FindObjectsOfTypeAll<Transform>().Where(t => t.parent == null);
        }

        /// <summary>Presses a Button or flips a Toggle, only where a finger could: active, interactable, not under a blocking CanvasGroup.</summary>
        public static bool Click(string path)
        {
            // A Selectable that is neither a Button nor a Toggle is left untouched, but it still
            // counts as pressed and lets a frame pass.
            return Touch<Selectable>(path, selectable =>
            {
                if (selectable is Button) ((Button)selectable).onClick.Invoke();
                else if (selectable is Toggle) ((Toggle)selectable).isOn = !((Toggle)selectable).isOn;
            });
        }

        public static bool Toggle(string path, bool on)
        {
            // Sets the state rather than flipping it, so switching a toggle to the state it
            // already has still succeeds.
            return Touch<Toggle>(path, toggle => toggle.isOn = on);
        }

        /// <summary>Acts on the widget at the path if a finger can reach it, then lets a frame pass.</summary>
        private static bool Touch<T>(string path, Action<T> act) where T : Selectable
        {
            var go = Find(path);
            var widget = go == null ? null : go.GetComponent<T>();
            // Returns false without acting or stepping when the object is missing, has no T, or
            // IsInteractable reports false.
            if (widget == null || !widget.IsInteractable()) return false;
            act(widget);
            Host.Step();
            return true;
        }

        /// <summary>The active objects on screen by path, with their texts and states, then the ads shown, what the game service showed and recorded, and what was logged since last time.</summary>
        public static string Screen()
        {
            var text = new StringBuilder();
            // Lists only roots that are active themselves and have no hide flags. OrderBy puts
            // roots without a Canvas first, keeping their order, and canvases last.
            foreach (var root in Roots().Where(t => t.gameObject.activeSelf && t.gameObject.hideFlags == HideFlags.None).OrderBy(t => t.GetComponent<Canvas>() != null))
            {
                Describe(root, root.name, text);
            }
            if (Ad.ShownBanners.Count > 0) text.AppendLine("banner: " + string.Join(", ", Ad.ShownBanners));
            Shown("ad shown: AdMob interstitial ", Ad.ShownInterstitials, text);
            Shown("ad shown: Chartboost ", ChartboostSDK.Chartboost.Shown, text);
            Shown("ad shown: Unity Ads video ", UnityEngine.Advertisements.Advertisement.Shown, text);
            Shown("ad shown: AdColony video ", AdColony.Shown, text);
            // The cast expects the active social platform to be Local, whose lists supply the
            // service lines.
            var service = (Local)Social.Active;
            Shown("game service: ", service.ShownUI, text);
            Recorded("score reported: ", service.Scores, text);
            Recorded("achievement: ", service.Achievements, text);
            foreach (var line in Debug.Logged.Skip(s_logShown)) text.AppendLine("log: " + line);
            s_logShown = Debug.Logged.Count;
            return text.ToString();
        }

        /// <summary>What an ad network or the game service showed since the last screen, one line each after the title.</summary>
        private static void Shown(string title, List<string> shown, StringBuilder text)
        {
            int seen;
            // A list not seen before leaves seen at 0, so its first report lists every entry.
            s_shownSeen.TryGetValue(shown, out seen);
            foreach (var entry in shown.Skip(seen)) text.AppendLine(title + entry);
            s_shownSeen[shown] = shown.Count;
        }

        /// <summary>What the game service recorded anew or changed since the last screen.</summary>
        private static void Recorded<T>(string title, Dictionary<string, T> recorded, StringBuilder text) where T : IFormattable
        {
            foreach (var entry in recorded)
            {
                // Formats the value in invariant culture, so 1.5 prints as "1.5" whatever the
                // device locale.
                var line = title + entry.Key + " " + entry.Value.ToString(null, CultureInfo.InvariantCulture);
                string before;
                // Keyed by title and key together, so a score and an achievement with the same key
                // are tracked apart.
                if (s_recordedSeen.TryGetValue(title + entry.Key, out before) && before == line) continue;
                text.AppendLine(line);
                s_recordedSeen[title + entry.Key] = line;
            }
        }

        /// <summary>
        /// Adds a line for the object when it has tags to report or sits where listing is wanted,
        /// then recurses into its active children with the path extended by their names.
        /// </summary>
        private static void Describe(Transform transform, string path, StringBuilder text)
        {
            var go = transform.gameObject;
            var parts = new List<string>();
            var label = go.GetComponent<Text>();
            // Line breaks are flattened so each object stays on one output line.
            if (label != null) parts.Add("\"" + label.text.Replace("\n", " ") + "\"");
            var toggle = go.GetComponent<Toggle>();
            if (toggle != null) parts.Add(toggle.isOn ? "[on]" : "[off]");
            if (go.GetComponent<Button>() != null) parts.Add(go.GetComponent<Button>().IsInteractable() ? "[button]" : "[button, blocked]");
            var image = go.GetComponent<Image>();
            // A disabled Image hides the object and its whole subtree, such as a toggle's
            // OffImage.
            if (image != null && !image.enabled) return;
            // GetComponentInParent checks the parent and its ancestors, so only images inside a
            // toggle get the [image] tag.
            if (image != null && transform.parent != null && transform.parent.GetComponentInParent<Toggle>() != null) parts.Add("[image]");
            var sprite = go.GetComponent<SpriteRenderer>();
            // Fully transparent sprites are skipped. Partly transparent ones show their alpha to
            // one decimal, for example alpha 0.3 prints "[sprite alpha 0.3]".
            if (sprite != null && sprite.enabled && sprite.color.a > 0) parts.Add("[sprite" + (sprite.color.a < 1 ? " alpha " + sprite.color.a.ToString("0.0", CultureInfo.InvariantCulture) : string.Empty) + "]");
            var particles = go.GetComponent<ParticleSystem>();
            var audio = go.GetComponent<AudioSource>();
            if ((particles != null && particles.isPlaying) || (audio != null && audio.isPlaying)) parts.Add("[playing]");
            var animator = go.GetComponent<Animator>();
            if (animator != null && animator.GetBool("Drink")) parts.Add("[Drink]");
            var isUi = transform.GetComponentInParent<Canvas>() != null;
            // Scale is reported for UI objects only, using the x component: a scale of 1.2 prints
            // "[scale 1.20]".
            if (isUi && transform.localScale != Vector3.one) parts.Add("[scale " + transform.localScale.x.ToString("0.00", CultureInfo.InvariantCulture) + "]");
            // Objects with no tags are still listed when they are UI exactly one level under a
            // root, such as Canvas/MainPanel. World objects are listed too when their name ends in
            // "(Clone)" or they sit directly under Backgrounds.
            var shown = isUi ? path.Split('/').Length == 2 : go.name.EndsWith("(Clone)") || (transform.parent != null && transform.parent.name == "Backgrounds");
            if (parts.Count > 0 || shown)
            {
                text.AppendLine(path + (parts.Count > 0 ? " " + string.Join(" ", parts) : string.Empty));
            }
            foreach (Transform child in transform)
            {
                if (child.gameObject.activeSelf) Describe(child, path + "/" + child.name, text);
            }
        }

        /// <summary>Runs one typed command; false once the player quits.</summary>
        public static bool Run(string line, out string answer)
        {
            // Runs of spaces collapse, so "click  X   3" gives three words.
            var words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            answer = string.Empty;
            // A blank line answers nothing, not even the screen.
            if (words.Length == 0) return true;
            switch (words[0])
            {
                case "click":
                    // Clicks up to N times and stops at the first failure. For "click P 3" where
                    // the second press fails, done is 1 and the nothing-to-press note is added.
                    var times = words.Length > 2 ? int.Parse(words[2], CultureInfo.InvariantCulture) : 1;
                    var done = 0;
                    while (done < times && Click(words[1])) done++;
                    if (done < times) answer = "(nothing to press at " + words[1] + ")\n";
                    break;
                case "toggle":
                    // Any word other than "on" means off.
                    if (!Toggle(words[1], words[2] == "on")) answer = "(nothing to switch at " + words[1] + ")\n";
                    break;
                case "wait":
                    // Seconds are parsed in invariant culture, so "0.5" means half a second on any
                    // locale.
                    Host.Advance(float.Parse(words[1], CultureInfo.InvariantCulture));
                    break;
                case "screen":
                    break;
                case "quit":
                    Host.Quit();
                    // Returns before Screen, so quitting prints no screen.
                    return false;
                default:
                    // Unknown commands answer with the help line only, without a screen.
                    answer = "commands: click PATH [N], toggle PATH on|off, wait SECONDS, screen, quit\n";
                    return true;
            }
            answer += Screen();
            return true;
        }
    }
}
