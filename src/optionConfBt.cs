/*
 * Marks the active control configuration on the first two child labels: the selected one turns
 * black with a check mark and the other turns grey. Start caches the labels and paints them, and
 * UpdateOptionConfBt repaints them after a change.
 */
using UnityEngine;
using UnityEngine.UI;

public class optionConfBt : MonoBehaviour {

    private Text[] availableOptConfig;
	// Use this for initialization
	void Start () {

        availableOptConfig=GetComponentsInChildren<Text>();
        SetBt();


	
	}
	

    private void SetBt(){
        // Any value other than 0 marks the second label.
        if (Persistence.currentProfiles.user.optionsConfiguration==0) {

            availableOptConfig[0].color=Color.black; availableOptConfig[0].text="√ WheelShoot";
            availableOptConfig[1].color=Color.grey; availableOptConfig[1].text="TumbShoot";

        }else{

            availableOptConfig[0].color=Color.grey; availableOptConfig[0].text="WheelShoot";
            availableOptConfig[1].color=Color.black; availableOptConfig[1].text="√ TumbShoot";
        }
    }

    public void UpdateOptionConfBt(){

        SetBt();
    }

}
