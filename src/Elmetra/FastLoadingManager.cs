/*
 * Counts overlapping fast-load requests. The first start saves the current background loading
 * priority and raises it to High, and only the matching last end restores it, so starts and ends
 * must come in pairs.
 */
using UnityEngine;

namespace Elmetra
{
    public class FastLoadingManager
    {
        private int _fastLoadProcessCount;
        private ThreadPriority _previousPriority;

        public void StartFastLoadProcess()
        {
            if (_fastLoadProcessCount++ == 0)
            {
                _previousPriority = Application.backgroundLoadingPriority;
                Application.backgroundLoadingPriority = ThreadPriority.High;
            }
        }

        public void EndFastLoadProcess()
        {
            if (--_fastLoadProcessCount == 0)
            {
                Application.backgroundLoadingPriority = _previousPriority;
            }
        }
    }
}
