/*
 * Releases enemies one at a time, a delay apart, through a coroutine that restarts itself and
 * keeps waiting while a cut scene runs. With totalWave above 1, once the index passes a wave's
 * share of the array, the chain stops and the game manager gets that wave's destination and
 * released count. The game manager calls nextWaveActivated when the player arrives, which turns
 * controls back on and restarts the chain.
 */
using UnityEngine;
using System.Collections;

public class EnemyActivationController : MonoBehaviour
{
	public GameManager gameManager;
	public Transform[] destinations;
	public GameObject[] enemies;
	private WaitForSeconds delay;
	private bool isPostionCovered;
	public float totalWave = 1;

	public float DelayTime = 2.0f;
	private int currentEnemyIndex = -1;
	private int currentWave = 1;

	void Start ()
	{
		isPostionCovered = false;
		currentEnemyIndex = -1;
		currentWave = 1;
		delay = new WaitForSeconds (DelayTime);
		StartCoroutine (ActivateEnemies ());
	}

	private IEnumerator ActivateEnemies ()
	{
		yield return delay;

		if (!MyGlobalVariables.isCutSceneEnabled) {
			currentEnemyIndex++;
			if (currentEnemyIndex < enemies.Length) {
				if (enemies [currentEnemyIndex] != null) {
					enemies [currentEnemyIndex].SetActive (true);

					if (!enemies [currentEnemyIndex].GetComponent<AI> ().huntPlayer) {
						enemies [currentEnemyIndex].GetComponent<AI> ().huntPlayer = true;
					}
					// The share is a float. For example, 10 enemies in 2 waves ends wave 1 at
					// index 5 (10*1/2), which is the sixth enemy. That wave uses destinations[0]
					// and reports 6 released.
					if (totalWave > 1f && currentEnemyIndex >= (enemies.Length * currentWave) / totalWave) {
						currentWave++;
						isPostionCovered = true;

						if (currentEnemyIndex < enemies.Length) {
							gameManager.setEnemiesWaveReleased (true, destinations [currentWave - 2], currentEnemyIndex + 1);
						}
					}


				}

				if (!isPostionCovered) {
					StartCoroutine (ActivateEnemies ());
				}
		
			}
		} else {
			StartCoroutine (ActivateEnemies ());
		}
	}

	public void nextWaveActivated ()
	{
		isPostionCovered = false;
		gameManager.uiHandlerScript.SetControls (true);
		StartCoroutine (ActivateEnemies ());
	}
}
