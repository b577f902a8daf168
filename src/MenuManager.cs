using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class MenuManager : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void LoadFisrtMap()
    {
        // Build indices 1 to 3 are the three levels, in that order.
        SceneManager.LoadScene(1);
    }
    public void LoadSecodMap()
    {
        SceneManager.LoadScene(2);
    }
    public void LoadTreeMap()
    {
        SceneManager.LoadScene(3);
    }
    public void End()
    {
        // Has no effect in the editor, only in a built player.
        Application.Quit();
    }
}
