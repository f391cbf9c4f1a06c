// Stand-in for Dark Tonic's MasterAudio (Master Audio is not available here): plays nothing, records the sounds, group volumes and paused buses asked for, and starts and stops the scene's playlist controller.
using System.Collections.Generic;
using UnityEngine;

public class MasterAudio : MonoBehaviour
{
	// Stand-in-only records, read by the host; ClearRecords empties them.
	public static readonly List<string> playedSounds = new List<string>();
	public static readonly Dictionary<string, float> groupVolumes = new Dictionary<string, float>();
	public static readonly HashSet<string> pausedBuses = new HashSet<string>();

	public static void ClearRecords() { playedSounds.Clear(); groupVolumes.Clear(); pausedBuses.Clear(); }

	public static void PlaySound(string sType) { playedSounds.Add(sType); }
	public static void PlaySoundAndForget(string sType) { playedSounds.Add(sType); }
	public static void PlaySound3DAtVector3AndForget(string sType, Vector3 sourcePosition) { playedSounds.Add(sType); }
	public static void SetGroupVolume(string sType, float volumeLevel) { groupVolumes[sType] = volumeLevel; }
	public static void PauseBus(string busName) { pausedBuses.Add(busName); }
	public static void UnpauseBus(string busName) { pausedBuses.Remove(busName); }

	public static PlaylistController OnlyPlaylistController
	{
		get
		{
			PlaylistController[] all = FindObjectsOfType<PlaylistController>();
			if (all.Length != 1) { Debug.LogError("There must be exactly one PlaylistController in the scene, found " + all.Length); return null; }
			return all[0];
		}
	}

	public static void StartPlaylist(string playlistName)
	{
		PlaylistController pc = OnlyPlaylistController;
		if (pc == null) return;
		pc.playlistName = playlistName;
		pc.state = PlaylistController.PlaylistStates.Playing;
	}

	public static void StopAllPlaylists()
	{
		foreach (PlaylistController pc in FindObjectsOfType<PlaylistController>()) pc.state = PlaylistController.PlaylistStates.Stopped;
	}
}
