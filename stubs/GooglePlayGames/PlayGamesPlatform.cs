// Stand-in for Google Play Games (GooglePlayGames): no sign-in service is here, so activating it
// leaves Unity's Social stand-in as the platform, signed out.
namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        public static void Activate()
        {
        }
    }
}
