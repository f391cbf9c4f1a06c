/*
 * On every enable, spawns small viruses from the Virus pool at this position, one per spawnRate
 * seconds, until maxNumberOfSpawns is reached, then disables itself.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public class SpawnPoint : MonoBehaviour {

	int currentNumberOfSpawns;

	public float spawnRate = 0.5f;
	public int maxNumberOfSpawns = 20;

	// Use this for initialization
	void Start () {
		
	}

	void OnEnable () {

		currentNumberOfSpawns = 0;
		StartCoroutine(SpawnEnemy ());
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	IEnumerator SpawnEnemy () {

		while (enabled) {
			
			yield return new WaitForSeconds(spawnRate);
			// The count is raised before the check. With a max of 20, the 21st tick disables the
			// component instead of spawning, which ends the loop, and re-enabling starts again
			// from zero.
			currentNumberOfSpawns++;
			if (currentNumberOfSpawns <= maxNumberOfSpawns)
				PoolManager.Pools["Virus"].Spawn("VirusSmall", transform.position, Quaternion.identity);
			else
				enabled = false;
		}
	}
}
