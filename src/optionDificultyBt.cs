/*
 * Marks the profile's difficulty among three child labels, repainting them in Start and in
 * UpdateOptionDificultyBt.
 */
using UnityEngine;
using UnityEngine.UI;

public class optionDificultyBt : MonoBehaviour {

    private Text[] availableOptDificultyBt;

	// Use this for initialization
	void Start () {

        availableOptDificultyBt=GetComponentsInChildren<Text>();
        SetBt();


	
	}

    private void SetBt(){

        // All labels are reset first, so the check mark is never prefixed twice.
        availableOptDificultyBt[0].color=Color.grey; availableOptDificultyBt[0].text="Medium";
        availableOptDificultyBt[1].color=Color.grey; availableOptDificultyBt[1].text="Hard";
        availableOptDificultyBt[2].color=Color.grey; availableOptDificultyBt[2].text="Insane";

        // The difficulty value is used as a child index. For example, 2 selects the third child
        // and marks the label under it.
        Text tmpText=transform.GetChild(Persistence.currentProfiles.user.optionsDifficulty).GetChild(0).GetComponent<Text>();
        tmpText.color=Color.black;
        tmpText.text="√ "+tmpText.text;
    }

    public void UpdateOptionDificultyBt(){

        SetBt();
    }

	
}
