/*
 * Exercises the deferred-execution helpers under the test host, whose Step and Advance move frames
 * and game time. An initialiser holder must enable its inactive children and go once they have all
 * destroyed themselves. The main-thread assistant must run queued actions on later frames in order
 * and survive a throwing action. A coroutine queue must start nothing inside Enqueue and run
 * routines one after another, and named coroutines must be tracked until they end.
 */
using System.Collections;
using System.Collections.Generic;
using Cyvatix.Core;
using Game.Assistants;
using UnityEngine;
using Xunit;

namespace Game.Tests.Framework
{
    public class QueueTests : EngineTest
    {
        /// <summary>An initialiser that removes itself a second after it starts, as one waiting on a service would.</summary>
        private class LateInitialiser : MonoBehaviour
        {
            private IEnumerator Start()
            {
                yield return new WaitForSeconds(1f);
                // The test later expects the whole Late object to be null, so this call takes the
                // object with it, not only the component.
                Utils.DestroyComponent(this, true);
            }
        }

        [Fact]
        public void InitialiserHolderActivatesItsChildrenAndGoesOnceTheyHaveRemovedThemselves()
        {
            GameObject holder = null;
            GameObject prefabs = null;
            GameObject late = null;
            Host.Build(() =>
            {
                holder = new GameObject("Initialisers");
                holder.AddComponent<RalvoVio.Core.Initialiser>();
                prefabs = new GameObject("Prefabs");
                prefabs.SetActive(false);
                prefabs.transform.SetParent(holder.transform);
                prefabs.AddComponent<Cyvatix.Tools.PrefabManagerInitialiser>();
                late = new GameObject("Late");
                late.SetActive(false);
                late.transform.SetParent(holder.transform);
                late.AddComponent<LateInitialiser>();
            });

            // Building the holder activates both disabled children before any frame passes.
            Assert.True(prefabs.activeSelf && late.activeSelf);
            Host.Advance(0.5f);
            // At half a second the prefab initialiser has removed its object, but the holder stays
            // because Late is still waiting.
            Assert.True(prefabs == null);
            Assert.True(holder != null && late != null);

            // At 1.5 seconds Late's one-second wait is over, and with no children left the holder
            // removes itself.
            Host.Advance(1f);
            Assert.True(late == null);
            Assert.True(holder == null);
        }

        [Fact]
        public void MainThreadAssistantRunsActionsOnLaterFramesInOrder()
        {
            Host.Build(() => Create<MainThreadAssistant>());
            var done = new List<int>();

            MainThreadAssistant.Instance.Enqueue(() => done.Add(1));
            MainThreadAssistant.Instance.Enqueue(() => done.Add(2));
            Assert.Empty(done);

            // One frame runs only the first action, so the second waits for a later frame.
            Host.Step();
            Assert.Equal(new[] { 1 }, done);
            Host.Advance(0.3f);
            Assert.Equal(new[] { 1, 2 }, done);

            // An exception from one action must not stop the queue: the action queued after it
            // still runs.
            MainThreadAssistant.Instance.Enqueue(() => { throw new System.InvalidOperationException(); });
            MainThreadAssistant.Instance.Enqueue(() => done.Add(3));
            Host.Advance(1.5f);
            Assert.Equal(new[] { 1, 2, 3 }, done);

            Object.Destroy(MainThreadAssistant.Instance.gameObject);
            Host.Step();
            // Destroying the assistant's object clears Instance after the frame.
            Assert.Null(MainThreadAssistant.Instance);
        }

        private static IEnumerator Record(List<string> log, string name, float seconds)
        {
            log.Add(name + " start");
            yield return new WaitForSeconds(seconds);
            // The extra yield holds the routine one more frame before it logs its end.
            yield return true;
            log.Add(name + " end");
        }

        [Fact]
        public void CoroutineQueueRunsRoutinesOneAtATimeInOrderNeverInsideEnqueue()
        {
            var log = new List<string>();
            var queue = new CoroutineQueue();

            queue.Enqueue(Record(log, "a", 0.5f));
            queue.Enqueue(Record(log, "b", 0.1f));
            // Enqueue only schedules; nothing starts until a frame runs.
            Assert.Empty(log);

            Host.Advance(1);

            // b starts only after a has ended, though b's own wait is shorter.
            Assert.Equal(new[] { "a start", "a end", "b start", "b end" }, log);

            queue.Enqueue(Record(log, "c", 0));
            Host.Advance(0.2f);
            // A routine enqueued after the queue went idle still runs, even with a zero wait.
            Assert.Equal("c end", log[log.Count - 1]);
        }

        [Fact]
        public void NamedCoroutinesAreKnownUntilTheyEnd()
        {
            var log = new List<string>();

            CoroutineManager.LaunchCoroutine("load", Record(log, "load", 0.5f));

            // Unlike the queue, LaunchCoroutine runs the routine up to its first yield at once.
            Assert.Equal(new[] { "load start" }, log);
            Assert.True(CoroutineManager.IsCoroutineLaunched("load"));
            Assert.False(CoroutineManager.IsCoroutineLaunched("other"));
            Host.Advance(1);
            Assert.False(CoroutineManager.IsCoroutineLaunched("load"));
        }
    }
}
