/*
 * Fills a grid at startup with one ScoreItem prefab per stored high score; the list is not
 * refreshed afterwards.
 */
using UnityEngine;
using UnityEngine.UI;

public class HighScoreList : MonoBehaviour
{

    Transform gridWithOurElements;

    void Start()
    {
        gridWithOurElements = transform.Search("GridWithOurElements");

        foreach (var user in Persistence.currentProfiles.user.highScores)
        {
            GameObject newItem = (GameObject)Instantiate(Resources.Load("Prefabs/ui/ScoreItem"));
            newItem.transform.parent = gridWithOurElements;
            var text = newItem.GetComponentInChildren<Text>();
            // Each entry pairs a player name with a level and score pair, giving for example
            // "Player: P1  Level 2 score: 300".
            text.text = "Player: "+user.Key+"  Level "+user.Value.Key+" score: "+user.Value.Value;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
