// Stand-in-only for Master Audio's namespace DarkTonic.MasterAudio: the scripts import it but reach the library through the global MasterAudio, so it only has to exist.
namespace DarkTonic.MasterAudio
{
	public static class NamespaceMarker { }
}
