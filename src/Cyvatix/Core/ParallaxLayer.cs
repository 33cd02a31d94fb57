using UnityEngine;


namespace Cyvatix.Core
{
    /// <summary>
    /// Компонент для хранения информации и настроек по параллаксу и компонентам для некоторых его анимаций.
    /// </summary>
    public class ParallaxLayer : MonoBehaviour
    {
        [SerializeField]
        private TweenerPosition m_tweener;
        [SerializeField]
        private float m_speed = 1;

        /// <summary>
        /// Свойство для работы с скоростью движения текущего слоя.
        /// </summary>
        public float Speed
        {
            get { return m_speed; }
            set { m_speed = value; }
        }

        /// <summary>
        /// Свойство для передачи или получения настроек анимации анимировавания текущего компонента.
        /// </summary>
        public TweenerPosition Tweener
        {
            get { return m_tweener; }
            set { m_tweener = value; }
        }

        /// <summary>
        /// Анимация компонента до определенной позиции.
        /// </summary>
        /// <param name="targetPosition">Позиция анимации.</param>
        /// <param name="duration">Длительность анимации.</param>
        public void Run(Vector2 targetPosition, float duration)
        {
            if (m_tweener == null)
            {
                Debug.LogError("TweenerPosition не был задан.");
                return;
            }

            m_tweener.StartPosition = transform.localPosition;
            // The remaining distance to the target is scaled by Speed. A speed of 1 reaches the
            // target, a speed of 0.5 covers half of it. Z is kept.
            m_tweener.EndPosition = transform.localPosition + ((Vector3)(targetPosition - (Vector2)transform.localPosition) * m_speed);
            m_tweener.Duration = duration;
            m_tweener.DurationAll = duration;
            m_tweener.IsRelative = true;
            // All tween fields must be set before Reset and Play, because the tween starts from
            // these values.
            m_tweener.Reset();
            m_tweener.Play();
        }


        private void Awake()
        {
            // A tweener assigned in the inspector takes priority over one found on the same
            // object.
            if (m_tweener == null)
            {
                m_tweener = GetComponent<TweenerPosition>();
                if (m_tweener == null)
                {
                    Debug.LogError("Не найден компонент TweenerPosition.");
                }
            }
        }
    }
}
