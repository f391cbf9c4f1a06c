// Stand-in for the GameAnalytics SDK example's GA_ExampleHighScore (GameAnalytics is not available here):
// a game over is reported as a "GameOver" design event at the given position.
using UnityEngine;

public class GA_ExampleHighScore : MonoBehaviour
{
	public static void GameOver(Vector3 position)
	{
		GA.API.Design.NewEvent("GameOver", position);
	}
}
