// Stand-in for the Play Games plug-in (GooglePlayGames): the sign-in it activates is the Social
// stand-in's.
namespace GooglePlayGames {

public static class PlayGamesPlatform {
	public static bool DebugLogEnabled;
	public static void Activate() {}
}

}
