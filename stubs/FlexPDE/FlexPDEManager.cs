// Stand-in for the outside FlexPDE solver engine (WelvidexInfo.FlexPDE), which is not served. This
// program never starts the engine, so the stand-in is never running and shutting it down does nothing.
namespace WelvidexInfo.FlexPDE
{
    public class FlexPDEManager
    {
        public static readonly FlexPDEManager sFlexPDEEngine = new FlexPDEManager();

        public bool IsRunning()
        {
            return false;
        }

        public void ShutDown()
        {
        }
    }
}
