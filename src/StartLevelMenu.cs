/*
 * Shows the story card for the level about to be played: Awake stops game time, and Start fills in
 * the card's picture and story text. The level number is the loaded scene's build index minus one,
 * so levels 1 to 10 sit in scenes 2 to 11. Each of those levels loads its sprite from the
 * Resources path Prefabs/Art/LevelN and writes a fixed episode text with embedded line breaks. Any
 * other index leaves the card as the scene built it.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Needs children named ArtImage and StoryText, looked up through transform.Search.
/// </summary>
public class StartLevelMenu : MonoBehaviour {

    /// <summary>
    /// Receives the level's artwork sprite.
    /// </summary>
    private Image imageObj;
    /// <summary>
    /// Receives the whole episode text; its embedded \n breaks lay the story out in short lines.
    /// </summary>
    private Text textObj;

    void Awake () {
        // A timeScale of zero freezes scaled time and physics for the whole game. The level stays
        // still behind the story until other code raises Time.timeScale again.
        Time.timeScale=0;
	}

	// Use this for initialization
	void Start () {

        imageObj=transform.Search("ArtImage").GetComponent<Image>();
        textObj=transform.Search("StoryText").GetComponent<Text>();
        // Stays null when Resources.Load finds nothing at the path or the asset is not a Sprite,
        // because of the as cast; the Image then shows no sprite.
        Sprite imageArt;

	    // Example: build index 4 gives 3, so the Level3 sprite and the Episode 3 text are shown.
	    // string.Format called with no arguments just returns its format string.
	    switch (Application.loadedLevel-1) {
			//Level 1
			case (1): { imageArt=Resources.Load("Prefabs/Art/Level1",typeof(Sprite))as Sprite; imageObj.sprite=imageArt; textObj.text= string.Format("Episode 1:ONE HOPE\n" +
                                                                                                                                              "The human race evolved\nbeyond its control.\n" +
                                                                                                                                              "Artifical inteligente reached\nthe point where it developed\nit's own thinking\n" +
                                                                                                                                              "leading to the singularity.\n"+
                                                                                                                                              "The robots ware devided into two:\n- the one who want to\nextinguish human kind\ncalled Zergons and \nthe one that fight\nfor the humans,like You."); break;}
			//Level 2
            case(2): { imageArt=Resources.Load("Prefabs/Art/Level2",typeof(Sprite))as Sprite; imageObj.sprite=imageArt; textObj.text= string.Format("Episode 2:FIRST ENCOUNTER\n"+
                                                                                                                                              "Looks like the Zergons are\nsome kind of highly inteligent\nvirus and start created \n" +
                                                                                                                                              "various tipes of robots.\n"+
                                                                                                                                              "You have been already\ndetected and first intelligent\n" +
                                                                                                                                              "enemy ship has been sent for\nyour termination.\n"+
                                                                                                                                              "You have to make way and\ndefeat this enemy.The only\n" +
                                                                                                                                              "way to defeat them,is to get\nto their base and destroy\nthe root cause of this virus."); break;}
			//Level 3
            case(3): { imageArt=Resources.Load("Prefabs/Art/Level3",typeof(Sprite))as Sprite; imageObj.sprite=imageArt; textObj.text= string.Format("Episode 3:WEEK SPOTS\n" +
                                                                                                                                              "After you defeated their\nhigh class ship, the enemy\n" +
                                                                                                                                              "started to create hybrid,stronger\nrobots. Humans reported\n"+
                                                                                                                                              "that Zergons invaded their military\nbase for establishing a factory\n" +
                                                                                                                                              "and constructing some kind of \nalien robots.\n"+
                                                                                                                                              "You have to find this base, but\nbefore that You must\nfind a way to slow down\nit's movement.\nDestroy their generator!\n"); break;
			}

            //Level 4            
            case(4): { imageArt=Resources.Load("Prefabs/Art/Level4",typeof(Sprite))as Sprite; imageObj.sprite=imageArt; textObj.text= string.Format("Episode 4:STRANGE SOUNDS\n" +
                                                                                                                                              "The surroundings looks like\nan abandoned storage and it is\n"+
                                                                                                                                              "highly guarded by this strage\nrobots. It appears that the\n"+
                                                                                                                                              "enemy is already creating\nthis mutated robots.\nThese are emitting strange\nsound and their armor appears\nto be very thick.\n" +
                                                                                                                                              "If the enemy is concentraiting\nthe troops here it means that .\nthe military base is not far.\n" +
                                                                                                                                              "Make your way throug and\nkill them all.Look out for traps.\n"); break;
			}

            //Level 5
            case(5): { imageArt=Resources.Load("Prefabs/Art/Level5",typeof(Sprite))as Sprite; imageObj.sprite=imageArt; textObj.text= string.Format("Episode 5:MILITARY BASE\n" +
                                                                                                                                              "You have found the military\nbase, but it's looking deserted.\n"+
                                                                                                                                              "Probably the enemy has\nunderestimate you and now\ntook a step back.\n" +
                                                                                                                                              "Follw the train traks to see.\nwhere they go.\n" +
                                                                                                                                              "Probably they ware used\nfor troops and equepment\ntransportation.\n" +
                                                                                                                                              "There is still some Zergons\nactivity, so stay aware about\npotential danger.\n"); break;
			}

            //Level 6
            case(6): { imageArt=Resources.Load("Prefabs/Art/Level6",typeof(Sprite))as Sprite; imageObj.sprite=imageArt; textObj.text= string.Format("Episode 6:LAST BARICADE\n"+
                                                                                                                                              "The train traks took you\nunderground, where the Zergons\n"+
                                                                                                                                              "baricade the entry with spike\ndoors and a brick wall.\n" +
                                                                                                                                              "Find a way to pass this\nobstacles and make them hurt.\n"+
                                                                                                                                              "But be ware, it looks\nlike the enemy has developed\nsome kind of portal to spawn\ntroops.\n" +
                                                                                                                                              "Destroy all the threats and\nkill the high class Zergon\n"); break;	
			}

            //Level 7
            case(7): { imageArt=Resources.Load("Prefabs/Art/Level7",typeof(Sprite))as Sprite; imageObj.sprite=imageArt; textObj.text= string.Format("Episode 7:NEW STRATEGY\n" +
                                                                                                                                              "Zergons baricade failed\nonce again.\n" +
                                                                                                                                              "The enemy is now finding new\nways to stop you.\n"+
                                                                                                                                              "Sending more troops is not\na solution for them.\n"+
                                                                                                                                              "This area where you arrived\nis like a labirint.\n" +
                                                                                                                                              "The enemy is testing your\ninteligence.\n"+
                                                                                                                                              "Go through this labirint\nby pushing the boxes carefully,\nbecause one wrong move could\nblock your path."); break;	
			}

            //Level 8
            case(8): { imageArt=Resources.Load("Prefabs/Art/Level8",typeof(Sprite))as Sprite; imageObj.sprite=imageArt; textObj.text= string.Format("Episode 8:ALMOST THERE\n" +
                                                                                                                                              "The enemy is on the run.\nYou are close to finish the.\nZergons.\n" +
                                                                                                                                              "There are several teleport.\n"+
                                                                                                                                              "gates. Use them for finding\nthe power batteries.\n" +
                                                                                                                                              "There are six of these\n"+
                                                                                                                                              "batteries that supply\n"+
                                                                                                                                              "the power for the forcefield.\n"+
                                                                                                                                              "gate on end of the maze.\n"+
                                                                                                                                              "Destroy this batteries.\n"); break;
			}
            //Level 9
            case(9): { imageArt=Resources.Load("Prefabs/Art/Level9",typeof(Sprite))as Sprite; imageObj.sprite=imageArt; textObj.text= string.Format("Episode 9:ENEMY HIVE\n" +
                                                                                                                                              "You entered the enemy hive.\n"+
                                                                                                                                              "It appears that the Zergons\nking fled into deeper layer.\n" +
                                                                                                                                              "There is a ship left behind\n" +
                                                                                                                                              "you could take to go after\nhim.Find a way to activate\nthe ship and be aware for\nother traps on his last attemp\nto destroy you.\n"); break;
			}
            //Level 10
            case(10): { imageArt=Resources.Load("Prefabs/Art/Level10",typeof(Sprite))as Sprite; imageObj.sprite=imageArt; textObj.text= string.Format("Episode 10:FINAL BATTLE\n"+
                                                                                                                                              "Zergon King: \"-you patetic\npiece of metal.Why are\nyou defending this humans?\n"+
                                                                                                                                              "They are a plague that\nneeds to be destroyed.\nA new age for higher\nintelligence has begun.\n"+
                                                                                                                                              "You will be eliminated\nalong with these inferior\ncreatures\"\nIt appears that the Zergon\n" +
                                                                                                                                              "king is a big robot bug\nKill him and put an end to\nthis evil that is out of control."); break;
			}

            // Build indexes 0 and 1, and 12 and above, end up here and leave the image and text
            // unchanged.
            default: {break;}
		
		}

	
	}
}
