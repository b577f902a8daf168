/*
 * Activates the assigned object once the level's meteorite counter drops below count, which
 * defaults to 3. Nothing here deactivates it again.
 */
using UnityEngine;

public class LowerRocket : MonoBehaviour
{
    [SerializeField]
    private GameObject TT;
    [SerializeField]
    private int count = 3;

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if(LevelManager.Instance.CountMeteorite < count){

            TT.SetActive(true);
        }
    }
}
