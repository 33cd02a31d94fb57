/*
 * Stands in for a real operation in simulation mode: it never fails, produces no bundle or asset,
 * and only advances Progress until it reports done.
 */
using System.Collections;
using Cyvatix.Core;
using UnityEngine;

namespace Cyvatix.AssetBundles
{
	public class DummyOperation : IOperation
	{
        public bool IsStarted { get; set; }

		public bool IsDone { get; private set; }

		public bool IsError
		{
		    get { return false; }
		}

		public string ErrorMessage
		{
		    get { return string.Empty; }
		}

		public float Progress { get; private set; }

		public void Start()
		{
            if (IsDone)
            {
                Debug.LogWarning("Операция уже завершена.");
                return;
            }

            if (IsStarted)
            {
                Debug.LogWarning("Операция уже запущена.");
                return;
            }

            CoroutineManager.LaunchCoroutine(Update());
		}

		private IEnumerator Update()
		{
		    IsStarted = true;
		    while (!IsDone)
			{
				// Steps of 0.01 every 0.01 s take about 100 passes, which is roughly a second or
				// more, since each wait lasts at least a frame. The clamp absorbs float drift past
				// 1.
				Progress += 0.01f;
                if (Progress >= 1.0f)
				{
					IsDone = true;
					Progress = 1.0f;
				}

                yield return new WaitForSeconds(0.01f);
			}
		    IsStarted = false;
            yield return null;
		}
	}
}
