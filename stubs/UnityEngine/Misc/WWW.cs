// Stand-in for UnityEngine.WWW: a web request. There is no network here, so a request is done as
// soon as it is made, with `error` saying the URL can't be reached and empty text.
namespace UnityEngine
{
    public class WWW : CustomYieldInstruction
    {
        private readonly string m_Url;

        public WWW(string url)
        {
            m_Url = url;
        }

        public bool isDone
        {
            get { return true; }
        }

        public string error
        {
            get { return "Cannot connect to " + m_Url + ": there is no network."; }
        }

        public string text
        {
            get { return string.Empty; }
        }

        public override bool keepWaiting
        {
            get { return false; }
        }
    }
}
