/*
 * Shows the end-of-level results when the player enters this trigger. OnTriggerEnter stops time,
 * opens the menu, unlocks the next level, computes the score, adds it to the profile's high scores
 * and sets calculateScore. Update then steps on a frame-counted timer. The enemy and coin labels
 * count up one per step; once both reach the level totals, the score label climbs in twentieths to
 * the final score. Stars are then lit one per step, and the coin bonus is paid once.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class endLevel : MonoBehaviour {

    private Transform EndLevelMenu;
    private InGameMenu EndLevelMenuScript;
    private Text completedTimeText;
    private Text enemyKilledText;
    private Text score;
    private Text coinsColectedText;
    private Transform Star1,Star2,Star3;
    /// <summary>
    /// Stays 0 until the score count finishes. From then on Update calls calculateBonusToGive every
    /// frame, which pays only while bonusCoins is hidden.
    /// </summary>
    private int numberOfStars;
    private int numberOfStarsActivated;
    private bool calculateScore;
    /// <summary>
    /// Update adds 0.2 per frame rather than using scaled time, which stays frozen while timeScale
    /// is zero. A waitTime of 1 gives a step every 5 frames; a waitTime of 5 gives one every 25.
    /// </summary>
    private float timer;    private int waitTime=1;
    private int enemyKilledCounter;
    private int coinsCollectedCounter;
    private bool doneEnemyKilledCounter,doneCoinsCollectedCounter;
    private int tmp_score;
    /// <summary>
    /// A float, so each step of a twentieth of tmp_score keeps its fraction.
    /// </summary>
    private float tmp_scoreCounter;
    private Transform bonusCoins;

    void Awake () {

        EndLevelMenu=GameObject.FindGameObjectWithTag("EndLevelMenu").GetComponent<Transform>();
        bonusCoins = EndLevelMenu.parent.Search("bonusCoins");
        // Hidden until the bonus is paid; its active state is what stops the bonus from being paid
        // twice.
        if(null!=bonusCoins){bonusCoins.gameObject.SetActive(false);}
        EndLevelMenuScript=EndLevelMenu.GetComponent<InGameMenu>();
        // The menu and all three stars start hidden. The text labels are optional and stay null
        // when not found.
        EndLevelMenu.gameObject.SetActive(false);
        Transform transformObj=EndLevelMenu.Search("completedTimeText");
        if(null!=transformObj){completedTimeText=transformObj.GetComponent<Text>();}
        transformObj=EndLevelMenu.Search("enemyKilledText");
        if(null!=transformObj){enemyKilledText=transformObj.GetComponent<Text>();}
        transformObj=EndLevelMenu.Search("coinsColectedText");
        if(null!=transformObj){coinsColectedText=transformObj.GetComponent<Text>();}
        transformObj=EndLevelMenu.Search("score");
        if(null!=transformObj){score=transformObj.GetComponent<Text>();}
        Star1=EndLevelMenu.Search("Star1");
        if(Star1!=null){Star1.gameObject.SetActive(false);}
        Star2=EndLevelMenu.Search("Star2");
        if(Star2!=null){Star2.gameObject.SetActive(false);}
        Star3=EndLevelMenu.Search("Star3");
        if(Star3!=null){Star3.gameObject.SetActive(false);}
        timer=0;
    }

    void OnTriggerEnter(Collider col){

        if(col.gameObject.tag=="Player"){ 

            Time.timeScale=0;
            EndLevelMenuScript.openMenu=true;
            EndLevelMenuScript.gameObject.SetActive(true);

            // Without these labels the menu still opens, but no level is unlocked, no score is
            // recorded and the counting never starts.
            if(null==completedTimeText || null==enemyKilledText || null==coinsColectedText ){
                    
                return;
            }
                
            // The level number is the build index minus one, and the stored value becomes the
            // build index, which is the next level's number. Example: finishing level 3 in scene 4
            // raises levelUnloked from 3 to 4; a higher stored value is left alone.
            if(Persistence.currentProfiles.user.levelUnloked<=(Application.loadedLevel-1)){

                Persistence.currentProfiles.user.levelUnloked=Application.loadedLevel;
            }

            // Example: 10 kills, 6 coins and 40 s since load give 1000 + 300 + 40 - 50 = 1290,
            // truncated to int. With nothing killed or collected in under 50 s, the score is
            // negative.
            tmp_score=(int)((SceneLevelController.mLevelStats.enemyKilled*100)+(SceneLevelController.mLevelStats.level_collectedCoins*50)+Time.timeSinceLevelLoad-50);
            addToScoreTable();
            calculateScore=true;
        }
    }
        
    void Update () {
        if(calculateScore){
                   // Rewritten every frame from InGameUIController.gameTime while counting runs.
                   completedTimeText.text="Completed time:"+InGameUIController.gameTime.text;
                    timer=timer+0.2f;
                
                if(timer>=waitTime){
                    calculateGameStats();
                        
                    // The score starts climbing only after both label counters reach their totals.
                    if(doneEnemyKilledCounter && doneCoinsCollectedCounter){
                        
                        if(tmp_scoreCounter<tmp_score){
                            
                            // Adds a twentieth of the final score per step, so about 20 steps. The
                            // last step may overshoot, and the else branch then shows the exact
                            // value. A score of zero or less goes straight to the else branch.
                            tmp_scoreCounter=tmp_scoreCounter+(tmp_score/20f);
                            score.text="Score: "+((int)tmp_scoreCounter).ToString();
                            
                        }else{
                            
                            score.text="Score: "+tmp_score.ToString();
                            // Slows later steps to one every 25 frames so the stars appear one at
                            // a time. This branch runs on each such step until DisplayStars clears
                            // calculateScore.
                            waitTime=5;
                            numberOfStars=calculateStarsToGive();
                            DisplayStars(numberOfStars);
                        }
                    }
                
                    timer=0;
                }
        }
        
        if(numberOfStars!=0){
            
            calculateBonusToGive(numberOfStars);    
		}
	}

    private void calculateGameStats(){

        // Counts up by one per step and shows the new value, so the label ends on the true count.
        // The loop stops only on an exact match with the total.
        if(enemyKilledCounter!=SceneLevelController.mLevelStats.enemyKilled){ 
                
            enemyKilledCounter++;
            enemyKilledText.text="Enemy killed:"+enemyKilledCounter.ToString();
            
        }else{
            
            doneEnemyKilledCounter=true;
        }
            
        if(coinsCollectedCounter!=SceneLevelController.mLevelStats.level_collectedCoins){
                
            coinsCollectedCounter++;
            coinsColectedText.text="Coins collected:"+coinsCollectedCounter.ToString();
            
        }else{
            
            doneCoinsCollectedCounter=true;
        }
    }

    private void addToScoreTable(){
        
        // The entry is (profile name, (level number, score)), and each finished run passes one
        // such entry to highScores.
        KeyValuePair<int,int> valuePair=new KeyValuePair<int, int>(Application.loadedLevel-1,tmp_score);
        KeyValuePair<string,KeyValuePair<int,int>> namePair=new KeyValuePair<string,KeyValuePair<int,int>>(Persistence.currentProfiles.user.name,valuePair);
        Persistence.currentProfiles.user.highScores.Add(namePair);
    }

    private void DisplayStars(int numberOfStars){
        
        // The checks run from Star3 down to Star1, so a star lit in a later block cannot enable an
        // earlier block in the same call. Each call therefore lights one star, in the order Star1,
        // Star2, Star3. Example with 2 stars: the first call lights Star1, and the second lights
        // Star2 and stops.
        if(numberOfStarsActivated<=numberOfStars && Star2.gameObject.activeSelf && !Star3.gameObject.activeSelf){

            Star3.gameObject.SetActive(true);
            numberOfStarsActivated++;
        }
        
        if(numberOfStarsActivated<=numberOfStars && Star1.gameObject.activeSelf && !Star2.gameObject.activeSelf){
            
            Star2.gameObject.SetActive(true);
            numberOfStarsActivated++;
        }	
        
        if(numberOfStarsActivated<=numberOfStars && !Star1.gameObject.activeSelf){
            
            Star1.gameObject.SetActive(true);                 
            numberOfStarsActivated++;
        }
        
        // Clearing calculateScore ends the counting block in Update, so DisplayStars is not called
        // again.
        if(numberOfStarsActivated>=numberOfStars){
            
            calculateScore=false;
        }
    }


    private int calculateStarsToGive(){
        
        int starsToGive=1;
        
        // The halving is integer. For a level max of 3500 the half is 1750: scores from 1750 to
        // 3499 earn 2 stars, 3500 and above earn 3, and anything below 1750 earns 1.
        if(tmp_score>=(getLevelMaxScore()/2) && tmp_score<getLevelMaxScore()){
            
            starsToGive=2;
        }
        
        if(tmp_score>=getLevelMaxScore()){
            
            starsToGive=3;
        }
        
        return starsToGive;
    }


    private void calculateBonusToGive(int stars){

		// 30 coins per star, so three stars pay 90.
		int bonusToGive=30*stars;

		if (false == bonusCoins.gameObject.activeSelf) {
			bonusCoins.gameObject.SetActive (true);
			Persistence.currentProfiles.user.coins = Persistence.currentProfiles.user.coins + bonusToGive;
			bonusCoins.GetComponent<Text> ().text = "+" + bonusToGive.ToString () + "Coins";
		}
    }


    public int getLevelMaxScore(){
        // Keyed by level number (build index minus one). Unknown levels return 0, which makes any
        // score of 0 or more worth three stars.
        switch (Application.loadedLevel-1) {

            case (1): { return 3500;}

            case (2): { return 2000;}

            case (3): { return 1000;}

            case (4): { return 3000;}

            case (5): { return 1600;}

            case (6): { return 2000;}

            case (7): { return 2000;}

            case (8): { return 2000;}

            case (9): { return 2000;}

            case (10): { return 4000;}

            default: {return 0;}
        }
    }
}
