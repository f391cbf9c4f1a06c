/*
 * Player component whose Start and Update methods are empty.
 */
using UnityEngine;
using Velvelin;

public class Player_Attack : MonoBehaviour
{

	void Start ()
	{
	
	}

	void Update ()
	{
	
	}
}
