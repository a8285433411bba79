// Stand-in for the Origin SDK's result codes: success, or the failures the stand-in gives without
// an Origin client.
namespace Origin
{
    public enum OriginErrorT
    {
        Success = 0,
        /// <summary>No Origin client runs to connect to.</summary>
        CoreNotLoaded,
        /// <summary>A request made without a successful Startup.</summary>
        SdkNotInitialized,
    }
}
