// Stand-in for UnityEngine.AnimatorStateInfo: which state an Animator layer is in, as hashes of
// its short name and of its full path ("Base Layer.<name>").
namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        private readonly int m_ShortNameHash;
        private readonly int m_FullPathHash;

        internal AnimatorStateInfo(int shortNameHash, int fullPathHash)
        {
            m_ShortNameHash = shortNameHash;
            m_FullPathHash = fullPathHash;
        }

        public int shortNameHash
        {
            get { return m_ShortNameHash; }
        }

        public int fullPathHash
        {
            get { return m_FullPathHash; }
        }
    }
}
