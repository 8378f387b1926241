/*
 * Builds the end screen by placing a copy of the opponent icon under its container and showing
 * both scores with the winner's icon.
 */
using UnityEngine;

public class EndCameraScript : MonoBehaviour {

	public GameObject opponentIconContainer;
	public GameObject[] winnerIcons = new GameObject[2];
	public TextMesh[] scoreTexts = new TextMesh[2];
	
	public void SetOpponentIcon(GameObject opponentIconPrefab) {
		GameObject newIcon = Instantiate(opponentIconPrefab) as GameObject;
		newIcon.transform.parent = opponentIconContainer.transform;
		newIcon.transform.localPosition = Vector3.zero;
		newIcon.transform.localRotation = Quaternion.identity;
		newIcon.transform.localScale = new Vector3(1, 1, 1);
	}
	
	public void SetWinner(int[] scores) {
		// On a tie both winner icons show: scores 10 and 10 light both, while 12 and 10 light only
		// the first.
		winnerIcons[0].SetActive(scores[0] >= scores[1]);
		winnerIcons[1].SetActive(scores[0] <= scores[1]);
		
		scoreTexts[0].text = "" + scores[0];
		scoreTexts[1].text = "" + scores[1];
	}
	
}
