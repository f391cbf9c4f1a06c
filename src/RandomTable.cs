using UnityEngine;


/// <summary>
/// 1000 pre-created random floats that can be useful when you need random values very quickly at runtime without generating a new random number each time.
/// </summary>
public class RandomTable {
	
	static float[] randomTable;
	static float[] randomTable_lightflick;
	
	/// <summary>
	/// Starts at 0 and is increased before the read, so the first value returned is index 1.
	/// </summary>
	static int randomTable_Index; //current index that we are on in our pregenerated list of random floats;
		
	// return a random number
	public static float GetRandom01 () {
		randomTable_Index++;
		
		// Wraps after index 999, so the same 1000 values repeat in a fixed order.
		if (randomTable_Index >= 1000) {
			randomTable_Index = 0;
		}
		return randomTable[randomTable_Index];
	}

	/// <summary>
	/// index must be between 0 and 999; no wrap is done here.
	/// </summary>
	public static float GetRandomFlick(int index){
		return randomTable_lightflick[index];
	}

	static RandomTable () {
		
		randomTable = new float[1000];
		randomTable_lightflick = new float[1000];

		for (int i=0; i<1000; i++) {
			randomTable [i] = Random.Range (0.0f, 1.0f);

			// About 1 in 100 entries is 0 (the light goes out); the others lie between 0.9 and 1.
			if(Random.Range(0f, 1000f) < 10){
				randomTable_lightflick[i] = 0f;
			}else{
				randomTable_lightflick[i] = Random.Range(0.9f, 1f);
			}
		}
	}
}
