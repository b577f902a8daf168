/*
 * Scene singleton that holds the level state: a spawn budget, a meteorite counter that other
 * scripts lower, and a win flag. Update polls these each frame. A win shows its text and loads
 * scene 0 after two seconds. A counter at or below zero without a win shows the loss text and
 * reloads the current scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelManager : Singleton<LevelManager>
{
    [SerializeField]
    private GameObject winText;
    [SerializeField]
    private GameObject lostText;
    [SerializeField]
    private int _maxMeteorite = 3;
    /// <summary>
    /// Not serialized, so it always starts at 3 whatever _maxMeteorite is set to.
    /// </summary>
    private int _countMeteorite = 3;

    public bool win
    {
        set;
        get;
    }


    public int MaxMeteorite
    {
        set { _maxMeteorite = value; }
        get { return _maxMeteorite; }
    }

    public int CountMeteorite
    {
        set { _countMeteorite = value; }
        get { return _countMeteorite; }
    }


    // Start is called before the first frame update
    void Start()
    {
        win = false;
    }

    // Update is called once per frame
    void Update()
    {
        if(win)
        {
            StartCoroutine(WinGame(2f));
        }
        // The !win guard stops the last impact of a won level from also triggering a loss.
        if(!win && _countMeteorite <= 0)
        {
            StartCoroutine(LostGame(2f));
        }



    }

    private void LateUpdate()
    {

    }

    public void Blee()
    {
        Debug.Log("asdasd");
    }

    public Vector3 MousePositionInWorld
    {
        get
        {
            Vector3 mousePos = Input.mousePosition;
            // For a camera at z=-10, this gives a depth of 10, so the point projects onto the z=0
            // plane.
            mousePos.z = -Camera.main.transform.position.z;
            mousePos = Camera.main.ScreenToWorldPoint(mousePos);
            mousePos.z = 0;
            return mousePos;
        }

    }

    public void Repead()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void BackToMenu()
    {
        SceneManager.LoadScene(0);
    }
   
   

    IEnumerator WinGame(float waitTime)
    {
        winText.GetComponent<Text>().text = "Well Done!";
        yield return new WaitForSeconds(waitTime);
        BackToMenu();
    }

    IEnumerator LostGame(float waitTime)
    {
        lostText.GetComponent<Text>().text = "You Lose!";
        yield return new WaitForSeconds(waitTime);
        Repead();
    }
}
