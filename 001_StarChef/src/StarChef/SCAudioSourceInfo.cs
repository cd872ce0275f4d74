/*
 * Settings for one audio source; a default instance has a null file name and zero pitch and gain.
 */
namespace StarChef
{
    public struct SCAudioSourceInfo
    {
        public int mAudioId;
        public string mFileName;
        public bool mShouldLoop;
        public int mReferenceDist;
        public int mMaxDist;
        public float mRollOffFactor;
        public float mPitch;
        public float mGain;
    }
}
