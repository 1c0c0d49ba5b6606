/*
 * Sets up the fight scene from the shared choices in GameContants. Awake picks the skybox for the
 * chosen arena, moves that arena out of its container, and destroys the container along with the
 * other arenas. Start then shifts every spawn point along x by the arena offset. Next it spawns
 * the opponents, the player and, in MANAY_TO_MANY, two friends, using the team chosen earlier.
 */
using UnityEngine;

public class LevelLoader : MonoBehaviour {

	public Transform arenas;
	public Material[] skyBoxes;

	public Vector3[] currentPlayersPosition;
	public Vector3[] opponentPlayersPosition;
	public Transform[] teamA = new Transform[5];
	public Transform[] teamB = new Transform[5];
	public Transform[] teamAFriends = new Transform[5];
	public Transform[] teamBFriends = new Transform[5];
	public Transform[] teamAEnemies = new Transform[5];
	public Transform[] teamBEnemies = new Transform[5];

	void Awake()
	{
		// skyBoxes and the children of arenas must both be in arena order, with at least
		// currentArena + 1 entries each.
		RenderSettings.skybox = skyBoxes [GameContants.currentArena];
		arenas.GetChild (GameContants.currentArena).gameObject.SetActive (true);
		// Reparenting before Destroy keeps the chosen arena alive while the container and its
		// remaining children are destroyed.
		arenas.GetChild (GameContants.currentArena).parent = arenas.parent;
		Destroy (arenas.gameObject);
	}

	void Start () {
		ResetAllPositionsAccordingToArena ();
		// Team 0 plays with teamA and teamAFriends against teamBEnemies. Any other value uses
		// teamB and teamBFriends against teamAEnemies.
		if (GameContants.currentTeam == 0) {
			LoadTeamForFighting (teamA, teamBEnemies, teamAFriends);
		} else {
						LoadTeamForFighting (teamB, teamAEnemies, teamBFriends);
				}

	}

	void ResetAllPositionsAccordingToArena()
	{
		for(int i=0; i<currentPlayersPosition.Length;i++)
		{
			// Arenas sit 1000 units apart on x. For arena 2, a point at x 5 becomes x 2005.
			currentPlayersPosition[i] = new Vector3(currentPlayersPosition[i].x+(GameContants.currentArena*1000),currentPlayersPosition[i].y,currentPlayersPosition[i].z);
		}
		for(int i=0; i<opponentPlayersPosition.Length;i++)
		{
			opponentPlayersPosition[i] = new Vector3(opponentPlayersPosition[i].x+(GameContants.currentArena*1000),opponentPlayersPosition[i].y,opponentPlayersPosition[i].z);
		}
	}

	void LoadTeamForFighting(Transform[] pPlayerTeam, Transform[] pOpponentTeam, Transform[] pFriendTeam)
	{
		if (GameContants.currentFightType == GameContants.FightType.ONE_TO_ONE) {

			// The remainder of a value from 0 to 99999 divided by 5 is an index from 0 to 4, so
			// each team array must hold five prefabs.
			int OpponentId = Random.Range (0, 100000) % 5;
			// Opponents are turned to 45 degrees and the player's side to -135 degrees, 180
			// degrees apart.
			Instantiate (pOpponentTeam[OpponentId], opponentPlayersPosition [0], Quaternion.Euler (new Vector3 (0, 45, 0)));
				
		}else if(GameContants.currentFightType == GameContants.FightType.ONE_TO_MANY){

			int OpponentId0 = Random.Range (0, 100000) % 5;
			Instantiate (pOpponentTeam[OpponentId0], opponentPlayersPosition [0], Quaternion.Euler (new Vector3 (0, 45, 0)));
			int OpponentId1 = Random.Range (0, 100000) % 5;
			// Redraws until the index differs from the first one, so opponents are distinct. With
			// five prefabs and at most three taken, these loops always end.
			while (OpponentId1 == OpponentId0) {
				OpponentId1 = Random.Range (0, 100000) % 5;
			}
			Instantiate (pOpponentTeam[OpponentId1], opponentPlayersPosition [1], Quaternion.Euler (new Vector3 (0, 45, 0)));

		}else if(GameContants.currentFightType == GameContants.FightType.MANAY_TO_MANY){

			int OpponentId0 = Random.Range (0, 100000) % 5;
			Instantiate (pOpponentTeam[OpponentId0], opponentPlayersPosition [0], Quaternion.Euler (new Vector3 (0, 45, 0)));
			int OpponentId1 = Random.Range (0, 100000) % 5;
			while (OpponentId1 == OpponentId0) {
				OpponentId1 = Random.Range (0, 100000) % 5;
			}
			Instantiate (pOpponentTeam[OpponentId1], opponentPlayersPosition [1], Quaternion.Euler (new Vector3 (0, 45, 0)));
			int OpponentId2 = Random.Range (0, 100000) % 5;
			// The third index must differ from both earlier ones.
			while (OpponentId1 == OpponentId2 || OpponentId2 == OpponentId0) {
				OpponentId2 = Random.Range (0, 100000) % 5;
			}
			Instantiate (pOpponentTeam[OpponentId2], opponentPlayersPosition [2], Quaternion.Euler (new Vector3 (0, 45, 0)));
			
			Instantiate (pFriendTeam[GameContants.selectedPlayerIDs[1]], currentPlayersPosition[1], Quaternion.Euler(new Vector3(0,-135,0)));
			Instantiate (pFriendTeam[GameContants.selectedPlayerIDs[2]], currentPlayersPosition[2], Quaternion.Euler(new Vector3(0,-135,0)));
		}
		// The player is spawned in every fight type, from selectedPlayerIDs[0] at the first player
		// position.
		Instantiate (pPlayerTeam[GameContants.selectedPlayerIDs[0]], currentPlayersPosition[0], Quaternion.Euler(new Vector3(0,-135,0)));
	}
}
