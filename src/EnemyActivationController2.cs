/*
 * Releases enemies in waves like a one-at-a-time controller, but each tick activates two enemies,
 * and it restores a saved checkpoint. Start shows only the checkpoint object whose index is stored
 * under UnlockCheckPoint plus the level number, defaulting to 0. nextWaveActivated stores the
 * reached wave's number there before resuming, and the game manager reads that key to respawn the
 * player at the matching destination.
 */
using UnityEngine;
using System.Collections;

public class EnemyActivationController2 : MonoBehaviour
{
	public GameManager gameManager;
	public Transform[] destinations;
	public GameObject[] enemies;
	private WaitForSeconds delay;
	private bool isPostionCovered;
	public GameObject[] checkPoints;
	private int i;

	public float totalWave = 1;
	public float DelayTime = 2.0f;
	private int currentEnemyIndex = -1;
	private int currentWave = 1;

	void Start ()
	{

		currentEnemyIndex = -1;
		delay = new WaitForSeconds (DelayTime);
		StartCoroutine (ActivateEnemies ());

		if (checkPoints != null && checkPoints.Length > 0) {
			int checkPoint = PlayerPrefs.GetInt ("UnlockCheckPoint" + MyGlobalVariables.currentLevel, 0);
			for (int j = 0; j < checkPoints.Length; j++) {
				checkPoints [j].SetActive (false);
			}
			checkPoints [checkPoint].SetActive (true);
		}
	}

	private IEnumerator ActivateEnemies ()
	{
		yield return delay;
		
		if (!MyGlobalVariables.isCutSceneEnabled) {
			// Runs two steps per pass. Indices past the array end are skipped, so the counter can
			// run beyond enemies.Length.
			for (i = 0; i < 2; i++) {
				currentEnemyIndex++;
				if (currentEnemyIndex < enemies.Length) {
					if (enemies [currentEnemyIndex] != null) {
						enemies [currentEnemyIndex].SetActive (true);
						
						if (!enemies [currentEnemyIndex].GetComponent<AI> ().huntPlayer) {
							enemies [currentEnemyIndex].GetComponent<AI> ().huntPlayer = true;
						}
					}
				}
			}

			// Checked once per pass, after both steps. For example, with 8 enemies in 2 waves,
			// passes leave the index at 1, 3, then 5. At that point 5 >= 8*1/2 ends wave 1, with 6
			// enemies reported as released.
			if (totalWave > 1f && currentEnemyIndex >= (enemies.Length * currentWave) / totalWave) {
				currentWave++;
				isPostionCovered = true;
				
				if (currentEnemyIndex < enemies.Length) {
					gameManager.setEnemiesWaveReleased (true, destinations [currentWave - 2], currentEnemyIndex + 1);
				}
			}
			
			if (!isPostionCovered) {
				StartCoroutine (ActivateEnemies ());
			}

		} else {
			StartCoroutine (ActivateEnemies ());
		}
	}

	public void nextWaveActivated ()
	{
		// The checkpoint of the destination just reached: a restart spawns there.
		PlayerPrefs.SetInt ("UnlockCheckPoint" + MyGlobalVariables.currentLevel, currentWave - 1);
		isPostionCovered = false;
		gameManager.uiHandlerScript.SetControls (true);
		StartCoroutine (ActivateEnemies ());
	}
}
