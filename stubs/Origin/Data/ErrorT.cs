// Stand-in for the Origin SDK's error answer: the text that describes the failure.
namespace Origin.Data
{
    public class ErrorT
    {
        private readonly string _description;

        internal ErrorT(string description)
        {
            _description = description;
        }

        public string Description
        {
            get { return _description; }
        }
    }
}
