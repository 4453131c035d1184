/*
 * Shows one global message line that any code sets through setText; the line clears itself after
 * about ten seconds without a new message.
 */
using UnityEngine;
using UnityEngine.UI;

public class messageBox : MonoBehaviour {

    public static Text messageText;
    private static float timer;

	void Awake () {

        messageText=transform.Search("messageText").GetComponent<Text>();
        messageText.text=string.Empty;
        timer=0;        
    }

    void FixedUpdate(){

           // Adds 0.02 per fixed step, so the line clears after 500 steps, which is 10 s only at
           // Unity's default fixed timestep.
           timer+=0.02f;
            
        if(timer>10){
                
            messageText.text=string.Empty;
        }
    }


    public static  void setText(string text){

        messageText.text=text;
        timer=0;
    }
}
