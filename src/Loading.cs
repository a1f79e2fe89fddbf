using UnityEngine;
using UnityEngine.UI;

// базовый скрипт для предотвращения потери данных в случае вылета, свернутости игры и пр. действий (вызывается в момент перехода с панели LOADING)
public class Loading : MonoBehaviour {
	private bool state; 

	public bool isLastLevel; // проверка что посл. ур.

	public Text loading;

	private string loading_text = string.Empty; // заглушка не иметь дело со стрингбилдером

	public void ShowLoading (bool state) {
		this.state = state;
	}

	void Update () {
		if (loading) {
			if (Game.current_scene > 0) { // номер миссии или конец
				loading_text = string.Format ("LEVEL {0}\n\nLOADING", Game.current_scene.ToString());
			} else if (isLastLevel) {
				loading_text = "TO BE CONTINUED";
			} else {
				loading_text = "LOADING";
			}

			if (loading.text != loading_text) {
				loading.text = loading_text;
			}
		}

		// Parameters are saved once, on the frame after ShowLoading(true), and then the flag is
		// cleared.
		if (state) {
			Game.SaveParameters ();
			state = false;
		}
	}
}
