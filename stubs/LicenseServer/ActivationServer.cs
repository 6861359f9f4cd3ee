// Stand-in for the licence server, which can't be had here. It refuses every key: nothing is
// activated and nothing is unlocked.
namespace LicenseServer
{
    public static class ActivationServer
    {
        public static bool Activate(string serialKey, out string reply)
        {
            reply = "The licence server refused the key " + serialKey + ".";
            return false;
        }
    }
}
