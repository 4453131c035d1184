/*
 * Each frame, while the field holds text, moves the caret to the end and copies the field's text
 * into its displayed Text component.
 */
using UnityEngine;
using UnityEngine.UI;

public class inputFieldHelper : MonoBehaviour {

    private InputField thisComp;

	// Use this for initialization
	void Start () {

        thisComp=GetComponent<InputField>();

	}


    void Update(){


        if(thisComp!=null && thisComp.text!=string.Empty){

            thisComp.MoveTextEnd(true);
            thisComp.textComponent.text=thisComp.text;
        }

    }


	
}
