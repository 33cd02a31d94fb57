/*
 * Drives the UI controller through a page lifecycle. Each panel's animator has two triggers, a
 * modal page takes raycasts away from the others, and trigger maps keyed by panel name are
 * accepted. Panel and Page build the objects by setting private fields through Host.Set, and the
 * controller is created inside Host.Build with its page list already set. A page counts as open
 * only once its panels reach the opened animator state, so the assertions follow simulated time.
 */
using System.Collections.Generic;
using Cyvatix.UI;
using UnityEngine;
using Xunit;

namespace Game.Tests.Interface
{
    public class UiTests : EngineTest
    {
        private static UiPanel Panel(string name, List<string> log)
        {
            var go = new GameObject(name);
            // The panel starts inactive, so the first assertion can show that opening the page is
            // what activates it.
            go.SetActive(false);
            var animator = go.AddComponent<Animator>();
            // The animator moves from Closed to Opened on Open and back on Close. SetState gives
            // the panel the same two names as its closed and opened states.
            Host.Set(animator, "m_StartState", "Closed");
            Host.Set(animator, "m_Transitions", new List<Animator.Transition>
            {
                new Animator.Transition { Trigger = "Open", State = "Opened" },
                new Animator.Transition { Trigger = "Close", State = "Closed" }
            });
            var panel = go.AddComponent<UiPanel>();
            panel.SetState("Closed", "Opened");
            var events = go.AddComponent<UiPanelEvents>();
            events.OnAfterOpen.AddListener(p => log.Add(p.name + " opened"));
            events.OnAfterClose.AddListener(p => log.Add(p.name + " closed"));
            return panel;
        }

        /// <summary>
        /// Each panel becomes one entry in the page's private info list, in the order given.
        /// </summary>
        private static UiPage Page(string name, params UiPanel[] panels)
        {
            var page = new UiPage { Name = name };
            var infos = new UiPanelInfo[panels.Length];
            for (var i = 0; i < panels.Length; i++) infos[i] = new UiPanelInfo { Panel = panels[i] };
            Host.Set(page, "m_panelsInfoList", infos);
            return page;
        }

        [Fact]
        public void PagesOpenAndCloseAsTheirPanelsReachTheirStatesAndAModalPageBlocksTheOthers()
        {
            var log = new List<string>();
            UiPanel main = null, dialog = null;
            Host.Build(() =>
            {
                main = Panel("Main", log);
                dialog = Panel("Dialog", log);
                var controller = Create<UiController>();
                Host.Set(controller, "m_pagesList", new List<UiPage> { Page("MainPage", main), Page("DialogPage", dialog) });
            });
            var opened = new List<string>();

            UiController.Open("MainPage", "Open", page => opened.Add(page.Name));
            Assert.True(main.gameObject.activeSelf);
            // Activation is immediate, but the page is not reported open until time passes and the
            // animator reaches Opened.
            Assert.False(UiController.IsOpen("MainPage"));
            Host.Advance(0.2f);

            Assert.True(UiController.IsOpen("MainPage"));
            Assert.True(main.IsShowed);
            Assert.True(main.CanvasGroup.blocksRaycasts);
            Assert.Equal(new[] { "MainPage" }, opened);

            // While the modal page is open the main panel's canvas group stops blocking raycasts.
            // Closing the dialog restores blocking and deactivates the dialog.
            UiController.OpenModal("DialogPage", "Open");
            Host.Advance(0.2f);
            Assert.True(UiController.IsOpen("DialogPage"));
            Assert.False(main.CanvasGroup.blocksRaycasts);
            Assert.True(dialog.CanvasGroup.blocksRaycasts);

            UiController.Close("DialogPage", "Close");
            Host.Advance(0.2f);
            Assert.False(UiController.IsOpen("DialogPage"));
            Assert.False(dialog.gameObject.activeSelf);
            Assert.True(main.CanvasGroup.blocksRaycasts);
            // Only the dialog closes, so the log holds no closed entry for Main.
            Assert.Equal(new[] { "Main opened", "Dialog opened", "Dialog closed" }, log);
            Assert.False(UiController.IsOpen("Unknown"));

            // The dictionary form maps panel names to triggers. An entry naming no panel on the
            // page does not stop the listed panel from opening or closing.
            UiController.Open("DialogPage", new Dictionary<string, string> { { "Other", "Open" }, { "Dialog", "Open" } });
            Host.Advance(0.2f);
            Assert.True(UiController.IsOpen("DialogPage"));
            UiController.Close("DialogPage", new Dictionary<string, string> { { "Other", "Close" }, { "Dialog", "Close" } });
            Host.Advance(0.2f);
            Assert.False(UiController.IsOpen("DialogPage"));
            Assert.False(dialog.gameObject.activeSelf);
        }
    }
}
