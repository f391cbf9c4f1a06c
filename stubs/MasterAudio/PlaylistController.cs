// Stand-in for Dark Tonic's PlaylistController (Master Audio is not available here): the scene's playlist player, keeping which playlist it plays and its state.
using UnityEngine;

public class PlaylistController : MonoBehaviour
{
	public enum PlaylistStates { Stopped, Playing }

	// Stand-in-only: the playlist last started, read by the host.
	public string playlistName;
	[SerializeField] internal PlaylistStates state = PlaylistStates.Stopped;

	public PlaylistStates PlaylistState { get { return state; } }
}
