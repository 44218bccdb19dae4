/*
 * Wires the button to open the steering menu once, when a saved flag is 1, clearing and saving the
 * flag first; otherwise it opens the game-mode menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChooseNextMenu : MonoBehaviour {

	public GameObject	chooseSteering;
	public GameObject	chooseGameMode;
	
	// Use this for initialization
	void Start () {

		var btn = GetComponent<Button>();

		if (PlayerData.menuSteeringChoose == 1) {
			PlayerData.menuSteeringChoose = 0;

			PlayerData.instance.SaveData();

			btn.onClick.AddListener(() => {
				chooseSteering.SetActive(true);
			});

		} else {
			btn.onClick.AddListener(() => {
				chooseGameMode.SetActive(true);
			});


		}

	}
	
}
