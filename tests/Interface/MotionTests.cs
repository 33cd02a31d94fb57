/*
 * Checks three motion components: a carousel made of a grid layout with automatic spacing and a
 * tweened mover, a parallax layer driven by a position tweener, and a drag-and-drop handler fed
 * with pointer events. Objects are assembled inside Host.Build so their setup runs before the
 * assertions. Host.Advance then moves simulated time so the tweens can finish.
 */
using System.Collections.Generic;
using Cyvatix.Core;
using Cyvatix.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests.Interface
{
    public class MotionTests : EngineTest
    {
        private static void Near(Vector3 expected, Vector3 actual)
        {
            // Both vectors go into the failure message, so a mismatch shows the actual position.
            Assert.True(expected == actual, expected + " != " + actual);
        }

        [Fact]
        public void TheCarouselSpacesItsCellsAndMovesBetweenThem()
        {
            // Screen width 1000 and cells 400 wide lead to an expected spacing of 100. The list
            // width of 2400 then follows as five 400-wide cells plus four gaps of 100.
            Screen.width = 1000;
            GameObject list = null;
            Host.Build(() =>
            {
                list = new GameObject("List", typeof(RectTransform));
                Host.Set(list.AddComponent<GridLayoutGroup>(), "m_CellSize", new Vector2(400, 300));
                for (var i = 0; i < 5; i++)
                {
                    var cell = new GameObject("Cell" + i);
                    cell.transform.SetParent(list.transform);
                    cell.transform.localPosition = new Vector3(500 * i, 0, 0);
                }
                list.AddComponent<GridLayoutGroupAutoSpacing>();
                list.AddComponent<GridLayoutTweenerMover>();
            });
            var mover = list.GetComponent<GridLayoutTweenerMover>();

            Assert.Equal(100, list.GetComponent<GridLayoutGroup>().spacing.x);
            Assert.Equal(new Vector2(2400, 300), ((RectTransform)list.transform).sizeDelta);
            // The mover is expected to start on the middle item, 3. It treats 0 and 6 as out of
            // range, which fits items numbered 1 to 5.
            Assert.Equal(3, mover.CurrentItem);

            Assert.True(mover.MoveRight());
            Assert.True(mover.IsMoving);
            Host.Advance(1);

            Assert.False(mover.IsMoving);
            Assert.Equal(4, mover.CurrentItem);
            // After one step right the list is expected to sit at x 1500.
            Near(new Vector3(1500, 0, 0), list.transform.localPosition);
            Assert.False(mover.MoveTo(0));
            Assert.False(mover.MoveTo(6));
        }

        [Fact]
        public void AParallaxLayerRunsTowardsTheTargetScaledByItsSpeed()
        {
            ParallaxLayer layer = null;
            Host.Build(() =>
            {
                layer = Create<ParallaxLayer>();
                layer.gameObject.AddComponent<TweenerPosition>();
                layer.Speed = 0.5f;
            });

            // Speed 0.5 halves the target, so (10,4) becomes (5,2). Halfway through the one-second
            // run the layer is at (2.5,1), and a further second leaves it at (5,2) without passing
            // it.
            layer.Run(new Vector2(10, 4), 1);
            Host.Advance(0.5f);
            Near(new Vector3(2.5f, 1, 0), layer.transform.localPosition);
            Host.Advance(1);

            Near(new Vector3(5, 2, 0), layer.transform.localPosition);
        }

        [Fact]
        public void AParallaxLayerWithoutATweenerIsReported()
        {
            // No TweenerPosition is added, so the layer logs the error asserted below instead of
            // throwing.
            Host.Build(() => Create<ParallaxLayer>());

            Assert.Contains("Error: Не найден компонент TweenerPosition.", Debug.Logged);
        }

        [Fact]
        public void ADraggedObjectFollowsThePointerWithItsOffset()
        {
            var camera = Create<Camera>();
            var drag = Create<DragAndDrop>();
            drag.transform.position = new Vector3(1, 1, 0);
            var log = new List<string>();
            drag.OnTake = new EventGameObject();
            drag.OnDrop = new EventGameObject();
            drag.OnTake.AddListener(go => log.Add("take " + go.name));
            drag.OnDrop.AddListener(go => log.Add("drop " + go.name));
            // Pointer positions are offsets from the screen centre. The test expects 192 pixels
            // across and 384 up to map through the camera to 1 and 2 world units.
            var centre = new Vector2(Screen.width / 2f, Screen.height / 2f);

            // A drag that comes before any pointer-down leaves the object where it is.
            drag.OnDrag(new PointerEventData { position = centre + new Vector2(192, 0), pressEventCamera = camera });
            Assert.Equal(new Vector3(1, 1, 0), drag.transform.position);

            // After the pointer goes down at the centre, the object keeps its offset from the
            // pointer, so it moves from (1,1) by the pointer's shift of (1,2) to (2,3). Take fires
            // on begin drag and drop on end drag, each with the dragged object.
            drag.OnPointerDown(new PointerEventData { position = centre, pressEventCamera = camera });
            drag.OnBeginDrag(new PointerEventData());
            drag.OnDrag(new PointerEventData { position = centre + new Vector2(192, 384), pressEventCamera = camera });
            drag.OnEndDrag(new PointerEventData());

            Near(new Vector3(2, 3, 0), drag.transform.position);
            Assert.Equal(new[] { "take DragAndDrop", "drop DragAndDrop" }, log);
        }
    }
}
