/*
 * On Awake, activates every object under it, including inactive ones, then checks once a frame and
 * destroys its own object when all descendants are gone.
 */
using UnityEngine;
using System.Collections;
using System.Linq;


namespace RalvoVio.Core
{
    public class Initialiser : MonoBehaviour
    {
        private void Awake()
        {
            var children = gameObject.GetComponentsInChildren<Transform>(true);
            if (children.Any())
            {
                foreach (var child in children)
                {
                    child.gameObject.SetActive(true);
                }
                StartCoroutine(ActivateChildren());
            }
            else
            {
                Destroy(gameObject);
            }
        }


        // при активировании дефолта ждем, пока не будут загружены все библиотеки и 
        // ассеты и только после этого убиваем дефолт 
        private IEnumerator ActivateChildren()
        {
            // The array includes this object's own Transform, so a count above one means a
            // descendant still remains.
            while (gameObject.GetComponentsInChildren<Transform>(true).Count() > 1)
            {
                yield return null;
            }
            Destroy(gameObject);
        }
    }
}
