/*
 * Routes each screen touch to at most one control and keeps ownership as finger IDs, where -1
 * means free. A new touch is offered, in order, to the shooting joystick (configuration 0 only),
 * the moving joystick, the status bar, and finally the free-shooting finger in PlayerShooting
 * (configuration 1 only). Touches that end or are cancelled release whatever they held. Every
 * frame the current Touch is copied to Joystick.touch and PlayerShooting.touch for the fingers
 * those classes track. The profile's optionsConfiguration is read once, in Awake.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TouchManager : MonoBehaviour {

    private Transform statusLine;
    private RectTransform statusLineRect;

    private GameObject ShootingJoystick;
    private GameObject MoovingJoystick;

    private virtualJoystick ShootingJoystickScript;
    private virtualJoystick MoovingJoystickScript;

    /// <summary>
    /// 0 uses the shooting joystick and 1 hides it and lets a free touch shoot. A later change in
    /// the profile takes effect only when a new TouchManager runs Awake.
    /// </summary>
    private int optionsConfiguration;

    private Button l_changeNextWeaponBt;
    private Button l_changePrevWeaponBt;
    private Vector2 localPt;

    void Awake () {

        optionsConfiguration=Persistence.currentProfiles.user.optionsConfiguration;
        statusLine=transform.Search("status_line_bg");
        statusLineRect=statusLine.GetComponent<RectTransform>();
        ShootingJoystick=GameObject.FindGameObjectWithTag("ShootingJoystick");
        MoovingJoystick=GameObject.FindGameObjectWithTag("MoovingJoystick");
        ShootingJoystickScript=ShootingJoystick.GetComponent<virtualJoystick>();
        MoovingJoystickScript=MoovingJoystick.GetComponent<virtualJoystick>();

        // For other values the shooting joystick keeps its scene state, and Update then lets only
        // the moving joystick and the status bar claim touches.
        if(optionsConfiguration==0) {ShootingJoystick.SetActive(true);
		} //wheelConfiguration
        if(optionsConfiguration==1) { ShootingJoystick.SetActive(false);} //tupPanelConfiguration
    }

    void Update(){

        // New touches are ignored while paused, but a finger lifted during a pause still releases
        // its joystick.
            foreach(var touch in Input.touches){

                if(touch.phase==TouchPhase.Began && Time.timeScale == 1){ //pentru a nu citi  de la taste cand  jocu este  pus pe pauza

                    // Set once a control claims the touch, so the later checks skip it and one
                    // touch never owns two controls.
                    bool touchHandled=false;
                
                    if(ShootingJoystickScript.fingerID==-1 && optionsConfiguration==0){ // scripul virtual joystick e pentru fiecare joystick in parte
                        // A hit on either the joystick's background or its knob image counts.
                        if(RectTransformUtility.RectangleContainsScreenPoint(ShootingJoystickScript.bgImg.rectTransform,touch.position,Camera.current) || 
                          RectTransformUtility.RectangleContainsScreenPoint(ShootingJoystickScript.joystickImg.rectTransform,touch.position,Camera.current)){
                                    
                            ShootingJoystickScript.fingerID=touch.fingerId;
                            touchHandled=true;
                        }
                    }
                
                    // The moving joystick takes touches in every configuration.
                    if(!touchHandled && MoovingJoystickScript.fingerID==-1) { if(RectTransformUtility.RectangleContainsScreenPoint(MoovingJoystickScript.bgImg.rectTransform,touch.position,Camera.current) || 
                                      RectTransformUtility.RectangleContainsScreenPoint(MoovingJoystickScript.joystickImg.rectTransform,touch.position,Camera.current)){
                            
                                    MoovingJoystickScript.fingerID=touch.fingerId;
                                    touchHandled=true;
                        }
                    }
                
                    // Touches on the status bar, or anywhere lower than the bar's height from the
                    // screen bottom (screen y grows upward), are swallowed so they never start
                    // shooting. Example: with a bar 80 tall, a touch at y = 50 is swallowed even
                    // outside the bar's rectangle.
                    if(!touchHandled && (RectTransformUtility.RectangleContainsScreenPoint(statusLineRect,touch.position,Camera.current) || 
                       touch.position.y<statusLineRect.rect.height)){ // este apasat pe un buton, false pentru nici o camera pentru overlay este null 
                        touchHandled=true;
                    }
                
                    if(!touchHandled){
                        // Only one shooting finger is held at a time. The Touch is stored at once,
                        // so PlayerShooting sees it in this same frame.
                        if(PlayerShooting.shootTuchId==-1 && optionsConfiguration==1){ // user plays only with shoot and move without next frame
                        
                            PlayerShooting.shootTuchId=touch.fingerId;
                            PlayerShooting.touch=touch;
                        }else{
                        
                            // Reached in configuration 0 for any unclaimed touch, and in
                            // configuration 1 when a shooting finger is already held.
                            Debug.Log("ERROR touch not detected touch.fingerId = \n"+touch.fingerId);        
                        }
                    }
                }
            
                // Each control is checked on its own, so the finger ID is cleared from whichever
                // control holds it.
                if(touch.phase==TouchPhase.Ended || touch.phase==TouchPhase.Canceled) {
                    if(touch.fingerId==ShootingJoystickScript.fingerID) {ShootingJoystickScript.fingerID=-1; }
                    if(touch.fingerId==MoovingJoystickScript.fingerID) {MoovingJoystickScript.fingerID=-1;}
                    if(touch.fingerId==PlayerShooting.shootTuchId) {PlayerShooting.shootTuchId=-1;}
                }
            
                // Touch is a struct snapshot, so it has to be copied again every frame.
                // Joystick.fingerID is read here but never set in this class.
                if(touch.fingerId==Joystick.fingerID) {Joystick.touch=touch;}                
                // Runs after the release step, so a finger that ended this frame no longer matches
                // shootTuchId and its final Touch is not copied.
                if(touch.fingerId==PlayerShooting.shootTuchId) {PlayerShooting.touch=touch;}
            }
    }       
}
