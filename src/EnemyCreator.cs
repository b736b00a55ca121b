using UnityEngine;

/// <summary>
/// Lives on _Manager. Each spawn wave trigger asks it to fill the spawn points of its own group with
/// zombies.
/// </summary>
public class EnemyCreator : MonoBehaviour
{
	// Zombie prefabs, taken in turn for the spawn points of a group
	public GameObject[] zombiePrefabs;

	public Transform[] spawn2Points;
	public Transform[] spawn3Points;
	public Transform[] spawn4Points;

	public void CreateZombiesForSpawn2()
	{
		CreateZombies(spawn2Points);
	}

	public void CreateZombiesForSpawn3()
	{
		CreateZombies(spawn3Points);
	}

	public void CreateZombiesForSpawn4()
	{
		CreateZombies(spawn4Points);
	}

	void CreateZombies(Transform[] spawnPoints)
	{
		for (int i = 0; i < spawnPoints.Length; i++)
		{
			Instantiate(zombiePrefabs[i % zombiePrefabs.Length], spawnPoints[i].position, spawnPoints[i].rotation);
		}
	}
}
