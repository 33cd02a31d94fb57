/*
 * Moves its object in a straight line from StartPosition to EndPosition during each step. The base
 * class sets the timing and calls Apply with the step's share.
 */
using UnityEngine;

namespace Cyvatix.Core
{
    /// <summary>
    /// Moves its object from StartPosition to EndPosition in each step.
    /// </summary>
    public class TweenerPosition : TweenerBase
    {
        [SerializeField]
        private Vector3 m_startPosition;
        [SerializeField]
        private Vector3 m_endPosition;

        public Vector3 StartPosition
        {
            get { return m_startPosition; }
            set { m_startPosition = value; }
        }

        public Vector3 EndPosition
        {
            get { return m_endPosition; }
            set { m_endPosition = value; }
        }

        protected override void Apply(float share)
        {
            // Lerp clamps share to 0..1, so a share of 0.5 between (0,0,0) and (2,0,4) gives
            // (1,0,2).
            Vector3 position = Vector3.Lerp(m_startPosition, m_endPosition, share);

            // The same two vectors are read as parent-relative or as world positions, depending on
            // IsRelative at the moment Apply runs.
            if (IsRelative)
            {
                transform.localPosition = position;
            }
            else
            {
                transform.position = position;
            }
        }
    }
}
