// Stand-in for the Google Play Games plug-in and the engine's social platforms: the scripts only
// import these namespaces. An empty namespace exists only where it is compiled, so src/Game.csproj
// compiles this file too.
namespace GooglePlayGames
{
}

namespace UnityEngine.SocialPlatforms
{
}
