// Stand-in for the ad service: it shows no ad and never finishes a video by itself; only a test's
// own call reports a finished rewarded video.
using System;

namespace GameTuner
{
    public static class AdsHandler
    {
        public static event Action OnIncentivedVideoFinished;

        public static void reportIncentivedVideoFinished()
        {
            if (OnIncentivedVideoFinished != null) OnIncentivedVideoFinished();
        }
    }
}
