using UnityEngine;

namespace Cyvatix.Core
{
    public static class Utils
    {
        /// <summary>
        /// Removes only the given component. With autoDestroy the GameObject goes too once nothing
        /// but its Transform and no child remains, so a holder of initialisers can empty out.
        /// </summary>
        /// <param name="component">Компонент.</param>
        /// <param name="autoDestroy">Удалить опустевший объект.</param>
        public static void DestroyComponent(Component component, bool autoDestroy)
        {
            GameObject gameObject = component.gameObject;
            Object.Destroy(component);

            if (autoDestroy && gameObject.transform.childCount == 0 &&
                gameObject.GetComponents<Component>().Length <= 2)
            {
                Object.Destroy(gameObject);
            }
        }
    }
}
