using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Button handlers for map travel; each loads a scene by name, so the names must match the
/// project's build scenes.
/// </summary>
public class WorldButtons : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void World2Map2OnClick()
    {
        SceneManager.LoadScene("World 2.2");
    }
    public void World3Map2OnClick()
    {
        SceneManager.LoadScene("World 3.2");
    }
    public void World3Map3OnClick()
    {
        SceneManager.LoadScene("World 3.3");
    }
}
