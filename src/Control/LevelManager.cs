/*
 * Runs the game flow: gameplay stays hidden until Comenzar turns on the UI and both craft, and a
 * slider shows how much of the city is destroyed. Buildings counts the intact buildings as
 * Building reports losses and rebuilds. When the count reaches zero, the game-over screen appears
 * five seconds later, and showover stops it from being triggered twice.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LevelManager : MonoBehaviour
{
    public int Buildings;
    private int Destroyed;
    public Slider sld;
    public float Life;
    public GameObject uii;
    public GameObject title;
    public BADUFOController BadUfo;
    public UFOController YoUfo;
    public GameObject gameover;  
    public GameObject touch;
    private bool showover = false;
    

    // Start is called before the first frame update
    void Start()
    {
        uii.SetActive(false);
        // This is each building's share of the slider; with 4 buildings, Life is 0.25. Buildings
        // must be nonzero here.
        Life = 1f/Buildings;
        BadUfo.enabled = false;
        YoUfo.enabled = false;
        gameover.SetActive(false);


    }

    public void DestroyOne()
    {
        if(Buildings > 0)
        {
            Buildings--;
            Destroyed++;
            // For example, 4 buildings with one destroyed gives 1 - 0.25*3 + 0.03 = 0.28; the
            // extra 0.03 is added only when exactly one building is destroyed.
            sld.value = 1 - Life * Buildings + (Destroyed == 1? 0.03f : 0);
        }

        if (Buildings == 0 && !showover)
        {
            showover = true;
            StartCoroutine(EndGame());
        }

    }

    public void RebuildOne()
    {
        Buildings++;
        Destroyed--;
        sld.value = 1 - Life * Buildings + (Destroyed == 1? 0.03f : 0);

        BadUfo.SetFaster();
    }


    public void Comenzar()
    {
        uii.SetActive(true);
        title.SetActive(false);
        BadUfo.enabled = true;
        YoUfo.enabled = true;
        touch.SetActive(false);
    }

    public void GameOver()
    {
        title.SetActive(true);
        gameover.SetActive(true);
    }

    IEnumerator EndGame()
    {
        yield return new WaitForSeconds(5f);
        GameOver();
    }
}
