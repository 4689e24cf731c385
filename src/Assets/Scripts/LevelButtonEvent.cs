/*
 * Starts the level whose number is this button's first-child Text, parsed once in Start. A
 * non-numeric label makes int.Parse throw.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelButtonEvent : MonoBehaviour
{
    private GameManager gameManager;

    private int lv ;
    
    private void Awake() {
        
    }
    private void Start() {
        gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
        lv = int.Parse(transform.GetChild(0).GetComponent<Text>().text);
    }


    public void OnClick(){
        gameManager.GameStart(lv);
    }
}
